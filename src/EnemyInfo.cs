/// <summary>
/// A boss's HP before and after one attack.
/// </summary>
public class EnemyInfo
{
	public int Id;
	public int OldHP;
	public int NewHP;
	public int MaxHp;
	public bool IsDead;
}
