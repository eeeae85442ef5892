/*
 * Destroys its object when the tween it was given finishes.
 */
using UnityEngine;

using SyreVik.Framework;

public class HitText : MonoBehaviour
{
	void OnTweenFinished()
	{
        Destroy(gameObject);
	}
}
