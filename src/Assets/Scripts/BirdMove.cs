/*
 * Loops a bird across the scene. Each linear 15-second tween to local x 750 ends in BirdMoveEnd,
 * which snaps it back to x -780 and restarts it after a random delay.
 */
using UnityEngine;

[System.Serializable]
public class BirdMove : MonoBehaviour
{
	public virtual void Start()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0.5f, "time", 15, "x", 750, "islocal", true, "easeType", "linear", "oncomplete", "BirdMoveEnd", "oncompletetarget", this.gameObject));
	}

	public virtual void BirdMoveEnd()
	{
		float minDelay = 1.5f;
		float maxDelay = 3.5f;
		int delay;

		float startPosX = -780;
		Vector3 vPos = this.gameObject.transform.localPosition;
		
		vPos.x = startPosX;
		
		this.gameObject.transform.localPosition = vPos;
		
		// This gives a delay of 3 to 5 seconds. For example, 0.73 becomes 7, then 3, then 5, while
		// 0.15 becomes 1, then 0, is raised to 1, then becomes 3.
		delay = (int)(Random.value * 10);
		delay /= 2;

		if(delay == 0)
			delay = (int)minDelay;

		if(delay >= 4)
			delay = (int)maxDelay;

		delay += 2;
		
		iTween.MoveTo(	this.gameObject,
						iTween.Hash("delay", delay, "time", 15, "x", 750, "islocal", true, "easeType", "linear", "oncomplete", "BirdMoveEnd", "oncompletetarget", this.gameObject));
	}

	public virtual void Update()
	{
	}
}
