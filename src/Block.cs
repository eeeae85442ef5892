using UnityEngine;

using SyreVik.Framework;
using SyreVik.Framework.UI;
using SyreVik.Util.Animation;

/// <summary>
/// A numbered block on the board; its value is the name of its Background sprite.
/// </summary>
public class Block : MonoBehaviour
{
	public const float MOVE_TIME = 0.07f;

	public tk2dSprite Background;

	public Slot Slot { get; set; }

	/// <summary>
	/// Set by a merge, so the block merges once a move; BoardManager clears it after the move.
	/// </summary>
	public bool Lock { get; set; }

	private int mValue;
	public int Value
	{
		get
		{
			return mValue;
		}
		set
		{
			mValue = value;
			UICommon.SetSprite(Background, mValue.ToString());
		}
	}

	public void MoveTo(Vector3 pos)
	{
		TweenPosition.Begin(gameObject, MOVE_TIME, pos);
	}

	/// <summary>
	/// Slides into the merging block's place, then goes.
	/// </summary>
	public void Absorbed(Vector3 pos)
	{
		TweenPosition tween = TweenPosition.Begin(gameObject, MOVE_TIME, pos);
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "OnAbsorbed";
	}

	/// <summary>
	/// Doubles the value and attacks with its level, log2 of the value: 4 gives 2, 8192 gives 13.
	/// </summary>
	public void Upgrade()
	{
		Value *= 2;
		Lock = true;

		int level = 0;
		for (int value = Value; value > 1; value /= 2)
			level++;

		GameManager.GetFramework<CharacterManager>().OnBoardAttack(level);
	}

	#region Unity message

	private void OnAbsorbed()
	{
		Destroy(gameObject);
	}

	#endregion
}
