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
		float MinDelay = 1.5f;
		float MaxDelay = 3.5f;
		int fDelay;

		float fStartPos = -780;
		Vector3 vPos = this.gameObject.transform.localPosition;
		
		vPos.x = fStartPos;
		
		this.gameObject.transform.localPosition = vPos;
		
		fDelay = (int)(Random.value * 10);
		fDelay /= 2;

		if(fDelay == 0)
			fDelay = (int)MinDelay;

		if(fDelay >= 4)
			fDelay = (int)MaxDelay;

		fDelay += 2;
		
		iTween.MoveTo(	this.gameObject,
						iTween.Hash("delay", fDelay, "time", 15, "x", 750, "islocal", true, "easeType", "linear", "oncomplete", "BirdMoveEnd", "oncompletetarget", this.gameObject));
	}

	public virtual void Update()
	{
	}
}
