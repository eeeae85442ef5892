/*
 * Runs a 4 by 4 sliding-number board. Init builds the slot grid under a UI anchor, NewBoard clears
 * it and spawns two blocks, and Update turns each swipe into one of four Move calls. Each Move
 * walks the occupied slots starting from the edge it pushes toward and passes each slot to
 * CheckSlot, which slides the block through empty slots and merges it into an equal neighbour,
 * setting mMoved. OnMoveDone then waits Block.MOVE_TIME, spawns the next block, unlocks every
 * block and tests for a dead board. Init must run before NewBoard, and Update reads the touch
 * detector that NewBoard creates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SyreVik.Framework;
using SyreVik.Framework.UI;
using SyreVik.Util;
using SyreVik.Util.Animation;

public class BoardManager : SyreVik.Framework.GameFramework
{
	/// <summary>
	/// Slot spacing in board-local units; Slot.SetPosition multiplies column and row offsets by
	/// these.
	/// </summary>
	public const float DISTANCE_X = 130f;
	public const float DISTANCE_Y = 160f;
	public const int WIDTH = 4;
	public const int HEIGHT = 4;

	/// <summary>
	/// Blocks already at this value are never merged by CheckSlot.
	/// </summary>
	private const int MAX_VALUE = 8192;
	/// <summary>
	/// A touch must travel farther than this from its start point before Update treats it as a
	/// swipe.
	/// </summary>
	private const float MOVE_DISTANCE_CHECK = 50f;

	private GameObject mBlockTemplate;
	private Transform mAnchor;
	/// <summary>
	/// Indexed [x, y]; x grows to the right and y grows upward, which is why MoveUp steps to y + 1.
	/// </summary>
	private Slot[,] mSlots;
	/// <summary>
	/// Every live block on the board; merges and BlowUpBlock remove from it, and OnMoveDone
	/// compares its count with 16 to spot a full board.
	/// </summary>
	private List<Block> mBlocks;
	/// <summary>
	/// Yields the neighbour one step in a move's direction, or null at the edge; each Move passes
	/// its own version to CheckSlot.
	/// </summary>
	private delegate void NextSlot(Slot currentSlot, out Slot nextSlot);
	/// <summary>
	/// Highest block value made so far; NewBlockListLoader uses it as the key that selects spawn
	/// weights.
	/// </summary>
	private int mMaxValue = 2;
	/// <summary>
	/// Set by CheckSlot when any block slides or merges during one Move; OnMoveDone spawns a block
	/// only when it is true.
	/// </summary>
	private bool mMoved = false;
	/// <summary>
	/// Allows one swipe per touch until the detector reports RELEASE.
	/// </summary>
	private bool mTouchLock = false;
	private bool mBoardLock = false;

	TouchDetector mTouchDetector;

	// Use this for initialization
	void Awake()
	{
		mBlocks = new List<Block>();
	}

	public void Init()
	{
		// The prefab is cloned once and kept inactive as a template; NewBlock clones the template
		// and activates only the copy.
		mBlockTemplate = Instantiate(Resources.Load("Prefabs/Block")) as GameObject;
		mBlockTemplate.SetActive(false);
		
		Transform uiAnchorBottom = GameManager.GetFramework<UIManager>().GetAnchor("AnchorBottom");
		mAnchor = new GameObject("BoardAnchor").transform;
		mAnchor.parent = uiAnchorBottom;
		mAnchor.localPosition = Vector3.zero;

		mSlots = new Slot[WIDTH, HEIGHT];
		for (int x = 0; x < WIDTH; x++)
		{
			for (int y = 0; y < HEIGHT; y++)
			{
				GameObject newSlotObj = Instantiate(Resources.Load("Prefabs/Slot")) as GameObject;
				Slot newSlot = newSlotObj.GetComponent<Slot>();
				newSlot.transform.parent = mAnchor;
				// SetPosition records x and y on the slot, and the direction delegates read them
				// to find neighbours.
				newSlot.SetPosition(x, y);
				mSlots[x, y] = newSlot;
			}
		}

		Resume();
	}

	public void NewBoard()
	{
		Resume();
		mMaxValue = 2;
		mTouchDetector = new TouchDetector(tk2dCamera.Instance.camera, "tk2d");
		// Clear destroys each block object, and the list is emptied next so mBlocks holds none of
		// them.
		foreach (Slot slot in mSlots)
			slot.Clear();

		mBlocks.Clear();

		NewBlock();
		NewBlock();

		// CharacterManager listens for NEW_GAME to start a new round.
		GameManager.Instance.SendMessage(GameEvent.NEW_GAME);
	}

	private Block NewBlock()
	{
		List<Slot> remainEmptySlot = new List<Slot>();
		foreach (var slot in mSlots)
		{
			if (slot.IsEmpty())
				remainEmptySlot.Add(slot);
		}

		if (remainEmptySlot.Count == 0)
		{
			CheckDeadBoard();
			return null;
		}

		int picked = UnityEngine.Random.Range(0, remainEmptySlot.Count);
		Slot pickedSlot = remainEmptySlot[picked];
		pickedSlot.PlayNewBlockEffect();
		
		GameObject blockObj = Instantiate(mBlockTemplate) as GameObject;
		blockObj.SetActive(true);
		blockObj.transform.parent = mAnchor;
		Block block = blockObj.GetComponent<Block>();
		block.transform.localPosition = pickedSlot.Pos;
		// The spawn value is drawn from weights keyed by mMaxValue.
		block.Value = NewBlockListLoader.GetNewBlockValue(mMaxValue);
		// Assigning the slot's Block also moves the block there and links it back to the slot.
		pickedSlot.Block = block;
		mBlocks.Add(block);
		return block;
	}

	/// <summary>
	/// Checks the dead board. GameOver if board has no move.
	/// </summary>
	private void CheckDeadBoard()
	{
		// Looks only for equal neighbours, not empty slots; one matching pair anywhere keeps the
		// game alive.
		bool dead = true;
		foreach (Block block in mBlocks)
		{
			Slot checkingSlot = block.Slot.X > 0 ? mSlots[block.Slot.X - 1, block.Slot.Y] : null;
			if (checkingSlot != null && checkingSlot.Block != null && checkingSlot.Block.Value == block.Value)
			{
				dead = false;
				break;
			}

			checkingSlot = block.Slot.X < WIDTH-1 ? mSlots[block.Slot.X + 1, block.Slot.Y] : null;
			if (checkingSlot != null && checkingSlot.Block != null && checkingSlot.Block.Value == block.Value)
			{
				dead = false;
				break;
			}

			checkingSlot = block.Slot.Y < HEIGHT-1 ? mSlots[block.Slot.X, block.Slot.Y + 1] : null;
			if (checkingSlot != null && checkingSlot.Block != null && checkingSlot.Block.Value == block.Value)
			{
				dead = false;
				break;
			}

			checkingSlot = block.Slot.Y > 0 ? mSlots[block.Slot.X, block.Slot.Y - 1] : null;
			if (checkingSlot != null && checkingSlot.Block != null && checkingSlot.Block.Value == block.Value)
			{
				dead = false;
				break;
			}
		}

		if (dead)
		{
			GameManager.GetFramework<UIManager>().ShowPanel("Game/PanelOutOfMove", "AnchorCenter");
			GameManager.Instance.SendMessage(GameEvent.END_GAME);
			Pause();
		}
	}

	public void MoveLeft()
	{
		mMoved = false;

		for (int y = 0; y < HEIGHT; y++)
		{
			// Scanning from x = 0 moves the blocks nearest the left edge first, so later blocks
			// slide into the space they leave. Row 2,2,4,empty: x = 0 has no left neighbour; x = 1
			// merges into x = 0; x = 2 slides to x = 1 and then stops at x = 0 unless the values
			// match and that block is unlocked.
			for (int x = 0; x < WIDTH; x++)
			{
				if (mSlots[x, y].IsEmpty())
					continue;

				CheckSlot(mSlots[x, y], (Slot currentSlot, out Slot nextSlot) =>
				{
					if (currentSlot.X - 1 >= 0)
						nextSlot = mSlots[currentSlot.X - 1, currentSlot.Y];
					else
						nextSlot = null;
				});
			}
		}
		OnMoveDone();
	}

	public void MoveRight()
	{
		mMoved = false;

		for (int y = 0; y < HEIGHT; y++)
		{
			// Mirror of MoveLeft, scanning from the right edge.
			for (int x = WIDTH - 1; x >= 0; x--)
			{
				if (mSlots[x, y].IsEmpty())
					continue;

				CheckSlot(mSlots[x, y], (Slot currentSlot, out Slot nextSlot) =>
				{
					if (currentSlot.X + 1 < WIDTH)
						nextSlot = mSlots[currentSlot.X + 1, currentSlot.Y];
					else
						nextSlot = null;
				});
			}
		}
		OnMoveDone();
	}

	public void MoveUp()
	{

		mMoved = false;

		for (int x = 0; x < WIDTH; x++)
		{
			// Up is +y, so the scan starts at the top row.
			for (int y = HEIGHT - 1; y >= 0; y--)
			{
				if (mSlots[x, y].IsEmpty())
					continue;

				CheckSlot(mSlots[x, y], (Slot currentSlot, out Slot nextSlot) =>
				{
					if (currentSlot.Y + 1 < HEIGHT)
						nextSlot = mSlots[currentSlot.X, currentSlot.Y + 1];
					else
						nextSlot = null;
				});
			}
		}
		OnMoveDone();
	}

	public void MoveDown()
	{
		mMoved = false;

		for (int x = 0; x < WIDTH; x++)
		{
			for (int y = 0; y < HEIGHT; y++)
			{
				if (mSlots[x, y].IsEmpty())
					continue;

				CheckSlot(mSlots[x, y], (Slot currentSlot, out Slot nextSlot) =>
				{
					if (currentSlot.Y - 1 >= 0)
						nextSlot = mSlots[currentSlot.X, currentSlot.Y - 1];
					else
						nextSlot = null;
				});
			}
		}

		OnMoveDone();
	}

	private void OnMoveDone()
	{
		if (mMoved)
		{
			// Lock is cleared only in this callback, so a locked block is refused as a merge
			// target until the delay has passed.
			AlarmTimer.GetTimer(gameObject).StartTimer(Block.MOVE_TIME, () =>
			{
				GameManager.GetFramework<AudioPlayer>().PlayAudio("card");
				NewBlock();
				foreach (Block block in mBlocks)
					block.Lock = false;

				// Sixteen blocks after the spawn means a full board, so check whether any merge
				// remains.
				if (mBlocks.Count == (WIDTH * HEIGHT))
					CheckDeadBoard();
			});
		}
	}

	private void CheckSlot(Slot slot, NextSlot nextSlotDelegate)
	{
		// Follows one block step by step: empty slots carry it on, an equal, unlocked block below
		// MAX_VALUE absorbs it, and any other block stops it.
		Block targetBlock = slot.Block;
		Slot nextSlot;
		nextSlotDelegate(slot, out nextSlot);
		while (nextSlot != null)
		{
			if (nextSlot.IsEmpty())
			{
				// The old slot is cleared first so its null assignment drops the back-link before
				// the new slot sets it; in reverse order the link just set would be wiped.
				slot.Block = null;
				nextSlot.Block = targetBlock;
				mMoved = true;
			}
			else
			{
				if (targetBlock.Value == nextSlot.Block.Value && !nextSlot.Block.Lock && targetBlock.Value < MAX_VALUE)
				{
					// The absorbed block leaves mBlocks and animates toward the target's position,
					// while the target upgrades in place and may raise mMaxValue.
					mBlocks.Remove(targetBlock);
					targetBlock.Absorbed(nextSlot.Pos);
					slot.Block = null;
					nextSlot.Block.Upgrade();
					mMaxValue = Mathf.Max(mMaxValue, nextSlot.Block.Value);

					mMoved = true;
				}

				break;
			}

			slot = nextSlot;
			nextSlotDelegate(slot, out nextSlot);
		}
	}

	public void Pause()
	{
		mBoardLock = true;
	}

	public void Resume()
	{
		mBoardLock = false;
	}

	private void Update()
	{
		if (mBoardLock)
			return;
		
		TouchDetector.TouchInfo touchInfo = mTouchDetector.TouchTest();

		if (!mTouchLock && touchInfo.CurrentPos != Vector3.zero && Vector3.Distance(touchInfo.StartPos, touchInfo.CurrentPos) > MOVE_DISTANCE_CHECK)
		{
			mTouchLock = true;
			// Vector3.Angle gives 0 to 180 from straight up, and AngleDir's result of 1 maps the
			// swipe into 180 to 360. A swipe of (-1, 0) gives 90, then 270, so MoveLeft; (1, 0)
			// stays at 90, so MoveRight.
			Vector3 targetDir = touchInfo.CurrentPos - touchInfo.StartPos;
			float angle = Vector3.Angle(targetDir, new Vector3(0f, 1f, 0f));
            float angleDir = AngleDir(new Vector3(0f, 1f, 0f), targetDir, new Vector3(0f, 0f, 1f));
            
			if (angleDir == 1f)
				angle = 360f - angle;
            
			if (angle < 45f || angle >= 315f)
				MoveUp();
			else if (angle < 315f && angle >= 225f)
				MoveLeft();
			else if (angle < 225f && angle >= 135f)
				MoveDown();
			else if (angle < 135f && angle >= 45f)
				MoveRight();
		}
		
		if (mTouchDetector.CurrentState == TouchDetector.TouchState.RELEASE)
		{
			mTouchLock = false;
		}

	}

	/// <summary>
	/// With forward (0,1,0) and up (0,0,1) the dot product equals -targetDir.x, so this returns 1
	/// for swipes with x &lt;= 0.
	/// </summary>
	float AngleDir(Vector3 forward, Vector3 targetDir, Vector3 up)
	{
		Vector3 perp = Vector3.Cross(forward, targetDir);
		float dir = Vector3.Dot(perp, up);

		if (dir >= 0f)
		{
			return 1f;
		}

		return -1f;
	}
    
    /// <summary>
    /// Returns how many blocks had the value, 0 if none; they are gathered first because removing
    /// from mBlocks inside its own foreach would throw InvalidOperationException.
    /// </summary>
    public int BlowUpBlock(int value)
    {
        List<Block> blocksToBlow = new List<Block>();
        foreach (Block block in mBlocks)
        {
            if (block.Value == value)
                blocksToBlow.Add(block);
        }

        foreach (Block block in blocksToBlow)
        {
            mBlocks.Remove(block);
            block.Slot.KillBlock();
        }

        return blocksToBlow.Count;
    }

}
