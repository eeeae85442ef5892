/*
 * Stores up to ten scores per game type and game id in PlayerPrefs, with one date key and one
 * score key per slot. GetAllRecords always returns ten entries sorted highest first, padding
 * unused positions with score -1. SubmitScore overwrites the slot of the last entry.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace SyreVik.Framework.Ranking
{
	public class LocalRankingManager 
	{
		private const int RANKING_MAX_RECORD = 10;
		private const string DATE_KEY_PREFIX = "date_";
		private const string SCORE_KEY_PREFIX = "score_";
		private const string RANK_KEY_PREFIX = "rank_";
		
		public void SubmitScore(int gameType, int gameId, int score)
		{
			List<RankData> records = GetAllRecords(gameType, gameId);
			
			// The last entry is either padding or the lowest stored score. With no records,
			// padding holds slots 9 down to 0, so the first score goes into slot 0 and the next
			// into slot 1. Once ten scores exist, a score equal to or above the lowest replaces
			// it.
			RankData rank = records[RANKING_MAX_RECORD - 1];
			if(rank.ScoreValue < 0 || score >= rank.ScoreValue)
			{				
				DateTime t = DateTime.Now;
				string date = t.ToString("yyyy/MM/dd");
				PlayerPrefs.SetString(GetDateKey(gameType, gameId, rank.Slot), date);
				
				PlayerPrefs.SetInt(GetScoreKey(gameType, gameId, rank.Slot), score);
				
				PlayerPrefs.Save();
			}
		}
		
		public void DebugPrintRecord()
		{
			List<RankData> data = GetAllRecords(0,0);
			for(int i = 0; i < data.Count; i++)
			{
				RankData rank = data[i];
				Debug.LogWarning(string.Format("rank({0}) score = {1}, data = {2}", i + 1, rank.Score, rank.Date));
			}
		}

		public List<RankData> GetAllRecords(int gameType, int gameId)
		{
			List<RankData> data = new List<RankData>();
			for(int i = 0; i < RANKING_MAX_RECORD; i++)
			{
				// A slot counts as used when its date key exists.
				if(PlayerPrefs.HasKey(GetDateKey(gameType, gameId, i)))
				{
					RankData rank = new RankData();
					rank.Slot = i;
					rank.Date = PlayerPrefs.GetString(GetDateKey(gameType, gameId, i));
					rank.ScoreValue = PlayerPrefs.GetInt(GetScoreKey(gameType, gameId, i));
					data.Add(rank);
				}
			}
			
			data.Sort(RankData.Compare);
			
			if(data.Count < RANKING_MAX_RECORD)
			{
				// Fill for empty records.
				for(int i = data.Count, j = RANKING_MAX_RECORD - 1; i <= j; j--)
				{
					RankData r = new RankData();
					r.Slot = j;
					r.Date = string.Empty;
					r.ScoreValue = -1;
					data.Add(r);
				}
			}
			
			return data;
		}
		
		public RankData GetBestRecord(int gameType, int gameId)
		{
			return GetAllRecords(gameType, gameId)[0];
		}
		
		private string GetDateKey(int gameType, int gameId, int slotIndex)
		{
			return string.Format("{0}{1}_{2}_{3}",DATE_KEY_PREFIX, gameType, gameId, slotIndex);
		}
		
		private string GetScoreKey(int gameType, int gameId, int slotIndex)
		{
			return string.Format("{0}{1}_{2}_{3}",SCORE_KEY_PREFIX, gameType, gameId, slotIndex);
		}
		
		private string GetRankKey(int level)
		{
			return RANK_KEY_PREFIX + level;
		}
	}
	
	public class RankData
	{
		public int  Slot;
		public string Date;
		public int  ScoreValue;
		
		public string Score
		{
			get
			{
				// Zero and the padding value -1 both show as an empty string.
				if(ScoreValue > 0f)
					return ScoreValue.ToString();
				return string.Empty;
			}
		}
		
		public static int Compare(RankData a, RankData b)
		{
			// The arguments are swapped so that higher scores sort first.
			return b.ScoreValue.CompareTo(a.ScoreValue);
		}
	}
}
