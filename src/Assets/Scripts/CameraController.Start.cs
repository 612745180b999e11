/*
 * Sets up the main camera's scene once it loads and drives the animated sequences that follow.
 * Start caches scene objects, sounds and positions into shared fields, hides overlays, reads
 * player files from persistentDataPath, then starts the logo, mask and car animations and
 * schedules Start2. Most later steps are chained through iTween "oncomplete" callbacks or Invoke
 * by method name, so a renamed method silently breaks its chain. Removing the last dropped box
 * runs as the sequence DeleteLastDropBox, DeleteLastDropBoxStartMove and DeleteLastDropBoxStepEnd1
 * to StepEnd3, guarded by inDeleteLastDropBox. Counters such as skill uses, PB balance, rounds and
 * best height live in small text files that are read, parsed, changed and rewritten.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;
using UnityScript.Lang;


public partial class CameraController : MonoBehaviour
{
	public virtual void Start()
	{
		// Takes four characters starting at index 3 of the device identifier; if the result is
		// empty or shorter than four characters, the fixed fallback below is used.
		cryptKey = SystemInfo.deviceUniqueIdentifier.Substring(3, 4);
		if (cryptKey == string.Empty || cryptKey.Length < 4)
		{
			cryptKey = "1100";
		}
		LoadAllAtlas();
		nowDate = System.DateTime.Now.ToString("yyyyMMdd");
		nowTime = System.DateTime.Now;
		// The three AudioSources are taken by component order: audioSource2 carries looping music,
		// audioSource3 one-shot sequence sounds and audioSource1 short effects such as the error
		// sound.
		audioListener = (AudioListener)gameObject.GetComponent(typeof(AudioListener));
		Component[] audioSources = gameObject.GetComponents(typeof(AudioSource));
		audioSource1 = (AudioSource)audioSources[0];
		audioSource2 = (AudioSource)audioSources[1];
		audioSource3 = (AudioSource)audioSources[2];
		((UISprite)GameObject.Find("Help").GetComponent(typeof(UISprite))).alpha= 1;
		((UISprite)GameObject.Find("MessageBox").GetComponent(typeof(UISprite))).alpha= 0;
		CMessage = (UISprite)GameObject.Find("CMessage").GetComponent(typeof(UISprite));
		InitData();
		Application.targetFrameRate = 60;
		// Culling mask with every bit set except the "Adventure" layer's bit, so the camera draws
		// all layers but that one; for layer 8 the mask is -1-256. The &31 keeps the shift in
		// range, so if NameToLayer returns -1 the bit for layer 31 is cleared instead.
		camera.cullingMask = -1-(1<<(LayerMask.NameToLayer("Adventure")&31));
		camera.depthTextureMode = DepthTextureMode.None;
		Shader.globalMaximumLOD = 100;
		blur = (Blur)gameObject.GetComponent(typeof(Blur));
		moveClip = (AudioClip)Resources.Load("Sound/itemMove");
		clickClip = (AudioClip)Resources.Load("Sound/itemClick");
		windowCloseClip = (AudioClip)Resources.Load("Sound/windowClose");
		windowOpenClip = (AudioClip)Resources.Load("Sound/windowOpen");
		rewardClip = (AudioClip)Resources.Load("Sound/reward");
		buyClip = (AudioClip)Resources.Load("Sound/buySuccess");
		getScoreLabel = GameObject.Find("GetScoreLabel");
		getGoldLabel = GameObject.Find("GetGoldLabel");

		amazingSprite01 = GameObject.Find("AmazingSprite01");
		amazingSprite02 = GameObject.Find("AmazingSprite02");
		amazingSprite03 = GameObject.Find("AmazingSprite03");
		amazingSprite04 = GameObject.Find("AmazingSprite04");
		amazingSprite05 = GameObject.Find("AmazingSprite05");
		previousTimeHeight = GameObject.Find("PreviousTimeHeight");
		historyTimeHeight = GameObject.Find("HistoryTimeHeight");

		((UISprite)amazingSprite01.GetComponent(typeof(UISprite))).alpha = 0;
		((UISprite)amazingSprite02.GetComponent(typeof(UISprite))).alpha = 0;
		((UISprite)amazingSprite03.GetComponent(typeof(UISprite))).alpha = 0;
		((UISprite)amazingSprite04.GetComponent(typeof(UISprite))).alpha = 0;
		((UISprite)amazingSprite05.GetComponent(typeof(UISprite))).alpha = 0;
		((UISprite)previousTimeHeight.GetComponent(typeof(UISprite))).alpha = 0;
		((UISprite)historyTimeHeight.GetComponent(typeof(UISprite))).alpha = 0;

		
		mTLeft = GameObject.Find("MTLeft");
		// The starting local positions read here and below are stored in fields so they are
		// available to other members after objects have been moved.
		mTLeftPosY = mTLeft.transform.localPosition.y;
		
		
		topHelp = GameObject.Find("TopHelp");
		topExit = GameObject.Find("TopExit");
		topRestart = GameObject.Find("TopRestart");
		topSetting = GameObject.Find("TopSetting");
		topShop = GameObject.Find("TopShop");
		topJob = GameObject.Find("TopJob");
		topUserInfo = GameObject.Find("TopUserInfo");
		
		// All seven top buttons are placed at local y 150 and their BG sprites are made fully
		// transparent below.
		int topTargetY = 150;
		topHelp.transform.localPosition = new Vector3(topHelp.transform.localPosition.x, topTargetY, topHelp.transform.localPosition.z);
		
		topExit.transform.localPosition = new Vector3(topExit.transform.localPosition.x, topTargetY, topExit.transform.localPosition.z);
		
		topRestart.transform.localPosition = new Vector3(topRestart.transform.localPosition.x, topTargetY, topRestart.transform.localPosition.z);
		
		topSetting.transform.localPosition = new Vector3(topSetting.transform.localPosition.x, topTargetY, topSetting.transform.localPosition.z);
		
		topShop.transform.localPosition = new Vector3(topShop.transform.localPosition.x, topTargetY, topShop.transform.localPosition.z);
		
		topJob.transform.localPosition = new Vector3(topJob.transform.localPosition.x, topTargetY, topJob.transform.localPosition.z);
		
		topUserInfo.transform.localPosition = new Vector3(topUserInfo.transform.localPosition.x, topTargetY, topUserInfo.transform.localPosition.z);

		
		UISprite topHelpSprite = (UISprite)topHelp.transform.Find("BG").gameObject.GetComponent(typeof(UISprite));
		topHelpSprite.alpha = 0;
		
		UISprite topExitSprite = (UISprite)topExit.transform.Find("BG").gameObject.GetComponent(typeof(UISprite));
		topExitSprite.alpha = 0;
		
		UISprite topRestartSprite = (UISprite)topRestart.transform.Find("BG").gameObject.GetComponent(typeof(UISprite));
		topRestartSprite.alpha = 0;
		
		UISprite topSettingSprite = (UISprite)topSetting.transform.Find("BG").gameObject.GetComponent(typeof(UISprite));
		topSettingSprite.alpha = 0;
		
		UISprite topShopSprite = (UISprite)topShop.transform.Find("BG").gameObject.GetComponent(typeof(UISprite));
		topShopSprite.alpha = 0;
		
		UISprite topJobSprite = (UISprite)topJob.transform.Find("BG").gameObject.GetComponent(typeof(UISprite));
		topJobSprite.alpha = 0;
		
		UISprite topUserInfoSprite = (UISprite)topUserInfo.transform.Find("BG").gameObject.GetComponent(typeof(UISprite));
		topUserInfoSprite.alpha = 0;
		
		
		shopContainer =  GameObject.Find("ShopContainer");
		settingContainer =  GameObject.Find("SettingContainer");
		userInfoContainer =  GameObject.Find("UserInfoContainer");
		rewardContainer =  GameObject.Find("RewardContainer");
		manContainer =  GameObject.Find("ManContainer");
		gameOverContainer =  GameObject.Find("GameOverContainer");
		
		AudioClip UIMusicClip = (AudioClip)Resources.Load("Sound/UIMusic");
		audioSource2.clip = UIMusicClip;
		audioSource2.loop = true;
		audioSource2.Play();

		userInfoGroup = GameObject.Find("UserInfoGroup");
		userScore = GameObject.Find("UserScore");
		// Avatar and sex choices come from plain text files; an empty or unmatched value leaves
		// the sprite name as set in the scene.
		string path = Application.persistentDataPath+ "/avatar.txt";
		string avatar = ReadTXTFile(path);
		string dataPath2 = Application.persistentDataPath+ "/sex.txt";
		string sex = ReadTXTFile(dataPath2);
		
		UISprite leftAvatar = (UISprite)userInfoGroup.transform.Find("UserInfo/LeftAvatarImage").gameObject.GetComponent(typeof(UISprite));
		UISprite leftSex = (UISprite)userInfoGroup.transform.Find("UserInfo/LeftSexIcon").gameObject.GetComponent(typeof(UISprite));
		
		// Avatar values map as 1–4 to avatarSex1_1..4, 5–8 to avatarSex2_1..4, 9–10 to
		// avatarSex1_5..6 and 11–12 to avatarSex2_5..6.
		if (avatar.Trim() == "1")
			leftAvatar.spriteName = "avatarSex1_1";
		if (avatar.Trim() == "2")
			leftAvatar.spriteName = "avatarSex1_2";
		if (avatar.Trim() == "3")
			leftAvatar.spriteName = "avatarSex1_3";
		if (avatar.Trim() == "4")
			leftAvatar.spriteName = "avatarSex1_4";
		if (avatar.Trim() == "5")
			leftAvatar.spriteName = "avatarSex2_1";
		if (avatar.Trim() == "6")
			leftAvatar.spriteName = "avatarSex2_2";
		if (avatar.Trim() == "7")
			leftAvatar.spriteName = "avatarSex2_3";
		if (avatar.Trim() == "8")
			leftAvatar.spriteName = "avatarSex2_4";
		
		if (avatar.Trim() == "9")
			leftAvatar.spriteName = "avatarSex1_5";
		if (avatar.Trim() == "10")
			leftAvatar.spriteName = "avatarSex1_6";
		
		if (avatar.Trim() == "11")
			leftAvatar.spriteName = "avatarSex2_5";
		if (avatar.Trim() == "12")
			leftAvatar.spriteName = "avatarSex2_6";
		
		if (sex.Trim() == "1")
			leftSex.spriteName = "iconSex1";
		if (sex.Trim() == "2")
			leftSex.spriteName = "iconSex2";

		rightContainer = GameObject.Find("RightContainer");
		boomSmoke = GameObject.Find("BoomSmoke");
		UISprite boomSmokeSprite = (UISprite)boomSmoke.GetComponent(typeof(UISprite));
		boomSmokeSprite.alpha = 0;
		
		coordinator = GameObject.Find("Coordinator");
		coordinator2 = GameObject.Find("Coordinator2");
		UISprite coordinatorSprite = (UISprite)coordinator.GetComponent(typeof(UISprite));
		coordinatorSprite.alpha = 0;
		
		UISprite coordinator2Sprite = (UISprite)coordinator2.GetComponent(typeof(UISprite));
		coordinator2Sprite.alpha = 0;
		
		
		armASC = GameObject.Find("ArmASC");
		armASCPosX = armASC.transform.localPosition.x;
		armASCPosY = armASC.transform.localPosition.y;
		boatFram = GameObject.Find("BoatFram");
		boatFramPosX = boatFram.transform.localPosition.x;
		boatFramPosY = boatFram.transform.localPosition.y;
		waterAndSky = GameObject.Find("WaterAndSky");
		waterAndSkyPosX = waterAndSky.transform.localPosition.x;
		waterAndSkyPosY = waterAndSky.transform.localPosition.y;
		
		cameraPosX = gameObject.transform.localPosition.x;
		cameraPosY = gameObject.transform.localPosition.y;
		
		mask = GameObject.Find("Mask");
		
		
		logoContainer = GameObject.Find("LogoContainer");
		logoContainerSprite = (UIWidget)logoContainer.GetComponent(typeof(UIWidget));
		logoSprite = (UISprite)logoContainer.transform.Find("Logo").gameObject.GetComponent(typeof(UISprite));
		logoSuccessSprite = (UISprite)logoContainer.transform.Find("LogoSuccessSprite").gameObject.GetComponent(typeof(UISprite));
		logoFailSprite = (UISprite)logoContainer.transform.Find("LogoFailSprite").gameObject.GetComponent(typeof(UISprite));
		
		startButton = GameObject.Find("StartButton");
		
		car2 = GameObject.Find("Car2");
		
		handASC = GameObject.Find("HandASC");
		handASCSprite = (UISprite)handASC.GetComponent(typeof(UISprite));
		
		root = GameObject.Find("UIRoot");
		
		// ShowLogo disables control until its tween finishes, and CarStart begins an endless
		// bounce loop with CarDownEnd.
		ShowLogo();
		
		UnMask();
		
		
		CarStart();
		
		UpdateGoldLabel();
		UpdatePBLabel();
		
		UpdateSkillAnybox();
		UpdateSkillCoordinator();
		UpdateSkillDellast();
		UpdateSkillHeart();
		
		UpdateNicknameLabel();
		

		((UISprite)GameObject.Find("init02").GetComponent(typeof(UISprite))).alpha= 1;
		((UISprite)GameObject.Find("init03").GetComponent(typeof(UISprite))).alpha= 1;
		// Timed sequence: init02 fades at 3 s, init03 at 5 s, and Start2 runs at 5.5 s, after both
		// overlays have started fading.
		Invoke("HideInit2",3);
		Invoke("HideInit3",5);
		Invoke("Start2",5.5f);
		
		

		// The current Android activity is kept in a field so DoReferRecharge can call into Java
		// later.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	/// <summary>
	/// Fades init02 to transparent over 0.5 s; setting from = 1 forces the tween to start at full
	/// opacity whatever the current alpha is.
	/// </summary>
	public virtual void HideInit2()
	{
		GameObject sprite = GameObject.Find("init02");
		TweenAlpha alpha = TweenAlpha.Begin(sprite, 0.5f, 0);
		alpha.from = 1;
	}
	public virtual void HideInit3()
	{
		GameObject sprite = GameObject.Find("init03");
		TweenAlpha alpha = TweenAlpha.Begin(sprite, 0.5f, 0);
		alpha.from = 1;
	}
	
	/// <summary>
	/// Fades the full-screen mask from opaque to transparent over 2 seconds.
	/// </summary>
	public virtual void UnMask()
	{
		float duration = 2;
		TweenAlpha alpha = TweenAlpha.Begin(mask, duration, 0);
		alpha.from = 1;
	}
	
	/// <summary>
	/// Places the logo container just above a 720-unit-high view, at 360 + height/2, for example
	/// 460 when the height is 200. After 0.7 s it springs down to y 145 and calls ShowLogoEnd,
	/// while the start button springs to scale 1 after 1 s.
	/// </summary>
	public virtual void ShowLogo()
	{
		canControl = false;
		int screenH = 720;
		int targetPosY = screenH / 2 + logoContainerSprite.height / 2;
		logoContainer.transform.localPosition = new Vector3(logoContainer.transform.localPosition.x, targetPosY, logoContainer.transform.localPosition.z);
		
		iTween.MoveTo(logoContainer, iTween.Hash("time", 0.5f, 
												  "x", logoContainer.transform.localPosition.x, 
												  "z", logoContainer.transform.localPosition.z, 
												  "y",  145, 
												  "islocal", true,  
												  "easeType", "spring",
												  "oncomplete", "ShowLogoEnd",
												  "oncompletetarget", gameObject,
												  "delay",  0.7f));
		
		iTween.ScaleTo(startButton, iTween.Hash(  "time", 0.5f, 
												  "x", 1,
												  "y", 1, 
												  "islocal", true, 
												  "delay", 1.0f,
												  "easeType", "spring"));
	}
	
	/// <summary>
	/// Enters the "MainScene" step and gives back control. If the success or fail logo sprite is
	/// fully visible, the menu music stops and the matching clip plays once on audioSource3.
	/// </summary>
	public virtual void ShowLogoEnd()
	{
		currentStep = "MainScene";
		canControl = true;
		
		if(logoSuccessSprite.alpha == 1)
		{
			audioSource2.Stop();
			AudioClip logoSuccessClip = (AudioClip)Resources.Load("Sound/success");
			audioSource3.clip = logoSuccessClip;
			audioSource3.loop = false;
			audioSource3.Play();
		}
		
		if(logoFailSprite.alpha == 1)
		{
			audioSource2.Stop();
			AudioClip logoFailClip = (AudioClip)Resources.Load("Sound/fail");
			audioSource3.clip = logoFailClip;
			audioSource3.loop = false;
			audioSource3.Play();
		}
	}
	
	/// <summary>
	/// Entry point for removing the last dropped box. The flag makes repeat calls no-ops while the
	/// sequence runs; a stored count of 0 or less plays the error sound, otherwise one use is taken
	/// from skillDellast.txt, the label is refreshed and the arm starts moving after 1 s.
	/// </summary>
	public virtual void DeleteLastDropBox()
	{
		if(inDeleteLastDropBox)
		    return;
		
		string dataPath = Application.persistentDataPath+ "/skillDellast.txt";
		string skillDellastNumStr = ReadTXTFile(dataPath);
		skillDellastNumStr = skillDellastNumStr.Trim();
		
		int skillDellastNum = UnityBuiltins.parseInt(skillDellastNumStr);
		
		if(skillDellastNum <= 0)
		{
			AudioClip errorClip = (AudioClip)Resources.Load("Sound/error");
			audioSource1.clip = errorClip;
			audioSource1.Play();
		}else{
			skillDellastNum--;
			WriteTXTFile(dataPath, skillDellastNum+string.Empty);
			UpdateSkillDellast();
			
			inDeleteLastDropBox = true;
			
			// Stops any running arm tween so the removal moves below do not fight it.
			iTween.Stop(armASC);
			
			Invoke("DeleteLastDropBoxStartMove",1);
		}
	}
	
	public virtual void DeleteLastDropBoxStartMove()
	{
		// The target is measured from this camera's local y, so the arm rises 1200 units above the
		// camera, then DeleteLastDropBoxStepEnd1 runs.
		float targetPosY = transform.localPosition.y+1200;
		
		iTween.MoveTo(armASC, iTween.Hash("time", 0.5f, 
											 "x", armASC.transform.localPosition.x, 
											 "z", armASC.transform.localPosition.z, 
											  "y", targetPosY, 
											  "islocal", true,  
											  "easeType", "linear",
											  "oncomplete", "DeleteLastDropBoxStepEnd1",
											  "oncompletetarget", gameObject));
		
		AudioClip deleteLastClip = (AudioClip)Resources.Load("Sound/deleteLastDropBox");
		audioSource3.clip = deleteLastClip;
		audioSource3.loop = false;
		audioSource3.Play();
	}
	
	/// <summary>
	/// Second stage: moves BoomSmoke under the UI root, destroys lastBox and lines the arm up with
	/// lastDropBox on x. With no lastDropBox the sequence ends here and the guard flag is cleared
	/// so the skill can be used again.
	/// </summary>
	public virtual void DeleteLastDropBoxStepEnd1()
	{
		GameObject boomSmoke = GameObject.Find("BoomSmoke");
		boomSmoke.transform.parent = root.transform;
		
		if(lastBox != null)
		{
			lastBox.active = false;
			Destroy(lastBox);
		}
		
		if(lastDropBox != null)
		{
			float lastDropBoxPosX = lastDropBox.transform.localPosition.x;
			armASC.transform.localPosition = new Vector3(lastDropBoxPosX, armASC.transform.localPosition.y, armASC.transform.localPosition.z);
		}else{
			inDeleteLastDropBox = false;
			return;
		}
		
		handASCSprite.spriteName = "ArmHand2";
		
		// The arm, with the open-hand sprite, lowers to 400 above the box over 0.8 s, then
		// StepEnd2 grabs it.
		float targetPosY = lastDropBox.transform.localPosition.y+400;
		
		iTween.MoveTo(armASC, iTween.Hash("time", 0.8f, 
											  "x", armASC.transform.localPosition.x, 
											  "z", armASC.transform.localPosition.z, 
											  "y",  targetPosY, 
											  "islocal", true,  
											  "easeType", "linear",
											  "oncomplete", "DeleteLastDropBoxStepEnd2",
											  "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Grabs the box: its ConfigurableJoint is destroyed, its rigidbody made kinematic and it is
	/// parented to the arm, so it travels with the arm as it rises to box y + 1300 after a 0.5 s
	/// pause; StepEnd3 then destroys it.
	/// </summary>
	public virtual void DeleteLastDropBoxStepEnd2()
	{
		handASCSprite.spriteName = "ArmHand1";
		
		float targetPosY = lastDropBox.transform.localPosition.y+1300;
		
		ConfigurableJoint joint = (ConfigurableJoint)lastDropBox.GetComponent(typeof(ConfigurableJoint));
		Destroy(joint);
		
		lastDropBox.rigidbody.isKinematic = true;
		lastDropBox.transform.parent = armASC.transform;
		
		iTween.MoveTo(armASC, iTween.Hash("delay", 0.5f, 
											  "time", 0.8f, 
											  "x", armASC.transform.localPosition.x, 
											  "z", armASC.transform.localPosition.z, 
											  "y",  targetPosY, 
											  "islocal", true,  
											  "easeType", "linear",
											  "oncomplete", "DeleteLastDropBoxStepEnd3",
											  "oncompletetarget", gameObject));
		
		if(previousDropBox != null)
		{
			float waterAndSkyPosY = 0;
			float boatFramPosY = 0;
			float mtLeftPosY = 0;
			
			// Distance the camera will travel to reach 550 above the previous box; the background
			// layers below move by fractions of it.
			float targetPosY2 = previousDropBox.transform.localPosition.y+550 - transform.camera.transform.localPosition.y;
			
			iTween.MoveTo(gameObject, iTween.Hash(  "delay", 0.1f,
											  "time", 0.5f, 
											  "y",  previousDropBox.transform.localPosition.y+550, 
											  "islocal", true,  
											  "easeType", "linear"));
			
			// Background layers move by different shares of the camera shift. With a shift of 130,
			// water and sky move 100 (130/1.3), the boat frame about 43.3 (130/3) and MTLeft about
			// 72.2 (130/1.8). From lastBoxIndex 261 on, water and sky move the full shift.
			waterAndSkyPosY = targetPosY2/1.3f;
			if(lastBoxIndex-1 >= 260)
				waterAndSkyPosY = targetPosY2;
			
			iTween.MoveTo(waterAndSky, iTween.Hash(  "delay", 0.1f,
											  "time", 0.5f, 
											  "y",  waterAndSky.transform.localPosition.y + waterAndSkyPosY, 
											  "islocal", true,  
											  "easeType", "linear"));
			
			boatFramPosY = targetPosY2/3;
			
			iTween.MoveTo(boatFram, iTween.Hash(  "delay", 0.1f,
											  "time", 0.5f, 
											  "y",  boatFram.transform.localPosition.y + boatFramPosY, 
											  "islocal", true,  
											  "easeType", "linear"));
			
			mtLeftPosY = targetPosY2/1.8f;
			
			iTween.MoveTo(mTLeft, iTween.Hash(  "delay", 0.1f,
											  "time", 0.5f, 
											  "y",  mTLeft.transform.localPosition.y + mtLeftPosY, 
											  "islocal", true,  
											  "easeType", "linear"));
		}
	}
	
	/// <summary>
	/// Hashes the ASCII bytes of the input with MD5 and appends each of the 16 bytes as two
	/// uppercase hex digits, giving a 32-character string. Characters outside ASCII are encoded as
	/// '?' before hashing.
	/// </summary>
	public virtual string Md5String(string sourceString)
    {
        MD5 md5 = MD5.Create();
        byte[] sourceBytes    = Encoding.ASCII.GetBytes(sourceString);
        byte[] hash = md5.ComputeHash(sourceBytes);
        
        string md5Str = string.Empty;
        for (int i = 0;i<hash.Length;i++)
            md5Str += hash[i].ToString("X2");
		
        return md5Str;
    }
	
	/// <summary>
	/// Runs on pause and resume: refreshes the cached date and time, schedules DoReferRecharge in 1
	/// s, and passes the state to DCAgent.
	/// </summary>
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		nowDate = System.DateTime.Now.ToString("yyyyMMdd");
		nowTime = System.DateTime.Now;
		
		Invoke("DoReferRecharge",1);
		
		if(pauseStatus)
			DCAgent.onPause();
		else
			DCAgent.onResume();
	}
	
	/// <summary>
	/// Calls the Java method ReferRecharge on the activity. The string array is wrapped in an
	/// object array, so Java gets it as a single argument rather than as separate parameters.
	/// </summary>
	public virtual void DoReferRecharge()
	{
		string uuid = SystemInfo.deviceUniqueIdentifier;
		
		string[] data = 
		{
			uuid
		};
		
		activity.Call("ReferRecharge", new object[] { data });
	}
	
	
	public virtual void debugInfo(System.Object  str)
	{
	}
	
	/// <summary>
	/// Adds str divided by 100, in integer division, to the balance in pandoeb.txt, so "250" adds 2
	/// and "99" adds 0, then refreshes the label.
	/// </summary>
	public virtual void AddPB(string str)
	{
		int num = UnityBuiltins.parseInt(str)/100;
		
		string dataPath = Application.persistentDataPath+ "/pandoeb.txt";
		string userPBStr = ReadTXTFile(dataPath);
		userPBStr = userPBStr.Trim();
		
		int newPBNum = num + UnityBuiltins.parseInt(userPBStr);
		WriteTXTFile(dataPath,string.Empty+newPBNum);
			
		UpdatePBLabel();
	}
	
	/// <summary>
	/// Clears inReferRecharge, sums the "amount" field of each JSON element and adds the total to
	/// the stored balance. The running sum is raised to 1 whenever it falls below 1, so amounts of
	/// 0 and 0 give 1, and 5 then -10 gives 1. With no elements nothing is added to the balance.
	/// </summary>
	public virtual void DecodeRechargeJson(System.Object  str)
	{
		inReferRecharge = false;
		
		int amount = 0;
		
		SimpleJSON.JSONNode jsonObj = SimpleJSON.JSON.Parse((string)str);
		
		for(int i=0;i<jsonObj.Count;i++)
		{
			amount += UnityBuiltins.parseInt(jsonObj[i]["amount"].Value);
			
			if(amount < 1)
				amount = 1;
		}

		string dataPath = Application.persistentDataPath+ "/pandoeb.txt";
		string userPBStr = ReadTXTFile(dataPath);
		userPBStr = userPBStr.Trim();
		
		amount += UnityBuiltins.parseInt(userPBStr);
		WriteTXTFile(dataPath,string.Empty+amount);
		
		// The label is set directly from the new total rather than through UpdatePBLabel.
		UILabel userPB = (UILabel)userInfoGroup.transform.Find("UserInfo/PBLabel").gameObject.GetComponent(typeof(UILabel));
		userPB.text = string.Empty+amount;
		
		
		// Any elements at all set today's recharge reward marker file to "1".
		if(jsonObj.Count > 0)
		{
			string showRechargeRewardPath = Application.persistentDataPath+ "/reward/recharge_" + nowDate + ".txt";
			WriteTXTFile(showRechargeRewardPath, "1");
		}
	}

	
	/// <summary>
	/// Writes the same nickname into both the user-info panel label and the header label.
	/// </summary>
	public virtual void message(System.Object  str)
	{
		UILabel userNickName = (UILabel)userInfoContainer.transform.Find("BG/NicknameLabel").gameObject.GetComponent(typeof(UILabel));
		UILabel userNickName2 = (UILabel)userInfoGroup.transform.Find("UserInfo/UserNameLabel").gameObject.GetComponent(typeof(UILabel));
		userNickName.text = (string)str;
		userNickName2.text = (string)str;
	}
	
	/// <summary>
	/// Final stage: destroys the carried box and lowers lastBoxIndex, never below 0. The previous
	/// box becomes the last one, and the one before it is looked up by the name "box__" + (boxIndex
	/// - 1), becoming null if no such object exists. CreateFirstBox runs before the guard flag is
	/// cleared.
	/// </summary>
	public virtual void DeleteLastDropBoxStepEnd3()
	{
		lastDropBox.active = false;
		Destroy(lastDropBox);
		
		lastBoxIndex--;
		if(lastBoxIndex < 0)
			lastBoxIndex = 0;
		lastBox = null;
		lastDropBox = previousDropBox;
		
		if(previousDropBox != null)
		{
			BoxController box = (BoxController)previousDropBox.GetComponent(typeof(BoxController));
			int beforeBoxIndex = box.boxIndex-1;
			string beforeBoxName = "box__"+ beforeBoxIndex;
			GameObject beforeBox = GameObject.Find(beforeBoxName);
			if(beforeBox != null)
				previousDropBox = beforeBox;
			else
				previousDropBox = null;
		}else{
			// Without a previous box the stack is empty, so firstBox is cleared as well.
			firstBox = null;
		}
		
		CreateFirstBox();
		
		inDeleteLastDropBox = false;
	}
	
	/// <summary>
	/// Picks 0–9; values 6–9 give a 0.09 s drop and 0–5 a 0.07 s drop. The car drops 2 units with a
	/// bounce, and CarDownEnd springs it back to y -417 and calls CarStart again, so the loop never
	/// ends.
	/// </summary>
	public virtual void CarStart()
	{
		int ranInt = (int)(UnityEngine.Random.value*10);
		float t = 0.3f;
		
		if(ranInt > 5)
			t = 0.09f;
		else
			t = 0.07f;
		
		iTween.MoveTo(car2, iTween.Hash("time", t, 
											  "x", car2.transform.localPosition.x, 
											  "z", car2.transform.localPosition.z, 
											  "y", car2.transform.localPosition.y- 2, 
											  "islocal", true,  
											  "easeType", "easeOutBounce",
											  "oncomplete", "CarDownEnd",
											  "oncompletetarget", gameObject));
	}
	
	public virtual void CarDownEnd()
	{
		float t = 0.07f;
		
		iTween.MoveTo(car2, iTween.Hash("time", t, 
											  "x", car2.transform.localPosition.x, 
											  "z", car2.transform.localPosition.z, 
											  "y", -417, 
											  "islocal", true,  
											  "easeType", "spring",
											  "oncomplete", "CarStart",
											  "oncompletetarget", gameObject));
		
	}
	
	/// <summary>
	/// Adds one to the round count in round.txt, locks control, moves the logo back above the view
	/// and shrinks the start button. The logo's tween completion calls HideLogoEndAndGameStart. The
	/// score then fades in and the right container slides to x 480.
	/// </summary>
	public virtual void GameStart()
	{
		string roundPath = Application.persistentDataPath + "/round.txt";
		string roundStr = ReadTXTFile(roundPath).Trim();
		int round = UnityBuiltins.parseInt(roundStr);
		WriteTXTFile(roundPath, round + 1 +string.Empty);
		
		canControl = false;
		this.balanceResult = 0;
		
		int screenH = 720;
		int targetPosY = screenH / 2 + logoContainerSprite.height / 2;
		iTween.MoveTo(logoContainer, iTween.Hash("time", 0.2f, 
												  "x", logoContainer.transform.localPosition.x, 
												  "z", logoContainer.transform.localPosition.z, 
												  "y",  targetPosY, 
												  "islocal", true,  
												  "easeType", "linear",
												  "oncomplete", "HideLogoEndAndGameStart",
												  "oncompletetarget", gameObject));
		
		iTween.ScaleTo(startButton, iTween.Hash(  "time", 0.2f, 
												  "x", 0,
												  "y", 0, 
												  "islocal", true, 
												  "delay", 0.1f,
												  "easeType", "linear"));
		
		float uiTime = 0.2f;
		TweenAlpha alpha = TweenAlpha.Begin(userScore, uiTime, 1);
		alpha.from = 0;
		
		
		iTween.MoveTo(rightContainer, iTween.Hash("time", 0.5f, 
												  "x", 480, 
												  "islocal", true,  
												  "easeType", "linear"));
		
		// The previous-height marker is shown 100 above previousHeight only when that height is
		// nonzero and previousFlow is at least 1.
		if(previousHeight != 0 && previousFlow >= 1)
		{
			((UISprite)previousTimeHeight.GetComponent(typeof(UISprite))).alpha = 1;
			float py = previousHeight + 100;
			previousTimeHeight.transform.localPosition = new Vector3(previousTimeHeight.transform.localPosition.x, py, previousTimeHeight.transform.localPosition.z);
		}
		
		string dataPath = Application.persistentDataPath + "/height.txt";
		string curPlayerHeight = ReadTXTFile(dataPath);
		// An empty height file is set to -381; the history marker then shows only for a stored
		// height above -381 that differs from previousHeight by anything other than exactly 10.
		if(curPlayerHeight.Trim() == string.Empty)
		{
			WriteTXTFile(dataPath, "-381");
			curPlayerHeight = "-381";
		}
		
		if(!(UnityBuiltins.parseFloat(curPlayerHeight) <= -381) && Mathf.Abs(UnityBuiltins.parseFloat(curPlayerHeight) - previousHeight) != 10)
		{
			((UISprite)historyTimeHeight.GetComponent(typeof(UISprite))).alpha = 1;
			float py2 = UnityBuiltins.parseFloat(curPlayerHeight) + 100;
			historyTimeHeight.transform.localPosition = new Vector3(historyTimeHeight.transform.localPosition.x, py2, historyTimeHeight.transform.localPosition.z);
		}
		
		AudioClip mainMusic = (AudioClip)Resources.Load("Sound/MainMusic");
		audioSource2.clip = mainMusic;
		// Play is only started when nothing is playing, which keeps an already running track from
		// restarting here.
		if(!audioSource2.isPlaying)
		{
			audioSource2.loop = true;
			audioSource2.Play();
		}
		
		// The counter is only compared with 3, so today's playThree marker file is written once
		// per session, on the third game started.
		gameRoundNum++;
		if(gameRoundNum == 3)
		{
			string playThreeRewardPath = Application.persistentDataPath + "/reward/playThree_" + nowDate+ ".txt";
			WriteTXTFile(playThreeRewardPath, "3");
		}
	}
}
