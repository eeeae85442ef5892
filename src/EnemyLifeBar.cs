/*
 * Drives an enemy health bar by sliding a mask. MakeNewLifeBar clones the Life prefab, finds its
 * DepthMask child, disables the animator so this script controls the mask, and starts at full.
 * SetHp or SetHpRate set a target rate, and Update moves the mask toward it a little each frame.
 */
using UnityEngine;

using SyreVik.Util;
using SyreVik.Framework.UI;

public class EnemyLifeBar : MonoBehaviour 
{
	private GameObject mObjLifeBar;
	private Animator mAniLifeBar;

	private float mTargetRate;

	private static readonly string cLifeBarPrefab = "Prefabs/Life";
	private static readonly string cLifeStateName = "life";
	private Object mLifeBarRes;


	private Transform mMask;
	private float mStartPos;
	private float mEndPos;
	private float mLength;
	private float mSpeed;

	void Awake()
	{
		mLifeBarRes = Resources.Load(cLifeBarPrefab);

		if (mLifeBarRes == null)
		{
			Debug.LogError("File not found :" + cLifeBarPrefab);
			return;
		}
	}


	// Use this for initialization
	void Start()
	{
	}

    public bool IsActive
    {
        get
        {
            // True once a DepthMask has been found, which Update requires before touching the
            // mask.
            return mMask != null;
        }
    }
	
	public void MakeNewLifeBar()
	{
        if (IsActive)
            DestroyLifeBar();

		mObjLifeBar = Instantiate(mLifeBarRes) as GameObject;

		mObjLifeBar.transform.parent = transform;
		mObjLifeBar.transform.localPosition = Vector3.zero;
		
		mAniLifeBar = mObjLifeBar.GetComponentInChildren<Animator>();
		
		if (mAniLifeBar == null)
		{
			Debug.LogError("Component Animator not fount :" + cLifeBarPrefab);
			return;
		}
		
		mMask = mAniLifeBar.transform.FindChild("DepthMask");
		
		if (mMask == null)
		{
			Debug.LogError("Child Object DepthMask not found");
			return;
		}

		// set up value
		mStartPos = mMask.localPosition.x;
		mEndPos = 0f;
		mLength = mStartPos - mEndPos;
		mSpeed = 0.5f;

        Debug.Log("Speed =" + mSpeed);
		// stop animation
		mAniLifeBar.enabled = false;
		mTargetRate = 1f;
	}

	public void DestroyLifeBar()
	{
		Destroy(mObjLifeBar);
		mObjLifeBar = null;
	}

	// Update is called once per frame
	void Update()
	{
        if (!IsActive)
            return;

		float currentRate = CurrentRate();
		if (currentRate != mTargetRate)
		{
			// At 0.5 per second, a full bar takes two seconds to empty.
			float newRate = Mathf.MoveTowards(currentRate, mTargetRate, mSpeed * Time.deltaTime);

			Vector3 pos = mMask.localPosition;
			pos.x = mEndPos + (newRate * mLength);
			mMask.localPosition = pos;
		}

	}

	public void Play(float inTargetRate)
	{
		mTargetRate = inTargetRate;
	}

	public void SetHp(int inHp, int inMaxHp)
	{
		Debug.Log("Enemy Life bar set new hp = " + inHp + "/" + inMaxHp);
		// 30 of 120 HP gives 0.25; SetHpRate clamps the result to 0 to 1.
		float newHpRate = (float)inHp / inMaxHp;
		SetHpRate(newHpRate);
	}

	public void SetHpRate(float inHpRate)
	{
		float hpRate = Mathf.Clamp(inHpRate, 0f, 1f);
		Play(hpRate);
	}

	public float CurrentRate()
	{
		// Inverse of the position formula in Update, mapping the mask's x back to a 0 to 1 rate.
		return (mMask.localPosition.x - mEndPos) / mLength;
	}


}
