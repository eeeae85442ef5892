/// <summary>
/// A score change, sent with SCORE_UPDATE.
/// </summary>
public class ScoreInfo
{
	public int OldScore;
	public int DiffScore;
	public int NewScore;
	public bool IsBreakRecord;
}
