/*
 * Alternates two non-looping sprite animations forever. RunAni01 uses the CraneAtlas atlas and
 * RunAni02 the CraneDescAtlas atlas. Each sets its starting sprite, replaces the UISpriteAnimation
 * component at 12 frames per second and schedules the other 7 seconds later.
 */
using UnityEngine;

[System.Serializable]
public class CraneRun  : MonoBehaviour
{
	
	// Use this for initialization
	public virtual  void  Start ()
	{
		RunAni01();
	}
	
	// Update is called once per frame
	public virtual  void  Update ()
	{
		
	}
	
	public virtual  void  RunAni01 ()
	{
		UIAtlas atlas  = Resources.Load("Atlas/CraneAtlas",typeof(UIAtlas)) as UIAtlas;
		UISprite sprite	   = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sprite.atlas = atlas;
		sprite.spriteName = "crane01";
		
		UISpriteAnimation animation = null;
		animation = gameObject.GetComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
				
		// The old animation component is removed before the new one is added, so the animation is
		// set up again for the newly assigned atlas.
		if (animation != null)
			Object.Destroy(animation);

		animation = gameObject.AddComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
		animation.framesPerSecond = 12;
		animation.loop = false;	
		
		Invoke("RunAni02", 7.0f);
	}
	
	public virtual  void  RunAni02 ()
	{
		UIAtlas ctAtlas  =  Resources.Load("Atlas/CraneDescAtlas",typeof(UIAtlas)) as UIAtlas;
		
		Debug.Log(ctAtlas);
		
		UISprite ctSprite	   = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		ctSprite.atlas = ctAtlas;
		ctSprite.spriteName = "crane001";
		
		UISpriteAnimation animation2 =  null;
				
		animation2 = gameObject.GetComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
				
		if (animation2 != null)
			Object.Destroy(animation2);

		animation2 = gameObject.AddComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
		animation2.framesPerSecond = 12;
		animation2.loop = false;	
		
		Invoke("RunAni01", 7.0f);
	}
}
