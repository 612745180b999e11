/*
 * Holds the camera controller's shared game state: the current step, the boxes, the UI containers,
 * menu and shop navigation flags and indices, and the audio sources and clips. It also records box
 * history and keeps settings in encoded text files. InitData makes sure every save file under
 * Application.persistentDataPath exists: CreateNewFile seeds a missing file, ReadTXTFile reads it
 * back, and WriteTXTFile rewrites the default when the read comes back empty. Per-day reward files
 * are named with nowDate, so nowDate must be set before InitData runs. StartRecord captures the
 * newest boxes and resets the point arrays, and PlayRecord ends recording and starts looping
 * audio.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public partial class CameraController : MonoBehaviour
{
    /// <summary>
    /// InitData concatenates this into every per-day reward file name, so a new value produces a
    /// new set of reward files and earlier days' files stay on disk.
    /// </summary>
    public string nowDate; // 当前时间
    public System.DateTime nowTime;
	public string currentStep = "None"; // 当前游戏状态
	public bool canControl = false; // 是否可以控制下落的箱子
	/// <summary>
	/// Start2 calls a Java method through this, so it must already hold an object before Start2
	/// runs.
	/// </summary>
	public AndroidJavaObject activity;
	
	/// <summary>
	/// Every read, write and create helper passes this to Common.Encode or Common.Decode, so files
	/// are read back with whatever value is set at the time of the read.
	/// </summary>
	public string cryptKey = "1100"; // 加密KEY值
	
	/// <summary>
	/// StartRecord counts down from this value to look up boxes named by index, and stops once the
	/// index reaches 0 or below.
	/// </summary>
	public int lastBoxIndex; // 最后一个箱子
	public GameObject lastBox; // 最后一个箱子对象 
	public GameObject lastDropBox; // 当前下落的箱子
	public GameObject previousDropBox; // 最后一个降落的箱子
	public GameObject firstBox; // 第一个箱子
	
	public GameObject logoContainer; // logo容器
	public UIWidget logoContainerSprite; // logo容器精灵
	public UISprite logoSprite; // logo精灵
	public UISprite logoSuccessSprite; // logo成功精灵
	public UISprite logoFailSprite; // logo失败精灵
	
	// start界面
	public GameObject startButton; // 开始按钮
	public GameObject boatFram; // start界面时的背景
	public float boatFramPosX; // boatFram X坐标
	public float boatFramPosY; // boatFram Y坐标
	public GameObject waterAndSky; // 背景级水面
	public float waterAndSkyPosX; // 背景及水面X坐标
	public float waterAndSkyPosY; // 背景及水面Y坐标
	public float cameraPosX; // 摄像机X坐标
	public float cameraPosY; // 摄像机Y坐标
	public GameObject mask; // 遮罩,防止误触
	public GameObject car2; // 车前后抖动
	
	// 机械手
	public GameObject handASC; // 机械手
	public UISprite handASCSprite;
	public GameObject root; // 机械手根
	public bool firstPosError = true;
	
	public float currentMinX = -9999;
	public float currentMaxX = 9999;
	
	public float leftG; // 机械手左距
	public float rightG; // 机械手右距
	public float allLeftG; // 机械手左距
	public float allRightG; // 机械手右距
	public GameObject armASC; // 机械手上的臂，伸出去的部分
	public float armASCPosX; // 伸出去的部分的X坐标
	public float armASCPosY; // 伸出去的部分的Y坐标
	
	public GameObject mTLeft;
	public float mTLeftPosY;
	
	// 记录点
	public Array pArm;
	public Array pHand;
	public Array p01;
	public Array p02;
	public Array p03;
	public Array p04;
	public Array p05;
	public Array p06;
	public Array p07;
	
	/// <summary>
	/// StartRecord sets this true and EndRecord sets it false. PlayRecord clears it before it sets
	/// isPlayRecord.
	/// </summary>
	public bool isRecord; // 是否记录中
	public bool isPlayRecord; // 是否正在播放记录
	public int recordFrame; // 记录帧数
	
	/// <summary>
	/// Starts true and Start2 sets it false.
	/// </summary>
	public bool inInit = true;
	public bool showCoordinator = false; // 是否显示目标
	public bool alreadyShowCoordinator = false; // 显示过目标
	public int lastShowCoordinatorIndex; // 上一次显示目标箱子的序数
	public bool isFirstCoordinator = false; // 是否第一个目标
	public GameObject boomSmoke; // 爆炸烟雾
	
	public GameObject coordinator; // 目标
	public GameObject coordinator2;
	public AudioSource audioSource1; // 音乐播放器
	public AudioSource audioSource2; // 音乐播放器
	public AudioSource audioSource3; // 音乐播放器
	
	// 用户信息相关
	public GameObject userInfoGroup;
	public GameObject userScore;
	public GameObject rightContainer;
	public Blur blur;
	
	// 主菜单
	public bool inMainMenu; // 是否在MainMenu
	public int inMainMenuIndex = 0;
	public GameObject topHelp;
	public GameObject topExit;
	
	public GameObject topRestart;
	public GameObject topSetting;
	public GameObject topShop;
	public GameObject topJob;
	public GameObject topUserInfo;
	
	public GameObject shopContainer;
	/// <summary>
	/// Starts at -1, unlike the other menu indices, which start at 1.
	/// </summary>
	public int shopContainerIndex = -1;
	
	// Shop
	public bool inShop; // 是否在Shop
	
	/// <summary>
	/// Each shop sub-screen pairs an in-flag with a selection index that starts at 1.
	/// </summary>
	public int shopStep0Index = 1;
	public bool inShopStep0;
	
	public int shopStepRechargeIndex = 1;
	public bool inShopStepRecharge;
	
	public int shopStepRechargeSubIndex = 1;
	public bool inShopStepRechargeSub;
	
	public int shopStepExchangeIndex = 1;
	public bool inShopStepExchange;
	
	public int shopStepSkillIndex = 1;
	public bool inShopStepSkill;
	
	public int shopStepPackIndex = 1;
	public bool inShopStepPack;
	
	public GameObject settingContainer; // 设置容器
	public int settingContainerIndex = 1;
	public bool inSetting;
	
	public GameObject userInfoContainer; // 个人信息容器
	public int userInfoContainerIndex = 1;
	public bool inUserInfo;
	
	public int selecteAvatarIndex = 1;
	public bool inSelectAvatar;
	
	public GameObject rewardContainer; // 奖励容器
	public int rewardIndex = 1;
	public bool inReward;
	
	public GameObject gameOverContainer; // 游戏结束的界面
	public bool inGameOver;
	
	// 充值回馈
	public bool inReferRecharge;
	
	public GameObject getScoreLabel;
	public GameObject getGoldLabel;
	public int getScore;
	public int getGold;
	
	// 游戏数据(当前局)
	public GameObject amazingSprite01;
	public GameObject amazingSprite02;
	public GameObject amazingSprite03; // 当前嗨了个92了，还能升级
	public GameObject amazingSprite04;
	public GameObject amazingSprite05; // 璇玑爆棚了
	public int continuation = 1; // 个数
	public int previousFlow = 0; // 上次记录的成功数
	public float previousHeight = 0; // 上次记录的积分
	public GameObject previousTimeHeight; // 上次成功叠高 积分
	public GameObject historyTimeHeight; // 历史 成功叠高 积分
	public bool showHeightFlow = false;
	// 游戏记录
	public GameObject recordObject1;
	public GameObject recordObject2;
	public GameObject recordObject3;
	public GameObject recordObject4;
	public GameObject recordObject5;
	public GameObject recordObject6;
	public GameObject recordObject7;
	
	public int balanceResult;
	public bool inBalance;
	public int balanceFrame;
	
	public bool inDeleteLastDropBox = false;
	
	// 游戏声音设置
	public AudioListener audioListener; // 音频
	public AudioClip moveClip;
	public AudioClip clickClip; 
	public AudioClip windowCloseClip;
	public AudioClip windowOpenClip;
	public AudioClip rewardClip;
	public AudioClip buyClip;
	
	// 帮助图片相关
	public int gameRoundNum; // 当前是第几次游戏
	public bool inHelp = true; // 是否正在帮助
	public bool inHelp2 = true;
	
	public bool inConfirmExit = false; // 正在确认是否退出
	public bool inMessageBox = false; // 是否正在显示消息框
	
	// 功略相关
	public GameObject manContainer;
	public bool inMan = false;
	public int inManIndex = 1;
	public UISprite CMessage;
	/// <summary>
	/// GameObject.Find returns null when no object has the name, so the cast GetComponent calls
	/// throw unless objects named MessageBox and MessageBoxLabel exist. inMessageBox is set before
	/// the lookups.
	/// </summary>
	public virtual void MessageBox(string message)
	{
		inMessageBox = true;
		((UISprite)GameObject.Find("MessageBox").GetComponent(typeof(UISprite))).alpha = 1;
		((UILabel)GameObject.Find("MessageBoxLabel").GetComponent(typeof(UILabel))).text = message;
	}
	
	// 记录游戏开始
	public virtual void StartRecord()
	{
		// All seven slots are cleared first, so any slot with no box found stays null and never
		// keeps a box from an earlier recording.
		recordObject1 = null;
		recordObject2 = null;
		recordObject3 = null;
		recordObject4 = null;
		recordObject5 = null;
		recordObject6 = null;
		recordObject7 = null;
		
		// Example: with lastBoxIndex = 3, i = 0, 1, 2 looks up indices 3, 2, 1 into recordObject1
		// to recordObject3. At i = 3 the index is 0, the loop breaks, and slots 4 to 7 stay null.
		for(int i=0;i<7;i++)
		{
			var objIndex = lastBoxIndex-i;
			if(objIndex<=0)
			{
				break;
			}
			// When no object has this name, the slot is left null and the loop goes on to the next
			// index.
			var obj = GameObject.Find("box_"+"_"+objIndex);
			if(obj!=null)
			{
				if(i==0)recordObject1=obj;
				if(i==1)recordObject2=obj;
				if(i==2)recordObject3=obj;
				if(i==3)recordObject4=obj;
				if(i==4)recordObject5=obj;
				if(i==5)recordObject6=obj;
				if(i==6)recordObject7=obj;
			}
		}
		
		// A fresh Array is built for each recording so the arm, hand and seven box point lists
		// start empty.
		pArm = null;
		pArm = new Array();
		pHand = null;
		pHand = new Array();
		
		p01 = null;
		p01 = new Array();
		p02 = null;
		p02 = new Array();
		p03 = null;
		p03 = new Array();
		p04 = null;
		p04 = new Array();
		p05 = null;
		p05 = new Array();
		p06 = null;
		p06 = new Array();
		p07 = null;
		p07 = new Array();
		
		// The frame counter is reset before isRecord is set, so recording starts counting from 0.
		recordFrame = 0;
		isRecord = true;
	}
	
	// 记录游戏结束
	public virtual void EndRecord() => isRecord=false;
	
	// 播放游戏开始
	public virtual void PlayRecord()
	{
		// Calls EndRecord before setting isPlayRecord, so this path never leaves both the
		// recording and playback flags true.
		EndRecord();
		isPlayRecord = true;
		
		// The clip is loaded from Resources on every call and set to loop, so it repeats until
		// audioSource3 is stopped or given another clip.
		AudioClip audioClip = (AudioClip)Resources.Load("Sound/playRecord");
		audioSource3.clip = audioClip;
		audioSource3.loop = true;
		audioSource3.Play();
	}
	
	// 读取文件
	public virtual string ReadTXTFile(string filename)
	{
		string text = string.Empty;
		System.IO.StreamReader streamReader = null;
		
		try
		{
			streamReader = System.IO.File.OpenText(filename);
			text = streamReader.ReadToEnd();
			text = text.Trim();
			text = Common.Decode(text, this.cryptKey);
			streamReader.Close();
			streamReader.Dispose();
		}
		catch (System.Exception ex)
		{
			if (streamReader != null) streamReader.Close();
			CreateEmptyFile(filename);
			text = string.Empty;
		}
		return text;
	}
	
	// 写文件
	public virtual void WriteTXTFile(string filename,string txt)
	{
		try
		{
			txt = Common.Encode(txt, cryptKey);
			
			System.IO.StreamWriter streamWriter = null;
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
			if (!fileInfo.Exists)
			{
				streamWriter = fileInfo.CreateText();
			}
			else
			{
				streamWriter = fileInfo.CreateText();
			}
			streamWriter.WriteLine(txt);
			streamWriter.Close();
			streamWriter.Dispose();
		}
		catch (System.Exception ex)
		{
			Debug.LogException(ex);
		}
	}
	
	/// <summary>
	/// Writes the encoded form of an empty string as one line. A new file is created with that
	/// line; an existing file gets the line appended after its current content. Exceptions are
	/// swallowed without logging.
	/// </summary>
	public virtual void CreateEmptyFile(string filename)
	{
		try
		{
			System.IO.StreamWriter streamWriter = null;
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
			if (!fileInfo.Exists)
			{
				streamWriter = fileInfo.CreateText();
			}
			else
			{
				streamWriter = fileInfo.AppendText();
			}
			streamWriter.WriteLine(Common.Encode(string.Empty, cryptKey));
			streamWriter.Close();
			streamWriter.Dispose();
		}
		catch (System.Exception ex)
		{
		}
	}
	
	/// <summary>
	/// Encodes the contents and writes them as one line. A missing file is created; an existing
	/// file gets the line appended. InitData calls this only after an Exists check returns false,
	/// so each file there is seeded once. Exceptions are swallowed without logging.
	/// </summary>
	public virtual void CreateNewFile(string filename,string contents)
	{
		try
		{
			contents = Common.Encode(contents, cryptKey);
			
			System.IO.StreamWriter streamWriter = null;
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
			if (!fileInfo.Exists)
			{
				streamWriter = fileInfo.CreateText();
			}
			else
			{
				streamWriter = fileInfo.AppendText();
			}
			streamWriter.WriteLine(contents);
			streamWriter.Close();
			streamWriter.Dispose();
		}
		catch (System.Exception ex)
		{
		}
	}
	
	/// <summary>
	/// For most settings the steps are: create the file with a default if it is missing, read it
	/// back, and write the default again if the read is empty. round.txt and flow.txt are only
	/// created here, not read.
	/// </summary>
	public virtual void InitData()
	{
		string pbName = Application.persistentDataPath + "/pandoeb.txt";
		System.IO.FileInfo fileInfo = new System.IO.FileInfo(pbName);
		if(!fileInfo.Exists)
			CreateNewFile(pbName,"0");
		
		string pb = ReadTXTFile(pbName);
		if(pb==string.Empty)
		{
			pb = "0";
			WriteTXTFile(pbName,"0");	
		}
		
		string roundName = Application.persistentDataPath + "/round.txt";
		System.IO.FileInfo fileInfo2 = new System.IO.FileInfo(roundName);
		if(!fileInfo2.Exists)
			CreateNewFile(roundName,"0");
		
		// 历史连击记录
		string flowName = Application.persistentDataPath + "/flow.txt";
		System.IO.FileInfo fileInfo3 = new System.IO.FileInfo(flowName);
		if (!fileInfo3.Exists)
			CreateNewFile(flowName,"0");
		
		string skillHeartName = Application.persistentDataPath + "/skillHeart.txt";
		System.IO.FileInfo fileInfo4 = new System.IO.FileInfo(skillHeartName);
		if(!fileInfo4.Exists)
			CreateNewFile(skillHeartName,"5");
		
		string skillHeart = ReadTXTFile(skillHeartName);
		if(skillHeart==string.Empty)
		{
			skillHeart = "0";
			WriteTXTFile(skillHeartName,"0");	
		}
		
		string skillAnyboxName = Application.persistentDataPath + "/skillAnybox.txt";
		System.IO.FileInfo fileInfo5 = new System.IO.FileInfo(skillAnyboxName);
		if(!fileInfo5.Exists)
			CreateNewFile(skillAnyboxName,"5");
		
		string skillAnybox = ReadTXTFile(skillAnyboxName);
		if(skillAnybox==string.Empty)
		{
			skillAnybox = "0";
			WriteTXTFile(skillAnyboxName,"0");	
		}
		
		string skillDellastName = Application.persistentDataPath + "/skillDellast.txt";
		System.IO.FileInfo fileInfo6 = new System.IO.FileInfo(skillDellastName);
		if(!fileInfo6.Exists)
			CreateNewFile(skillDellastName,"5");
		
		string skillDellast = ReadTXTFile(skillDellastName);
		if(skillDellast==string.Empty)
		{
			skillDellast = "0";
			WriteTXTFile(skillDellastName,"0");	
		}
		
		string skillCoordinatorName = Application.persistentDataPath + "/skillCoordinator.txt";
		System.IO.FileInfo fileInfo7 = new System.IO.FileInfo(skillCoordinatorName);
		if(!fileInfo7.Exists)
			CreateNewFile(skillCoordinatorName,"5");
		
		string skillCoordinator = ReadTXTFile(skillCoordinatorName);
		if(skillCoordinator==string.Empty)
		{
			skillCoordinator = "0";
			WriteTXTFile(skillCoordinatorName,"0");	
		}
		
		string scoreName = Application.persistentDataPath + "/score.txt";
		System.IO.FileInfo fileInfo8 = new System.IO.FileInfo(scoreName);
		if(!fileInfo8.Exists)
			CreateNewFile(scoreName,"0");
		
		string score = ReadTXTFile(scoreName);
		if(score==string.Empty)
		{
			score = "0";
			WriteTXTFile(scoreName,"0");	
		}
		
		string goldName = Application.persistentDataPath + "/gold.txt";
		System.IO.FileInfo fileInfo9 = new System.IO.FileInfo(goldName);
		if(!fileInfo9.Exists)
			CreateNewFile(goldName,"0");
		
		string gold = ReadTXTFile(goldName);
		if(gold==string.Empty)
		{
			gold = "0";
			WriteTXTFile(goldName,"0");	
		}
		
		string musicName = Application.persistentDataPath + "/music.txt";
		System.IO.FileInfo fileInfo10 = new System.IO.FileInfo(musicName);
		if(!fileInfo10.Exists)
			CreateNewFile(musicName,"on");
		
		string music = ReadTXTFile(musicName);
		if(music==string.Empty)
		{
			music = "on";
			WriteTXTFile(musicName,"on");
		}
		// Only the exact trimmed text "on" gives audioSource2 full volume. Any other value,
		// including an unreadable file that fell back to a default, is checked against this same
		// rule.
		if(music.Trim()=="on")
			audioSource2.volume = 1;
		else
			audioSource2.volume = 0;
		
		string muteName = Application.persistentDataPath + "/mute.txt";
		System.IO.FileInfo fileInfo11 = new System.IO.FileInfo(muteName);
		if(!fileInfo11.Exists)
			CreateNewFile(muteName,"on");
		
		string mute = ReadTXTFile(muteName);
		if(mute==string.Empty)
		{
			mute = "on";
			WriteTXTFile(muteName,"on");
		}
		// This sets the global AudioListener.volume, so any value other than "on" silences all
		// audio, not just audioSource2.
		if(mute.Trim()=="on")
			AudioListener.volume = 1;
		else
			AudioListener.volume = 0;
		
		string avatarName = Application.persistentDataPath + "/avatar.txt";
		System.IO.FileInfo fileInfo12 = new System.IO.FileInfo(avatarName);
		if(!fileInfo12.Exists)
			CreateNewFile(avatarName,"1");
		
		string avatar = ReadTXTFile(avatarName);
		if(avatar==string.Empty)
		{
			avatar = "1";
			WriteTXTFile(avatarName,"1");	
		}
		
		string sexName = Application.persistentDataPath + "/sex.txt";
		System.IO.FileInfo fileInfo13 = new System.IO.FileInfo(sexName);
		if(!fileInfo13.Exists)
			CreateNewFile(sexName,"1");
		
		string sex = ReadTXTFile(sexName);
		if(sex==string.Empty)
		{
			sex = "1";
			WriteTXTFile(sexName,"1");	
		}
		
		string hScoreName = Application.persistentDataPath + "/hScore.txt";
		System.IO.FileInfo fileInfo14 = new System.IO.FileInfo(hScoreName);
		if(!fileInfo14.Exists)
			CreateNewFile(hScoreName,"0");
		
		string hScore = ReadTXTFile(hScoreName);
		if(hScore==string.Empty)
		{
			hScore = "0";
			WriteTXTFile(hScoreName,"0");	
		}
		
		string hGoldName = Application.persistentDataPath + "/hGold.txt";
		System.IO.FileInfo fileInfo15 = new System.IO.FileInfo(hGoldName);
		if(!fileInfo15.Exists)
			CreateNewFile(hGoldName,"0");
		
		string hGold = ReadTXTFile(hGoldName);
		if(hGold==string.Empty)
		{
			hGold = "0";
			WriteTXTFile(hGoldName,"0");	
		}
		
		string nicknameName = Application.persistentDataPath + "/nickname.txt";
		System.IO.FileInfo fileInfo16 = new System.IO.FileInfo(nicknameName);
		if(!fileInfo16.Exists)
			CreateNewFile(nicknameName,"本杰明·龅牙");
		
		string nickname = ReadTXTFile(nicknameName);
		if(nickname==string.Empty)
		{
			nickname = "本杰明·龅牙";	
			WriteTXTFile(nicknameName,"本杰明·龅牙");	
		}
		
		// 创建登录奖励的文件
		string rewardpath = Application.persistentDataPath + "/reward";
		System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(rewardpath);
		if(!directoryInfo.Exists)
			System.IO.Directory.CreateDirectory(rewardpath);
		
		// login reward
		string lriName = Application.persistentDataPath + "/reward"+"/login_"+nowDate+".txt";
		System.IO.FileInfo fileInfoLRI = new System.IO.FileInfo(lriName);
		if(!fileInfoLRI.Exists)
			CreateNewFile(lriName,Md5String(nowDate+SystemInfo.deviceUniqueIdentifier));
		
		// Each daily task has a pair of files, one named task_date and one named task_Rec_date.
		// Both are seeded with 0 only when they are missing, so values already stored for today
		// are kept.
		string lriRecName = Application.persistentDataPath + "/reward"+"/login_Rec_"+nowDate+".txt";
		System.IO.FileInfo fileInfoLRIRec = new System.IO.FileInfo(lriRecName);
		if(!fileInfoLRIRec.Exists)
			CreateNewFile(lriRecName,"0");
		// playThree
		string ptName = Application.persistentDataPath + "/reward"+"/playThree_"+nowDate+".txt";
		System.IO.FileInfo fileInfoPT = new System.IO.FileInfo(ptName);
		if(!fileInfoPT.Exists)
			CreateNewFile(ptName,"0");
		
		string ptRecName = Application.persistentDataPath + "/reward"+"/playThree_Rec_"+nowDate+".txt";
		System.IO.FileInfo fileInfoPTRec = new System.IO.FileInfo(ptRecName);
		if(!fileInfoPTRec.Exists)
			CreateNewFile(ptRecName,"0");
				
		// oneHeart
		string ohName = Application.persistentDataPath + "/reward"+"/oneHeart_"+nowDate+".txt";
		System.IO.FileInfo fileInfoOH = new System.IO.FileInfo(ohName);
		if(!fileInfoOH.Exists)
			CreateNewFile(ohName,"0");
		
		string ohRecName = Application.persistentDataPath + "/reward"+"/oneHeart_Rec_"+nowDate+".txt";
		System.IO.FileInfo fileInfoOHRec = new System.IO.FileInfo(ohRecName);
		if(!fileInfoOHRec.Exists)
			CreateNewFile(ohRecName,"0");
		// threeBox
		string tbName = Application.persistentDataPath + "/reward"+"/threeBox_"+nowDate+".txt";
		System.IO.FileInfo fileInfoTB = new System.IO.FileInfo(tbName);
		if(!fileInfoTB.Exists)
			CreateNewFile(tbName,"0");
		
		string tbRecName = Application.persistentDataPath + "/reward"+"/threeBox_Rec_"+nowDate+".txt";
		System.IO.FileInfo fileInfoTBRec = new System.IO.FileInfo(tbRecName);
		if(!fileInfoTBRec.Exists)
			CreateNewFile(tbRecName,"0");
		
		// twentyFlow
		string twentyName = Application.persistentDataPath + "/reward"+"/twentyFlow_"+nowDate+".txt";
		System.IO.FileInfo fileInfoTF = new System.IO.FileInfo(twentyName);
		if(!fileInfoTF.Exists)
			CreateNewFile(twentyName,"0");
		
		string twentyRecName = Application.persistentDataPath + "/reward"+"/twentyFlow_Rec_"+nowDate+".txt";
		System.IO.FileInfo fileInfoTFRec = new System.IO.FileInfo(twentyRecName);
		if(!fileInfoTFRec.Exists)
			CreateNewFile(twentyRecName,"0");
		
		// fiftyFlow
		string fiftyName = Application.persistentDataPath + "/reward"+"/fiftyFlow_"+nowDate+".txt";
		System.IO.FileInfo fileInfoFF = new System.IO.FileInfo(fiftyName);
		if(!fileInfoFF.Exists)
			CreateNewFile(fiftyName,"0");
		
		string fiftyRecName = Application.persistentDataPath + "/reward"+"/fiftyFlow_Rec_"+nowDate+".txt";
		System.IO.FileInfo fileInfoFFRec = new System.IO.FileInfo(fiftyRecName);
		if(!fileInfoFFRec.Exists)
			CreateNewFile(fiftyRecName,"0");
		
		// buySkill
		string buySkillName = Application.persistentDataPath + "/reward"+"/buySkill_"+nowDate+".txt";
		System.IO.FileInfo fileInfoBSkill = new System.IO.FileInfo(buySkillName);
		if(!fileInfoBSkill.Exists)
			CreateNewFile(buySkillName,"0");
		
		string buySkillRecName = Application.persistentDataPath + "/reward"+"/buySkill_Rec_"+nowDate+".txt";
		System.IO.FileInfo fileInfoBSkillRec = new System.IO.FileInfo(buySkillRecName);
		if(!fileInfoBSkillRec.Exists)
			CreateNewFile(buySkillRecName,"0");
		
		// recharge
		string rechargeName = Application.persistentDataPath + "/reward"+"/recharge_"+nowDate+".txt";
		System.IO.FileInfo fileInfoRecharge = new System.IO.FileInfo(rechargeName);
		if(!fileInfoRecharge.Exists)
			CreateNewFile(rechargeName,"0");
		
		string rechargeRecName = Application.persistentDataPath + "/reward"+"/recharge_Rec_"+nowDate+".txt";
		System.IO.FileInfo fileInfoRechargeRec = new System.IO.FileInfo(rechargeRecName);
		if(!fileInfoRechargeRec.Exists)
			CreateNewFile(rechargeRecName,"0");
	}
	
	/// <summary>
	/// Reads nickname.txt fresh on each call and puts the trimmed text on the main-menu label and
	/// the edit-page label. If the read fails, ReadTXTFile recreates the file and returns empty, so
	/// both labels are cleared. Transform.Find returns null when a child path is missing, which
	/// makes the following GetComponent call throw.
	/// </summary>
	public virtual void UpdateNicknameLabel()
	{
		// 主菜单页面
		UILabel userNameLabel = (UILabel)userInfoGroup.transform.Find("UserInfo/UserNameLabel").gameObject.GetComponent(typeof(UILabel));
		string nicknameName = Application.persistentDataPath + "/nickname.txt";
		string nickname = ReadTXTFile(nicknameName);
		
		userNameLabel.text = nickname.Trim();
		
		// 编辑页面
		UILabel nicknameLabel = (UILabel)userInfoContainer.transform.Find("BG/NicknameLabel").gameObject.GetComponent(typeof(UILabel));
		nicknameLabel.text = nickname.Trim();
	}
	
	/// <summary>
	/// Marks initialization finished, destroys the objects named init02 and init03, and unloads
	/// unused assets. It then sets the DCAgent report mode before calling onResume, asks the Java
	/// side for GetNewVersion, and sets inReferRecharge.
	/// </summary>
	public virtual void Start2()
	{
		inInit = false;
		
		var init02 = GameObject.Find("init02");
		var init03 = GameObject.Find("init03");
		Destroy(init02);
		Destroy(init03);
		
		Resources.UnloadUnusedAssets();
		
		DCAgent.setReportMode(DCReportMode.DC_AUTO);
		DCAgent.onResume();
		
		activity.Call("GetNewVersion");
		
		inReferRecharge = true;
	}
	
	/// <summary>
	/// Loads ten UIAtlas assets from Resources by path. The returned objects are not stored, so
	/// nothing in this class keeps a reference to them.
	/// </summary>
	public virtual void LoadAllAtlas()
	{
		Resources.Load("Atlas/AmazingAtlas",typeof(UIAtlas));
		Resources.Load("Atlas/ArmASCAtlas",typeof(UIAtlas));
		Resources.Load("Atlas/ArmDESCAtlas",typeof(UIAtlas));
		Resources.Load("Atlas/BalanceAtlas",typeof(UIAtlas));
		Resources.Load("Atlas/Bird2Atlas",typeof(UIAtlas));
		Resources.Load("Atlas/Bird3Atlas",typeof(UIAtlas));
		Resources.Load("Atlas/CarSmokeAtlas",typeof(UIAtlas));
		Resources.Load("Atlas/CraneAtlas",typeof(UIAtlas));
		Resources.Load("Atlas/CraneDescAtlas",typeof(UIAtlas));
		Resources.Load("Atlas/GoldAtlas",typeof(UIAtlas));
	}
}
