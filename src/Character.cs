/*
 * Plays a pawn's sounds and removes it: SetData plays the enter sound, OnAttack plays the attack
 * sound and sends ENEMY_HIT, and OnAttackEnd fades every child sprite out over 0.4 seconds.
 */
using UnityEngine;

using SyreVik.Framework;
using SyreVik.Util;
using SyreVik.Util.Animation;

public class Character : MonoBehaviour
{
	private PawnData mData;

	public void SetData(PawnData data)
	{
		mData = data;
		CharacterSound.PlayEnter(mData);
	}

	private void OnAttack()
	{
		CharacterSound.PlayAttack(mData);
		GameManager.Instance.SendMessage(GameEvent.ENEMY_HIT);
	}

	private void OnAttackEnd()
	{
		bool first = true;
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		foreach (tk2dSprite sprite in sprites)
		{
			TweenAlpha alpha = TweenAlpha.Begin(sprite.gameObject, 0.4f, 0f);
			alpha.from = 1f;
			alpha.to = 0f;
            alpha.Sprite = sprite;

			// Only the first tween gets the callback, so OnFadeOut destroys the object once.
			if (first)
			{
				alpha.eventReceiver = gameObject;
				alpha.callWhenFinished = "OnFadeOut";
				first = false;
			}
		}
	}

	private void OnFadeOut()
	{
        Destroy(gameObject);
	}
}
