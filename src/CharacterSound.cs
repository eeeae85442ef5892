/*
 * Plays a pawn's enter or attack sound through AudioPlayer, skipping it when the sound name is an
 * empty string.
 */
using UnityEngine;

using SyreVik.Framework;

public class CharacterSound
{
	public static void PlayEnter(PawnData data)
	{
		if (!data.EnterSound.Equals(string.Empty))
			GameManager.GetFramework<AudioPlayer>().PlayAudio(data.EnterSound);
	}

	public static void PlayAttack(PawnData data)
	{
		if (!data.AttackSound.Equals(string.Empty))
			GameManager.GetFramework<AudioPlayer>().PlayAudio(data.AttackSound);
	}
}
