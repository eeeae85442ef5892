/*
 * Loads boss rows from the BossList file into a dictionary keyed by Id. BossData parses one row
 * and starts HP at HPMax; because it is a struct, lookups and MakeBossList hand out copies, so
 * damage never reaches the stored table.
 */
using UnityEngine;
using System.Collections.Generic;

using SyreVik.Framework;
using SyreVik.Util;

public struct BossData 
{
	private enum BossListColumn
	{
		eId = 0,
		eName = 1,
		eHPMax = 2,
		ePrefab = 3,

		eMax
	}

	public int Id;
	public string Name;
	public int HPMax;
	public int HP;
	public string Prefab;

	public BossData(List<string> inLineData)
	{
		// Short rows become Id 0 with 1 HP instead of being parsed.
		if (inLineData.Count < (int)BossListColumn.eMax)
		{
			Id = 0;
			Name = string.Empty;
			HPMax = 1;
			HP = 1;
			Prefab = string.Empty;
			return;
		}
		
		Id = int.Parse(inLineData[(int)BossListColumn.eId]);
		Name = inLineData[(int)BossListColumn.eName];
		HPMax = int.Parse(inLineData[(int)BossListColumn.eHPMax]);
		Prefab = inLineData[(int)BossListColumn.ePrefab];
		HP = HPMax;
	}

	public override string ToString()
	{
		return "BossData " +
					"\nId=" + Id +
					"\nName=" + Name +
					"\nHPMax =" + HPMax +
					"\nHP = " + HP +
					"\nPrefab=" + Prefab;
	}
}

public class TableBossList
{
	Dictionary<int, BossData> mDatas;

	public TableBossList()
	{
		LoadFromFile();
	}
	
	private void LoadFromFile()
	{
		mDatas = new Dictionary<int, BossData>();

		List<List<string>> datas = FileReader.GetDataFromFile("BossList");
		foreach (List<string> line in datas)
		{
			BossData data = new BossData(line);
			// Dictionary.Add throws ArgumentException on a repeated Id, including two short rows
			// that both default to Id 0.
			mDatas.Add(data.Id, data);
		}
	}

	public BossData GetData(int inId)
	{
		BossData data;
		if (mDatas.TryGetValue(inId, out data))
			return data;

		Debug.LogWarning("BossData not found , Id = " + inId.ToString() + " , Please check table BossList");
		// The default struct has Id 0, 0 HP and null strings.
		return new BossData();
	}

	/// <summary>
	/// Copies every stored boss into a new list in dictionary enumeration order; CharacterManager
	/// fights them front to back.
	/// </summary>
	public List<BossData> MakeBossList()
	{
		List<BossData> result = new List<BossData>();
		
		foreach (BossData bossData in mDatas.Values)
		{
			result.Add(bossData);
		}

		return result;
	}
}
