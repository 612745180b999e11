/*
 * Rocks a boat endlessly: paired 6-second easeInOutQuad tweens tilt it to z 2 at local x -596,
 * then z -2 at x -576, each rotation's callback starting the opposite pair.
 */
using UnityEngine;

[System.Serializable]
public class BoatRun : MonoBehaviour
{
	public virtual void Start()
	{
		iTween.RotateTo(this.gameObject, iTween.Hash("delay", 0.5f, "time", 6, "z", 2, "islocal", true, "easeType", "easeInOutQuad", "oncomplete", "FirstRotateEnd", "oncompletetarget", this.gameObject));
		// The move has no callback but shares the rotation's delay and time, so both end together.
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0.5f, "time", 6, "x", -596, "islocal", true, "easeType", "easeInOutQuad"));
	}
	
	public virtual void FirstRotateEnd()
	{
		// Clears any tweens still running on this object before the next pair begins.
		iTween.Stop(this.gameObject);
		
		iTween.RotateTo(this.gameObject, iTween.Hash("delay", 0.5f, "time", 6, "z", -2, "islocal", true, "easeType", "easeInOutQuad", "oncomplete", "SecondRotateEnd", "oncompletetarget", this.gameObject));
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0.5f, "time", 6, "x", -576, "islocal", true, "easeType", "easeInOutQuad"));
	}
	
	public virtual void SecondRotateEnd()
	{
		iTween.Stop(this.gameObject);
		
		iTween.RotateTo(this.gameObject, iTween.Hash("delay", 0.5f, "time", 6, "z", 2, "islocal", true, "easeType", "easeInOutQuad", "oncomplete", "FirstRotateEnd", "oncompletetarget", this.gameObject));
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0.5f, "time", 6, "x", -596, "islocal", true, "easeType", "easeInOutQuad"));
	}

	public virtual void Update()
	{
	}
}
