using UnityEngine;
using System.Collections.Generic;

namespace SyreVik.Util
{
	public static class FileReader
	{
		private const string TABLE_FOLDER = "Tables/";

		/// <summary>
		/// Rows of Tables/name.csv after the header row, split on commas; empty cells are kept.
		/// </summary>
		public static List<List<string>> GetDataFromFile(string name)
		{
			List<List<string>> rows = new List<List<string>>();
			ByteReader reader = new ByteReader(Resources.Load(TABLE_FOLDER + name) as TextAsset);

			reader.ReadLine();
			while (reader.canRead)
			{
				string line = reader.ReadLine();
				if (line == null)
					break;
				rows.Add(new List<string>(line.Split(',')));
			}
			return rows;
		}
	}
}
