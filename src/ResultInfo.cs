using System.Collections.Generic;

/// <summary>
/// The round's score and furthest boss, with the best of each and whether this round beat them.
/// </summary>
public class ResultInfo
{
	public int Score;
	public int BestScore;
	public bool IsScoreNewRecord;
	public int EnemyId;
	public int BestEnemyId;
	public bool IsEnemyIdNewRecord;
	public List<BossData> EnemyDefeatList;
}
