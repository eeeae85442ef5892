using System.Collections.Generic;

/// <summary>
/// One board attack: the pawn that made it and what it did to each boss it reached.
/// </summary>
public class AttackInfo
{
	public PawnData Attacker;
	public List<EnemyInfo> EnemyInfoList;
}
