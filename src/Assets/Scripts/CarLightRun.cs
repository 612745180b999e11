/*
 * Makes the object blink in an endless loop: HideLight and ShowLight each tween alpha between 0.1
 * and 1 and invoke the other just after their own tween ends.
 */
using UnityEngine;

[System.Serializable]
public class CarLightRun  : MonoBehaviour
{
	
	
	// Use this for initialization
	public virtual  void  Start ()
	{
		HideLight();
	}
	
	public virtual  void  ShowLight ()
	{
		float idleTime = 0.08f;
	
		TweenAlpha tw = TweenAlpha.Begin(this.gameObject,idleTime,1f);
		tw.from = 0.1f;
		
		Invoke("HideLight",0.09f);
	}
	
	public virtual  void  HideLight ()
	{
		float idleTime = 0.1f;
	
		TweenAlpha tw = TweenAlpha.Begin(this.gameObject,idleTime,0.1f);
		tw.from = 1f;
		
		Invoke("ShowLight",0.11f);
		
	}
	
	// Update is called once per frame
	public virtual  void  Update ()
	{
		
	}
}
