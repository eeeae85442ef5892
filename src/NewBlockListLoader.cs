/*
 * Picks the value of each newly spawned block. The NewBlockList file is read once into a table
 * keyed by the board's highest value, and GetNewBlockValue draws a weighted random choice from
 * that key's row.
 */
using System.Collections.Generic;

using SyreVik.Util;

public class NewBlockListLoader
{
	private class NewBlockData
	{
		public int Key;
		public int TotalWeight;
		public List<int> Values = new List<int>();
		public List<int> Weights = new List<int>();
	}

	private static Dictionary<int, NewBlockData> sNewBlockTable = null;

	private static void Init()
	{
		if (sNewBlockTable == null)
		{
			sNewBlockTable = new Dictionary<int, NewBlockData>();

			List<List<string>> dataLines = FileReader.GetDataFromFile("NewBlockList");
			foreach (List<string> line in dataLines)
			{
				NewBlockData data = new NewBlockData();
				data.Key = int.Parse(line[1]);

				// Reads weights from column 2 until the row ends or hits an empty column; the n-th
				// weight belongs to value 2^n, so 2, 4, 8 and so on. Weights 3 and 1 give
				// cumulative 3 and 4.
				for (int i = 2; line.Count > i && line[i].Length > 0; i++)
				{
					data.Values.Add(UnityEngine.Mathf.RoundToInt(UnityEngine.Mathf.Pow(2, 1 + data.Values.Count)));
					int weight = int.Parse(line[i]);
					data.TotalWeight += weight;
					data.Weights.Add(data.TotalWeight);
				}

				sNewBlockTable.Add(data.Key, data);
			}
		}
	}

	public static int GetNewBlockValue(int currentMaxValue)
	{
		Init();

		// A max value absent from the table throws KeyNotFoundException from the dictionary.
		NewBlockData data = sNewBlockTable[currentMaxValue];
		
		// The int Range excludes its upper bound, so random runs from 0 to TotalWeight-1 and each
		// value gets the share of its weight.
		int random = UnityEngine.Random.Range(0, data.TotalWeight);
		for (int i = 0; i < data.Weights.Count; i++)
		{
			if (random < data.Weights[i])
			{
				// With cumulative weights 3 and 4, draws 0 to 2 return 2 and a draw of 3 returns
				// 4.
				return data.Values[i];
			}
		}

		WelviraLog.LogError("Invalid data");
		return 2;
	}
}
