/*
 * Resets a round and returns the scene to the start menu, and highlights the selected main menu
 * entry. RestartGame and RestartGame2 both clear the per-round fields, hide the tagged boxes and
 * tween the camera, arm, backdrop and frames back to their stored local Y positions. When the
 * boatFram and rightContainer tweens finish, iTween calls RestartBegin, which shows the logo.
 * RestartGame2 also sets the result back to zero and starts the menu music one second later.
 */
using UnityEngine;

public partial class CameraController : MonoBehaviour {

	/// <summary>
	/// Zeroes the alpha of the "BG" child sprite on all seven top menu buttons, then shows only the
	/// one picked by inMainMenuIndex, so exactly one entry looks selected.
	/// </summary>
	public virtual void UpdateMainMenuStatus(){
		UISprite sTopHelp = topHelp.transform.Find("BG").gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sTopHelp.alpha = 0;
		UISprite sTopExit = topExit.transform.Find("BG").gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sTopExit.alpha = 0;
		UISprite sTopRestart = topRestart.transform.Find("BG").gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sTopRestart.alpha = 0;
		UISprite sTopSetting = topSetting.transform.Find("BG").gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sTopSetting.alpha = 0;
		UISprite sTopShop = topShop.transform.Find("BG").gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sTopShop.alpha = 0;
		UISprite sTopJob = topJob.transform.Find("BG").gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sTopJob.alpha = 0;
		UISprite sTopUserInfo = topUserInfo.transform.Find("BG").gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sTopUserInfo.alpha = 0;
		
		// An index outside 0 to 6 leaves every background hidden.
		if(inMainMenuIndex == 0)sTopHelp.alpha = 1;
		if(inMainMenuIndex == 1)sTopExit.alpha = 1;
		if(inMainMenuIndex == 2)sTopRestart.alpha = 1;
		if(inMainMenuIndex == 3)sTopSetting.alpha = 1;
		if(inMainMenuIndex == 4)sTopShop.alpha = 1;
		if(inMainMenuIndex == 5)sTopJob.alpha = 1;
		if(inMainMenuIndex == 6)sTopUserInfo.alpha = 1;
	}
	
	/// <summary>
	/// Unlike RestartGame, this also clears inDeleteLastDropBox, fades the score faster, forces
	/// balanceResult to 0 with the matching logo state and schedules the menu music.
	/// </summary>
	public virtual void RestartGame2(){
		isFirstCoordinator = true;
		
		HideCoordinator();
		
		showCoordinator 			= false;
		alreadyShowCoordinator 		= false;
		lastShowCoordinatorIndex	= 0;
		
		continuation = 1;
		
		// This must run before lastBoxIndex is reset below: with 7 boxes placed, previousFlow
		// becomes 6, and with none, -1 is clamped to 0.
		previousFlow = lastBoxIndex - 1;
		if(previousFlow < 0)previousFlow = 0;
		
		(previousTimeHeight.GetComponent(typeof(UISprite)) as UISprite).alpha = 0;
		(historyTimeHeight.GetComponent(typeof(UISprite)) as UISprite).alpha = 0;
		showHeightFlow = false;
		
		// Halts any tween still running on the arm so it does not fight the MoveTo below.
		iTween.Stop(armASC);
		GameObject[] boxes = GameObject.FindGameObjectsWithTag("Box");  
		foreach (GameObject box in boxes) {
			// Boxes vanish at once but are destroyed only after 5 seconds.
			box.active = false;
			Destroy(box,5);
		}
		currentStep 	= "None";
		canControl 		= false;
		lastBoxIndex 	= 0;
		lastBox			= null;
		lastDropBox		= null;
		previousDropBox = null;
		firstBox		= null;
		
		firstPosError = false;
		
		leftG 			= 0;
		rightG 			= 0;
		allLeftG 		= 0;
		allRightG 		= 0;
		
		isRecord		= false;
		isPlayRecord	= false;
		inDeleteLastDropBox = false;
		
		// lastBoxIndex is already 0 here, so this gives 0.12, which the lower bound raises to 0.5
		// seconds; the upper bound of 3 is not reached.
		float cameraSpeed = (lastBoxIndex + 1) * 0.12f;
		if(cameraSpeed < 0.5f)cameraSpeed = 0.5f;
		if(cameraSpeed > 3)cameraSpeed = 3;
		iTween.MoveTo(gameObject,iTween.Hash("time",cameraSpeed,"y",cameraPosY,"islocal",true,"easeType","linear"));
		iTween.MoveTo(armASC,iTween.Hash("time",cameraSpeed,"y",armASCPosY,"islocal",true,"easeType","linear"));
		iTween.MoveTo(waterAndSky,iTween.Hash("time",cameraSpeed,"y",waterAndSkyPosY,"islocal",true,"easeType","linear"));
		
		// RestartBegin is passed as the completion callback on this tween on the camera's own
		// object.
		iTween.MoveTo(boatFram,iTween.Hash("time",cameraSpeed,"y",boatFramPosY,"islocal",true,"easeType","linear","oncomplete","RestartBegin","oncompletetarget", gameObject));
		
		iTween.MoveTo(mTLeft,iTween.Hash("time",cameraSpeed,"y",mTLeftPosY,"islocal",true,"easeType","linear"));
		
		// This tween also calls RestartBegin when it ends, so ShowLogo runs once for each of the
		// two tweens.
		iTween.MoveTo(rightContainer,iTween.Hash("time",0.5f,"x",660,"islocal",true,"easeType","linear","oncomplete","RestartBegin","oncompletetarget", gameObject));
		
		float score_alphaTime = 0.2f;
		TweenAlpha.Begin(userScore,score_alphaTime,0);
		UISprite s0 = GameObject.Find("FlowNumber000").GetComponent(typeof(UISprite)) as UISprite;
		UISprite s1 = GameObject.Find("FlowNumber00").GetComponent(typeof(UISprite)) as UISprite;
		UISprite s2 = GameObject.Find("FlowNumber0").GetComponent(typeof(UISprite)) as UISprite;
		s0.alpha = 0;
		s1.alpha = 0;
		s2.alpha = 0;
		(getScoreLabel.GetComponent(typeof(UILabel)) as UILabel).text = "0";
		(getGoldLabel.GetComponent(typeof(UILabel)) as UILabel).text = "0";
		
		UISprite uiframe = GameObject.Find("StartMenuFrame").GetComponent(typeof(UISprite)) as UISprite;
		// Zeroing the result here means the start frame and the plain logo are always shown, while
		// the success and fail logos are hidden.
		balanceResult			= 0;
		uiframe.alpha			= 1;
		logoSuccessSprite.alpha = 0;
		logoSprite.alpha		= 1;
		logoFailSprite.alpha	= 0;
		
		// The music starts after a one-second delay through Unity's Invoke, which calls
		// PlayUIMusic by name.
		Invoke("PlayUIMusic",1);
	}
	
	public virtual void PlayUIMusic(){
		// The clip is loaded from Resources on every call and is set to loop on audioSource2.
		AudioClip clip = Resources.Load("Sound/UIMusic") as AudioClip;
		audioSource2.clip = clip;
		audioSource2.loop = true;
		audioSource2.Play();
	}
	
	/// <summary>
	/// Performs the same reset as RestartGame2 with a 0.5 second score fade, but keeps
	/// balanceResult, does not change the logos and does not start music.
	/// </summary>
	public virtual void RestartGame(){
		isFirstCoordinator = true;
		
		HideCoordinator();
		
		showCoordinator 			= false;
		alreadyShowCoordinator 		= false;
		lastShowCoordinatorIndex	= 0;
		
		continuation = 1;
		
		previousFlow = lastBoxIndex - 1;
		if(previousFlow < 0)previousFlow = 0;
		
		(previousTimeHeight.GetComponent(typeof(UISprite)) as UISprite).alpha = 0;
		(historyTimeHeight.GetComponent(typeof(UISprite)) as UISprite).alpha = 0;
		showHeightFlow = false;
		
		iTween.Stop(armASC);
		GameObject[] boxes = GameObject.FindGameObjectsWithTag("Box");  
		foreach (GameObject box in boxes) {
			box.active = false;
			Destroy(box,5);
		}
		currentStep 	= "None";
		canControl 		= false;
		lastBoxIndex 	= 0;
		lastBox			= null;
		lastDropBox		= null;
		previousDropBox = null;
		firstBox		= null;
		
		firstPosError = false;
		
		leftG 			= 0;
		rightG 			= 0;
		allLeftG 		= 0;
		allRightG 		= 0;
		
		isRecord		= false;
		isPlayRecord	= false;
		
		float cameraSpeed = (lastBoxIndex + 1) * 0.12f;
		if(cameraSpeed < 0.5f)cameraSpeed = 0.5f;
		if(cameraSpeed > 3)cameraSpeed = 3;
		iTween.MoveTo(gameObject,iTween.Hash("time",cameraSpeed,"y",cameraPosY,"islocal",true,"easeType","linear"));
		iTween.MoveTo(armASC,iTween.Hash("time",cameraSpeed,"y",armASCPosY,"islocal",true,"easeType","linear"));
		iTween.MoveTo(waterAndSky,iTween.Hash("time",cameraSpeed,"y",waterAndSkyPosY,"islocal",true,"easeType","linear"));
		iTween.MoveTo(boatFram,iTween.Hash("time",cameraSpeed,"y",boatFramPosY,"islocal",true,"easeType","linear","oncomplete","RestartBegin","oncompletetarget", gameObject));
		iTween.MoveTo(mTLeft,iTween.Hash("time",cameraSpeed,"y",mTLeftPosY,"islocal",true,"easeType","linear"));
		iTween.MoveTo(rightContainer,iTween.Hash("time",0.5f,"x",660,"islocal",true,"easeType","linear","oncomplete","RestartBegin","oncompletetarget", gameObject));
		
		float score_alphaTime = 0.5f;
		TweenAlpha.Begin(userScore,score_alphaTime,0);
		UISprite s0 = GameObject.Find("FlowNumber000").GetComponent(typeof(UISprite)) as UISprite;
		UISprite s1 = GameObject.Find("FlowNumber00").GetComponent(typeof(UISprite)) as UISprite;
		UISprite s2 = GameObject.Find("FlowNumber0").GetComponent(typeof(UISprite)) as UISprite;
		s0.alpha = 0;
		s1.alpha = 0;
		s2.alpha = 0;
		(getScoreLabel.GetComponent(typeof(UILabel)) as UILabel).text = "0";
		(getGoldLabel.GetComponent(typeof(UILabel)) as UILabel).text = "0";
		
		UISprite uiframe = GameObject.Find("StartMenuFrame").GetComponent(typeof(UISprite)) as UISprite;
		// The start frame is shown only when balanceResult is 0; any other value keeps it hidden.
		if(balanceResult == 0)	uiframe.alpha = 1;
		else					uiframe.alpha = 0;
	}
	
	/// <summary>
	/// Called by iTween when the reset tweens in the restart methods complete.
	/// </summary>
	public virtual void RestartBegin(){
		ShowLogo();
	}
}
