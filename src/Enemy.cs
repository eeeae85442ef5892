/*
 * Shows one enemy on screen. Start places it at a random offset, OnHit plays the hit animation and
 * spawns a particle effect and a floating damage number, and OnDead plays the death animation
 * before destroying the object after DeadLength seconds.
 */
using UnityEngine;

using SyreVik.Framework.UI;
using SyreVik.Util;
using SyreVik.Util.Animation;

public class Enemy : MonoBehaviour 
{
	public Animator EnemyAnimator;
    public tk2dSpriteFromTexture CharacterSprite;
    public GameObject HitText;
    public GameObject HitParticle;
	public float DeadLength = 1f;

	void Start() 
    {
		float x = Random.Range(0f, 1f);
		float y = Random.Range(0f, 1f);
		// The offset runs from 0 to 20 in x and 0 to 5 in y.
		transform.localPosition = new Vector3(20f * x, 5f * y, 0);
	}

	public void OnHit(int hpLost)
	{
		EnemyAnimator.SetTrigger("hit");
		
		NewHitParticle();
		NewHitText(hpLost);
	}

    private void NewHitParticle()
    {
        GameObject newParticleObj = Instantiate(HitParticle) as GameObject;
        newParticleObj.SetActive(true);

        ParticleSystem newParticle = newParticleObj.GetComponent<ParticleSystem>();
        // Setting a Transform's parent keeps its world position, so the prefab's local position is
        // saved and restored after reparenting.
        Vector3 originPos = newParticle.transform.localPosition;
    
        newParticle.transform.parent = transform;
        newParticle.transform.localPosition = originPos;

        Vector3 scale = new Vector3(Random.Range(0.95f, 1.05f), Random.Range(0.95f, 1.05f), 1f);
        // Each hit lands slightly off the base spot, scaled by 0.95 to 1.05 per axis.
        newParticle.transform.localPosition = new Vector3(originPos.x * scale.x, originPos.y * scale.y, originPos.z);

        // The clone is destroyed once its particle duration has run.
        Destroy(newParticleObj, newParticle.duration);
    }

    private void NewHitText(int hpLost)
    {
        GameObject newHitText = Instantiate(HitText) as GameObject;
        newHitText.transform.parent = transform;

        TweenPosition tweenPos = newHitText.GetComponent<TweenPosition>();
        newHitText.transform.localPosition = tweenPos.from;
        TweenPosition.Begin(newHitText, 1f, tweenPos.to);

        // HitText destroys the label when the one-second tween finishes.
        tweenPos.eventReceiver = newHitText;
        tweenPos.callWhenFinished = "OnTweenFinished";
        
        UICommon.SetLabel(newHitText.GetComponent<tk2dTextMesh>(), hpLost.ToString());
    }

	public void OnDead()
	{
		EnemyAnimator.SetTrigger("dead");
		
		AlarmTimer.GetTimer(gameObject).StartTimer(DeadLength, () =>
		{
			Destroy(gameObject);
		});
	}
}
