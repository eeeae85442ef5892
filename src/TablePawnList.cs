/*
 * Loads pawn rows from the PawnList file into a dictionary keyed by Id. PawnData parses one row's
 * name, attack power, prefab and sound names; CharacterManager looks pawns up by the board's
 * attack number, and CharacterSound plays their sounds.
 */
using UnityEngine;
using System.Collections.Generic;

using SyreVik.Framework;
using SyreVik.Util;

public struct PawnData
{
	private enum PawnListColumn
	{
		eId = 0,
		eName = 1,
		eAttackPower = 2,
		ePrefab = 3,
		eEnterSound = 4,
		eAttackSound = 5,

		eMax
	}

	public int Id;
	public string Name;
	public int AttackPower;
	public string Prefab;
	public string EnterSound;
	public string AttackSound;

	public PawnData(List<string> inLineData)
	{
		// Short rows get Id 0, power 1 and empty sound names.
		if (inLineData.Count < (int)PawnListColumn.eMax)
		{
			Id = 0;
			Name = "NoName";
			AttackPower = 1;
			Prefab = string.Empty;
			EnterSound = string.Empty;
			AttackSound = string.Empty;
			return;
		}

		// Columns are read by the PawnListColumn positions, so a row must list id, name, power,
		// prefab, enter sound and attack sound in that order.
		Id = int.Parse(inLineData[(int)PawnListColumn.eId]);
		Name = inLineData[(int)PawnListColumn.eName];
		AttackPower = int.Parse(inLineData[(int)PawnListColumn.eAttackPower]);
		Prefab = inLineData[(int)PawnListColumn.ePrefab];
		EnterSound = inLineData[(int)PawnListColumn.eEnterSound];
		AttackSound = inLineData[(int)PawnListColumn.eAttackSound];

	}

	public override string ToString()
	{
		return "PawnData " +
					"\nId=" + Id +
					"\nName=" + Name +
					"\nAttackPowwr=" + AttackPower +
					"\nPrefab=" + Prefab;
	}
}

public class TablePawnList
{
	Dictionary<int, PawnData> mDatas;

	public TablePawnList()
	{
		LoadFromFile();
	}
	
	private void LoadFromFile()
	{
		mDatas = new Dictionary<int, PawnData>();

		List<List<string>> datas = FileReader.GetDataFromFile("PawnList");
		foreach (List<string> line in datas)
		{
			PawnData data = new PawnData(line);
			// Dictionary.Add throws ArgumentException on a repeated Id, including two short rows
			// that both default to Id 0.
			mDatas.Add(data.Id, data);
		}
	}
	

	public PawnData GetData(int inId)
	{
		PawnData data;
		if (mDatas.TryGetValue(inId, out data))
			return data;

		Debug.LogWarning("PawnData not found , Id = " + inId.ToString() + " , Please check table PawnList");
		// The default struct has AttackPower 0 and null sound names, so OnBoardAttack would deal
		// no damage with it.
		return new PawnData();
	}
}
