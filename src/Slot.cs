/*
 * Holds one board cell: its grid coordinates, its local position, its block and the spawn and
 * destroy particles. Assigning Block keeps the block's Slot back-link and position in step with
 * the cell, which BoardManager relies on when moving and merging.
 */
using UnityEngine;

public class Slot : MonoBehaviour
{
	public ParticleSystem SpawnParticle;
	public ParticleSystem DestroyParticle;
	
	public int X { get; private set; }
	public int Y { get; private set; }
	public Vector3 Pos { get; private set; }

	private bool mSpecial = false;

	public bool Special
	{
		get
		{
			return mSpecial;
		}
		set
		{
			mSpecial = value;
		}
	}

	private Block mBlock;
	public Block Block
	{
		get
		{
			return mBlock;
		}
		set
		{
			// A new block is sent to this slot's position; on null only the old block's link is
			// cleared, which is why mBlock is reassigned last.
			if (value != null)
			{
				value.MoveTo(Pos);
				value.Slot = this;
			}
			else 
            {
				if (mBlock != null)
					mBlock.Slot = null;
            }

			mBlock = value;
		}
	}

	public void SetPosition(int x, int y)
	{
		float posX;
		float posY;

		if (SyreVik.Util.Common.IsIPad())
		{
			float distanceX = BoardManager.DISTANCE_X * 0.85f;
			float distanceY = BoardManager.DISTANCE_Y * 0.85f;
            transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

			// WIDTH / 2 is integer division, giving 2, so x 0 to 3 lands at -1.5 to 1.5 spacings;
			// with 130 that is -195 to 195.
			posX = (x - (BoardManager.WIDTH / 2) + 0.5f) * distanceX;
			posY = (y + 0.6f) * distanceY;
		}
        else
        {
            posX = (x - (BoardManager.WIDTH / 2) + 0.5f) * BoardManager.DISTANCE_X;
            // Rows start a fraction of a spacing above the anchor, with a smaller offset on iPhone
            // 4.
            posY = (y + (SyreVik.Util.Common.IsIPhone4() ? 0.5f : 0.75f)) * BoardManager.DISTANCE_Y;
        }
		X = x;
		Y = y;
		Pos = new Vector3(posX, posY, 1f);

		transform.localPosition = Pos;
	}

	public bool IsEmpty()
	{
		return Block == null;
	}

	/// <summary>
	/// Clear destroys the block object and empties the slot.
	/// </summary>
	public void Clear()
	{
		// Destroy runs before Block is cleared, while the reference is still available.
		if (Block != null)
			Destroy(Block.gameObject);
		Block = null;

		Special = false;
	}
	
    public void PlayNewBlockEffect()
    {
        SpawnParticle.Play();
    }

    public void KillBlock()
    {
        DestroyParticle.Play();

		SyreVik.Util.Animation.TweenAlpha tweenAlpha = SyreVik.Util.Animation.TweenAlpha.Begin(Block.gameObject, 1f, 0f);
		tweenAlpha.from = 1f;
		tweenAlpha.Sprite = Block.Background;

		// Destroy waits one second so the fade out can finish; the block may have left the slot by then.
		GameObject blockObject = Block.gameObject;
		SyreVik.Util.AlarmTimer.GetTimer(this.gameObject).StartTimer(1f, () => 
		{
			Destroy(blockObject);
		});
    }



}
