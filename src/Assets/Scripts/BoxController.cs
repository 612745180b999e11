/*
 * Drives one stacking box from its spawn to its scoring. Start registers the box, names it by
 * count, parents it to the arm and starts a chain of iTween moves (BoxStartMove, FirstMoveEnd,
 * SecondMoveEnd, LastMoveEnd). Each move's oncomplete callback hands control to the next, and the
 * chain ends by scheduling CreateNewBox on this box to spawn the next one. While canControll is
 * set, Update waits for the drop key, moves the box under root and lets physics take over;
 * OnCollisionEnter then checks the landing against the first box, the previous box and the one
 * below that, and calls Success or Fail. Most shared state lives on CameraController, and boxes
 * find each other through the "box__N" names and the "Box" tag.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BoxController : MonoBehaviour
{
	//常规筐子参数
	public int boxIndex;
	/// <summary>
	/// Set on each collision that gets past the early filters in OnCollisionEnter, including ones
	/// then judged as failures. LastMoveEnd uses it to keep or remove this box, and CreateNewBox
	/// uses it to extend or reset the camera's continuation streak.
	/// </summary>
	public bool isDrop = false;
	/// <summary>
	/// True while the box hangs from the arm. Update clears it on release, which starts the
	/// unHookTime count and the fall-distance check.
	/// </summary>
	public bool isHook = true;

	/// <summary>
	/// Seconds since release. It stops growing once it passes 0.4, and that threshold triggers the
	/// single resume of the arm tween.
	/// </summary>
	public float unHookTime = 0;
	/// <summary>
	/// Tag of the collider from the latest accepted collision. The first box must report "Earth"
	/// here to count as placed.
	/// </summary>
	public string lastCollisionTag = "";
	public GameObject lastCollisionObject;

	/// <summary>
	/// The drop window: FirstMoveEnd opens it, and SecondMoveEnd or the release itself closes it.
	/// </summary>
	public bool canControll = false;
	/// <summary>
	/// The arm's local y captured in Start after alignment, truncated to int; SecondMoveEnd brings
	/// the arm back to this height.
	/// </summary>
	public int armPosY = 0;

	/// <summary>
	/// The box named box__(boxIndex-1), or null for the first box.
	/// </summary>
	public GameObject previousBox = null;
	public GameObject mainCamera;
	public CameraController cameraController;
	public GameObject armASC;
	public GameObject handASC;
	public UISprite handASCSprite;
	public GameObject root;
	/// <summary>
	/// Makes sure iTween.Resume on the arm is issued only once per box.
	/// </summary>
	public bool resumeRun = false;
	public GameObject earthMain;
	/// <summary>
	/// Once set, Update, LastMoveEnd and OnCollisionEnter stop doing any work for this box.
	/// </summary>
	public bool isFail = false;
	/// <summary>
	/// The pivot used for the landing dip and the shake: the oldest box in a window of up to seven
	/// boxes ending at this one. For the first box it is the box itself.
	/// </summary>
	public GameObject baseBox;
	public GameObject waterAndSky;
	public GameObject boatFram;
	public GameObject mTLeft;
	public GameObject gold1;
	public GameObject gold2;
	public GameObject gold3;
	public GameObject gold4;
	public GameObject gold5;
	public GameObject goldGroup;
	/// <summary>
	/// True from SecondMoveEnd until LastMoveEnd, while the arm returns. It blocks the left and
	/// right arrow handling in Update.
	/// </summary>
	public bool inProgress = false;
	
	//特殊箱子参数
	public int boxTypeIndex = 0;
	
	/// <summary>
	/// A single scene-wide smoke object shared by every box. Code that uses it reparents and
	/// positions it, replaces its sprite animation, and later calls HideBoomSmoke.
	/// </summary>
	public GameObject boomSmoke;
	
	/// <summary>
	/// Ensures the metal-box break of the box below runs at most once for this box.
	/// </summary>
	public bool isBreak = false;
	
	/// <summary>
	/// Guard so GetStar runs at most once. Success also sets it for type 17 boxes after granting
	/// gold.
	/// </summary>
	public bool isGetStar = false;
	
	/// <summary>
	/// Guard so GetGold runs at most once per box.
	/// </summary>
	public bool isGetGold = false;
	
	/// <summary>
	/// Set when this box breaks the box below; Success then leaves the camera and backgrounds where
	/// they are.
	/// </summary>
	public bool stopCamera = false;
	
	public GameObject coordinator2;
	
	///<summary>成功摆到塔顶，还没有收到碰撞事件</summary>
	public bool notCollision = true;
	
	/// <summary>
	/// Local y at the moment of release. Update fails the box once it has fallen more than 600
	/// below this height.
	/// </summary>
	public float fallPosY = 0;
	
	public void Start ()
	{
		// Scene objects are looked up by name every time a box starts, so the Camera object with
		// its CameraController, and the other named objects, must exist in the scene.
		mainCamera = GameObject.Find("Camera");
		cameraController = mainCamera.GetComponent(typeof(CameraController)) as CameraController;
		coordinator2 = GameObject.Find("Coordinator2");
		boomSmoke = GameObject.Find("BoomSmoke");
		mTLeft = GameObject.Find("MTLeft");
		waterAndSky = GameObject.Find("WaterAndSky");
		boatFram = GameObject.Find("BoatFram");
		earthMain = GameObject.Find("EarthMain");
		handASC = GameObject.Find("HandASC");
		handASCSprite = handASC.GetComponent(typeof(UISprite)) as UISprite;
		root = GameObject.Find("UIRoot");
		armASC = GameObject.Find("ArmASC");
		
		// A pre-set index skips all registration. Otherwise the count of Box-tagged objects is
		// used as-is: with two boxes already placed plus this one, the index becomes 3 and the
		// name box__3.
		if(boxIndex==0)//如果还没给筐子赋值序列号
		{
			GameObject[] ary = GameObject.FindGameObjectsWithTag("Box");
			boxIndex = ary.Length;
			
			cameraController.lastBoxIndex = boxIndex;//告诉相机现在筐子的数量
			cameraController.lastBox = this.gameObject;
			
			//指定筐子的名称
			gameObject.name = "box__"+boxIndex;
			
			if(boxIndex==1)cameraController.firstBox = this.gameObject;
			//指派上一个筐子是谁
			//这里筐子的序列号从1开始排，所以排到1，就去取0，但0是空的
			//为了不让空对象报错，所以设定_previousBox为空对象
			//这样，在游戏逻辑中判断该筐子的_previousBox是否为空对象，就可以知道该筐子是否是第一个筐子了
			if(boxIndex<=1)
				previousBox = null;
			else{
				// The previous box is found by name, so every box must keep the box__N scheme; the
				// metal-box branch relies on this when it renames a box.
				int previousBoxIndex = boxIndex-1;
				string previousBoxName ="box__"+previousBoxIndex;
				previousBox = GameObject.Find(previousBoxName);
			}
		}
		
		//同步臂的当前位置和筐子当前的位置位置
		//把臂的x和筐子的x同步，臂就不会在筐子产生后执行无谓的水平运动了，节省了时间
		
		//筐子预设位置与臂的预设位置之间的x差值
		float spaceX = this.transform.localPosition.x;
		// Moves the arm to the box's spawn x so no sideways travel is needed before lowering.
		Vector3 armPos = armASC.transform.localPosition;
		armPos.x = spaceX;
		armASC.transform.localPosition = armPos;
		
		//筐子预设位置与臂的预设位置之间的y差值
		float spaceY = this.transform.localPosition.y+400;
		// Puts the arm 400 units above the box's spawn y before the box is attached.
		armPos = armASC.transform.localPosition;
		armPos.y = spaceY;
		armASC.transform.localPosition = armPos;
		
		//把当前的筐子作为臂的子对象。这样臂在十字架上左右运动的时候，筐子也可以跟着移动
		this.gameObject.transform.parent = armASC.transform;
		
		//记录臂的高度
		armPosY = (int)armASC.transform.localPosition.y;
		
		//筐子出现后，执行BoxStartMove方法，让臂带着筐子下降出现，运动完毕后，会执行FirstMoveEnd()
		BoxStartMove();
		
		// Called last in Start, after the lowering tween has been queued.
		cameraController.StartRecord();
	}
	

	
	/*
	BoxStartMove的作用是让臂带着筐子下降出现
	然后FirstMoveEnd()会接手
	*/
	public void BoxStartMove()
	{
		// Closes the drop window for the whole descent.
		canControll = false;
		
		// The last matching threshold wins, so boxes below index 15 get 0.8 s and all others 0.6
		// s. For example, box 12 gets 0.8 and box 25 gets 0.6.
		float time = 1.2f;
		if(boxIndex>=30)time = 0.6f;
		if(boxIndex<30)time = 0.6f;
		if(boxIndex<20)time = 0.6f;
		if(boxIndex<15)time = 0.8f;
		if(boxIndex<10)time = 0.8f;
		if(boxIndex<5)time = 0.8f;
		// Unity's integer Random.Range excludes the maximum, so the arm descends by 350 to 449
		// units.
		int spaceY = UnityEngine.Random.Range(350,450);
		int armY = (int)(armASC.transform.localPosition.y - spaceY);
		// After a 1.2 s delay the arm moves straight down; oncomplete sends FirstMoveEnd to this
		// box by name, so the callback names must match the method names exactly.
		iTween.MoveTo(armASC, iTween.Hash("delay",1.2f,"time",time,"x",armASC.transform.localPosition.x,"z",armASC.transform.localPosition.z,"y",armY,"islocal",true,"easeType","linear","oncomplete","FirstMoveEnd","oncompletetarget",this.gameObject));
	}
	
	/*
	FirstMoveEnd的作用是让筐子可以被放下，并让臂带着筐子水平移动
	移动完毕后，会执行SecondMoveEnd()
	*/
	public void FirstMoveEnd()
	{
		// Opens the drop window for the whole sideways sweep.
		canControll = true;//让筐子可以被控制，被放下
		// The thresholds run from high to low and the last match wins, so lower boxes sweep more
		// slowly. For example, box 3 gets 3.1 s, box 22 gets 2.6 s, and box 60 gets 1.2 s.
		float time = 3.5f;
		if(boxIndex>=55)time = 1.2f;
		if(boxIndex<55)time = 1.4f;
		if(boxIndex<50)time = 1.6f;
		if(boxIndex<45)time = 1.8f;
		if(boxIndex<40)time = 2f;
		if(boxIndex<35)time = 2.2f;
		if(boxIndex<30)time = 2.4f;
		if(boxIndex<25)time = 2.6f;
		if(boxIndex<20)time = 2.8f;
		if(boxIndex<15)time = 3.0f;
		if(boxIndex<10)time = 3.1f;
		if(boxIndex<5)time = 3.1f;
		
		float toY = armASC.transform.localPosition.y;
		// rand2 is 1 to 10, so values 8 to 10 (30 percent) lift the sweep's end point by 150
		// units, but only once past box 20.
		int rand2 = UnityEngine.Random.Range(1,11);
		if(rand2>7&&boxIndex>20)toY+=150;
		// The arm crosses 400 units toward the opposite side: from x at or above 0 it moves left,
		// otherwise right.
		if(armASC.transform.localPosition.x>=0){
			iTween.MoveTo(armASC, iTween.Hash("time",time,"x",armASC.transform.localPosition.x-400,"z",armASC.transform.localPosition.z,"y",toY,"islocal",true,"easeType","linear","oncomplete","SecondMoveEnd","oncompletetarget",this.gameObject));
		}else{
			iTween.MoveTo(armASC, iTween.Hash("time",time,"x",armASC.transform.localPosition.x+400,"z",armASC.transform.localPosition.z,"y",toY,"islocal",true,"easeType","linear","oncomplete","SecondMoveEnd","oncompletetarget",this.gameObject));
		}
	}
	
	public void SecondMoveEnd()
	{
		// Closes the drop window before the arm returns; if the player never released, the box
		// rides back up and no collision follows.
		canControll = false;//让筐子暂时不可以被控制，被放下
		// Uses the same timing rule as BoxStartMove: 0.8 s below box 15, otherwise 0.6 s.
		float time = 1.2f;
		if(boxIndex>=30)time = 0.6f;
		if(boxIndex<30)time = 0.6f;
		if(boxIndex<20)time = 0.6f;
		if(boxIndex<15)time = 0.8f;
		if(boxIndex<10)time = 0.8f;
		if(boxIndex<5)time = 0.8f;
		inProgress = true;//筐子落下了
		
		
		// The first box sends the arm 100 above the stored height, and later boxes go back to
		// armPosY; both moves end in LastMoveEnd.
		if(boxIndex==1)
			iTween.MoveTo(armASC, iTween.Hash("time",time,"x",armASC.transform.localPosition.x,"z",armASC.transform.localPosition.z,"y",armPosY+100,"islocal",true,"easeType","linear","oncomplete","LastMoveEnd","oncompletetarget",this.gameObject));
		else
			iTween.MoveTo(armASC, iTween.Hash("time",time,"x",armASC.transform.localPosition.x,"z",armASC.transform.localPosition.z,"y",armPosY,"islocal",true,"easeType","linear","oncomplete","LastMoveEnd","oncompletetarget",this.gameObject));
	}
	
	/// <summary>
	/// Runs on the outgoing box, scheduled by LastMoveEnd, and spawns the next box. continuation
	/// counts consecutive landed boxes; Success pays a bonus when it reaches 10.
	/// </summary>
	public void CreateNewBox()
	{
		if(isDrop == true)
			cameraController.continuation = cameraController.continuation + 1;
		else
			cameraController.continuation = 0;
		
		//重置Hand
		handASCSprite.spriteName = "ArmHand1";
		
		// The spawn side is a coin flip (Range(1,3) gives 1 or 2) between ±160, scaled by root's x
		// scale.
		float boxX = -160 * root.transform.localScale.x;
		int rand = UnityEngine.Random.Range(1,3);
		if(rand==1)boxX = -160 * root.transform.localScale.x;
		if(rand==2)boxX = 160 * root.transform.localScale.x;
		// Draws 1 to 20; values 18 to 20 collapse to 17, so type 17 starts with a weight of 4 in
		// 20 before the rerolls below.
		int randBox = UnityEngine.Random.Range(1,21);
		if(randBox>17)randBox = 17;
		string resPath = "Prefabs/box01";
		//加入棒子，增加难度
		if(randBox>=3 && randBox<=5)randBox = UnityEngine.Random.Range(6,18);
		if(randBox==7)randBox = UnityEngine.Random.Range(8,16);
		if(randBox==13)
		{//让星星收益大的箱子出现频率小
			// r1 is 1 to 5, so a drawn 13 is kept with a 2 in 5 chance.
			int r1 = UnityEngine.Random.Range(1,6);
			if(r1<=3)randBox = UnityEngine.Random.Range(8,16);
		}
		if(randBox==16)
		{//让Heart箱子出现频率小
			// r1 is 1 to 9, so a drawn 16 is kept only when r1 is 1 or 2 (2 in 9).
			int r1 = UnityEngine.Random.Range(1,10);
			if(r1>2)randBox = UnityEngine.Random.Range(8,16);
		}
		//17号箱子在前12个箱子中不出现，且最近10个箱子中只出现一次
		if(boxIndex<12)
		{
			if(randBox==17)randBox = UnityEngine.Random.Range(8,16);
		}else{
			if(randBox==17)
			{
				bool checkDouble = false;
				for(int i=boxIndex;i>boxIndex-10;--i)
				{
					string checkName = "box__"+i;
					if(GameObject.Find(checkName)!=null)
					{
						BoxController checkScript = GameObject.Find(checkName).GetComponent(typeof(BoxController)) as BoxController;
						if(checkScript.boxTypeIndex==17)//该箱子被检测出是硬箱子
						{
							checkDouble = true;
							break;
						}
					}else
						checkDouble = true;
				}
				if(checkDouble)
					randBox = UnityEngine.Random.Range(8,16);
			}
		}
		
		
		// Maps the final number one-to-one onto a prefab path under Resources.
		if(randBox==1)resPath = "Prefabs/box01";
		if(randBox==2)resPath = "Prefabs/box02";
		if(randBox==3)resPath = "Prefabs/box03";
		if(randBox==4)resPath = "Prefabs/box04";
		if(randBox==5)resPath = "Prefabs/box05";
		if(randBox==6)resPath = "Prefabs/box06";
		if(randBox==7)resPath = "Prefabs/box07";
		if(randBox==8)resPath = "Prefabs/box08";
		if(randBox==9)resPath = "Prefabs/box09";
		if(randBox==10)resPath = "Prefabs/box10";
		if(randBox==11)resPath = "Prefabs/box11";
		if(randBox==12)resPath = "Prefabs/box12";
		if(randBox==13)resPath = "Prefabs/box13";
		if(randBox==14)resPath = "Prefabs/box14";
		if(randBox==15)resPath = "Prefabs/box15";
		if(randBox==16)resPath = "Prefabs/box16";
		if(randBox==17)resPath = "Prefabs/box17";
		
		//如果是锁定下一个箱子，则使用立刻自动出现的和任意箱子一样的颜色
		if(boxTypeIndex==7){
			resPath = "Prefabs/box07";
			randBox = 7;
		}
		
		// The prefab is loaded by path at run time, so each Prefabs/boxNN must sit under a
		// Resources folder.
		GameObject newBox = Instantiate(Resources.Load(resPath),new Vector3(boxX,0,0),new Quaternion(0,0,0,0)) as GameObject;
		newBox.transform.parent = root.transform;
		
		// Once under root, the new box gets local z 272, a uniform scale of 150, and a y 280 above
		// the camera. Its own Start then aligns the arm to these local coordinates.
		newBox.transform.localPosition = new Vector3(newBox.transform.localPosition.x,newBox.transform.localPosition.y,272);
		newBox.transform.localScale = new Vector3(150,150,150);
		
		float boxY = mainCamera.transform.localPosition.y + 280;
		newBox.transform.localPosition = new Vector3(newBox.transform.localPosition.x,boxY,newBox.transform.localPosition.z);
		
		BoxController boxCtr = newBox.GetComponent(typeof(BoxController)) as BoxController;
		// Set here because the new box's Start has not run yet; Start only registers the index and
		// leaves this value alone.
		boxCtr.boxTypeIndex = randBox;
	}
	
	public void LastMoveEnd()//src:SecondMoveEnd()
	{
		// The shared smoke goes back to root before anything else, so it is not left under a box
		// that may be deactivated or destroyed below.
		boomSmoke.transform.parent = root.transform;
		
		if(isFail)return;//如果这个筐子已经失败了，就不用再执行任何代码了
		inProgress = false;
		canControll = false;
		
		// A landed box stays in the scene but disables this script, and OnCollisionEnter uses that
		// to ignore later hits. A box that never landed is deactivated and destroyed after 1 s.
		// Either way the next box comes after 0.1 s for the first four boxes and 0.6 s afterwards.
		if(isDrop == true)
		{
			BoxController s =this.gameObject.GetComponent(typeof(BoxController)) as BoxController;
			s.enabled = false;
			if(boxIndex<5)
				Invoke("CreateNewBox",0.1f);
			else
				Invoke("CreateNewBox",0.6f);
		}else{
			this.gameObject.active = false;
			UnityEngine.Object.Destroy(this.gameObject,1);
			if(boxIndex<5)
				Invoke("CreateNewBox",0.1f);
			else
				Invoke("CreateNewBox",0.6f);
		}
	}
	
	/// <summary>
	/// Swaps in the material used for the any-type box; the skill schedules this 0.2 s after
	/// setting boxTypeIndex to 7.
	/// </summary>
	public void ChangeToAnyBox()
	{
		Material newMaterial = Resources.Load("Models/Materials/MaterialBox7") as Material;
		gameObject.renderer.material = newMaterial;
	}
	
	/// <summary>
	/// Only hides the smoke. Its animation component stays until the next effect replaces it.
	/// </summary>
	public void HideBoomSmoke()
	{
		UISprite col = boomSmoke.GetComponent(typeof(UISprite)) as UISprite;
		col.alpha = 0;
	}
	
	public void Update()
	{
		// Input and timing are frozen while the camera reports any menu, shop, settings or similar
		// screen.
		if(cameraController.inMainMenu || cameraController.inShop || cameraController.inShopStepRecharge || cameraController.inShopStepExchange || cameraController.inShopStepSkill || cameraController.inSetting || cameraController.inUserInfo || cameraController.inSelectAvatar || cameraController.inReward || cameraController.inConfirmExit || cameraController.inMan)return;
		
		if(isFail)return;//筐子已经倒掉了，就不用执行后面的代码了
		
		//松手后，如果筐子下落超过600，则直接判定该筐子失败
		if(!isHook)
			if(fallPosY - this.transform.localPosition.y > 600)
			{
				Fail();
				return;
			}
		
		//控制筐子
		if(!inProgress)
		{
			// Left arrow asks the camera to delete the last dropped box, but only during the drop
			// window and not for the first box.
			if(Input.GetKeyDown(KeyCode.LeftArrow) && canControll)
			{
				//如果当前的筐子可以控制，则删除最后放下的箱子
				if(previousBox!=null)
				{
					cameraController.DeleteLastDropBox();
				}
			}
			// Right arrow spends one any-box charge to turn this hanging box into type 7. Neither
			// box may be type 7 or 17, the previous box may not be 3, 4 or 5, and this box must
			// still be hooked; otherwise an error sound plays.
			if(Input.GetKeyDown(KeyCode.RightArrow) && previousBox!=null)
			{
				//使用了消除下一个箱子的道具
				BoxController lastScr = previousBox.GetComponent(typeof(BoxController)) as BoxController;
				if(lastScr.boxTypeIndex!=7 && lastScr.boxTypeIndex!=17 && boxTypeIndex!=7 && boxTypeIndex!=17 && lastScr.boxTypeIndex!=3 && lastScr.boxTypeIndex!=4 && lastScr.boxTypeIndex!=5 && isHook)
				{
					string txtPath = Application.persistentDataPath+"/skillAnybox.txt";
					// The charge count lives as text in skillAnybox.txt. Int32.Parse throws on
					// empty or non-numeric content.
					string thisNum = cameraController.ReadTXTFile(txtPath).Trim();
					int usedNum = Int32.Parse(thisNum);
					// With no charges left it plays an error sound and returns, skipping the rest
					// of Update for this frame.
					if(usedNum<=0)
					{
						AudioClip aclip =  Resources.Load("Sound/error") as AudioClip;
						cameraController.audioSource1.clip = aclip;
						cameraController.audioSource1.Play();
						return;
					}else{
						// The lowered count is written back and the display refreshed before the
						// effect plays.
						usedNum--;
						cameraController.WriteTXTFile(txtPath,usedNum+"");
						cameraController.UpdateSkillAnybox();
						
						boxTypeIndex = 7;

						boomSmoke.transform.parent = this.gameObject.transform;

						int objX = 0;
						float objY = 2.35f;
						int objZ = -2;
						boomSmoke.transform.localPosition = new Vector3(objX,objY,objZ);
						
						UISprite curCol = boomSmoke.GetComponent(typeof(UISprite)) as UISprite;
						UISpriteAnimation curAni = boomSmoke.GetComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
						curCol.alpha = 1;
						
						// The old animation is destroyed and a fresh non-looping one added at 15
						// frames per second, so the smoke plays again from the start.
						if(curAni != null)
							UnityEngine.Object.Destroy(curAni);
							
						curAni = boomSmoke.AddComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
						curAni.framesPerSecond = 15;
						curAni.loop = false;
						
						AudioClip boomClip3 =  Resources.Load("Sound/boom2") as AudioClip;
						cameraController.audioSource1.clip = boomClip3;
						cameraController.audioSource1.Play();
						
						//更换下一个箱子为任意色箱子
						Invoke("ChangeToAnyBox",0.2f);
						Invoke("HideBoomSmoke",0.5f);
					}
				}else{
					AudioClip aclip =  Resources.Load("Sound/error") as AudioClip;
					cameraController.audioSource1.clip = aclip;
					cameraController.audioSource1.Play();
				}
			}
		}
		//教学相关
		if(Input.GetKeyDown(KeyCode.UpArrow) && !cameraController.alreadyShowCoordinator)
		{
			cameraController.lastShowCoordinatorIndex = this.boxIndex+5;
			cameraController.ShowCoordinator();
		}
		//当手指第一次释放的时候
		if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(CameraController.LineFeedKey))
		if(canControll)//如果手指释放，且当前的筐子可以控制
		{
			//隐藏教学动画
			if(boxIndex>=cameraController.lastShowCoordinatorIndex && cameraController.alreadyShowCoordinator)
				cameraController.HideCoordinator();
			// The hand sprite marks the release. This block runs once per box, because
			// CreateNewBox sets the sprite back to ArmHand1 only for the next box.
			if(handASCSprite.spriteName!="ArmHand2")
			{
				isHook = false;//标示该箱子从挪动器上松开了
				iTween.Pause(armASC);//暂停臂的移动，这样就不会影响到下落时候的箱子动画了
				handASCSprite.spriteName = "ArmHand2";
			}
			
			//摘除箱子从armASC上，保留该箱子在世界中的x,y,z，但是放到root节点中
			//这一点要注意，root的位置用代码改变后，一定要保证root节点父类的位置没动。保证root节点只有缩放动画
			//多说一句，root节点的初始缩放比例决定了其他节点的x,y,z（箱子构成的节点树）在unity3d编辑窗口和程序中的实际位置。
			//而不是说unity3d中工程文件的节点分级就决定了最终的实际位置。这是因为节点树是可以通过代码重组的。
			this.gameObject.transform.parent = root.transform;
			
			// Rotation and z are frozen, so the box can only move in x and y while it falls.
			GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezePositionZ;
			
			//停止箱子的控制
			canControll = false;
			
			//记录当前筐子被松手时候的Y高度
			fallPosY = this.gameObject.transform.localPosition.y;
		}
		
		// Counting stops once the value passes 0.4, so it settles just above that threshold.
		if(!isHook && unHookTime<=0.4f)
			unHookTime+=Time.deltaTime;
		
		
		//松手一段时间后，恢复臂的动作
		if(unHookTime>=0.4f && resumeRun == false)
		{
			resumeRun = true;
			iTween.Resume(armASC);
		}
	}
	
	/// <summary>
	/// Invoked 0.2 s after a metal box freezes itself on breaking the box below. It restores the
	/// release constraints so the box can settle.
	/// </summary>
	public void UnLockMetalBox(){
		GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezePositionZ;
	}
	
	///<summary>当碰撞开启后，执行的第一个函数</summary>
	public void OnCollisionEnter(Collision collisionInfo )
	{
		// Unity still sends collision messages to a disabled script, so the enabled flag set by
		// LastMoveEnd is checked first to ignore late hits.
		BoxController S =this.gameObject.GetComponent(typeof(BoxController)) as BoxController;
		if(!S.enabled)//如果该对象已经在执行result了，则过滤其他碰撞事件
			return;
		
		// The impact sound plays before the failure check, so a failed box still sounds on each
		// hit.
		this.transform.gameObject.audio.Play();
        
		if(isFail)return;//如果已经失败了，则后续事件过滤
		
		
		isDrop = true;//标示该箱子已经执行down方法了
		
		// Rotation about z is freed here, unlike at release, so the box can tip over.
		GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezePositionZ;
		
		//这个参数非常重要，它能把碰撞方塊的信息传出，最后再判断该方塊是成功的还是失败的
		lastCollisionTag = collisionInfo.collider.gameObject.tag;
		
		// The collided object is also kept, along with its tag.
		lastCollisionObject = collisionInfo.collider.gameObject;
		
		// Runs before the tag checks. Boxes 2 to 4 whose x is below -75 fail at once, after all
		// joints are removed and an impulse toward -x with a positive z torque is applied.
		if(boxIndex == 2 || boxIndex == 3 || boxIndex == 4)
			if(this.transform.localPosition.x < -75)
			{
				UnlockAllBox();
				
				//施加一个反作用力
				this.gameObject.GetComponent<Rigidbody>().AddForce(-2.5f,-0.005f,0,ForceMode.Impulse);
				this.gameObject.GetComponent<Rigidbody>().AddTorque(0,0,2.5f,ForceMode.Impulse);
					
				Fail();
				return;
			}
		
		// The first box is judged only against the ground and a fixed x limit.
		if(boxIndex==1)
		{//如果是第一个筐子落下
			
			if(lastCollisionTag != "Earth")
			{//如果没有在地面上，则失败
				Fail();
				return;
			}
			
			// With x below -75, the flag on the camera records the misplacement before the tower
			// is released and pushed.
			if(this.transform.localPosition.x < -75)
			{//如果第一个筐子没摆正，则让他的子节点脱节，然后执行旋转的失败动画
				cameraController.firstPosError = true;
				
				UnlockAllBox();
				
				//施加一个反作用力
				this.gameObject.GetComponent<Rigidbody>().AddForce(-2.5f,-0.005f,0,ForceMode.Impulse);
				this.gameObject.GetComponent<Rigidbody>().AddTorque(0,0,2.5f,ForceMode.Impulse);
				
				
				Fail();
				return;
			}

			// All six axes are locked and projection uses zero distance and angle, welding the
			// first box to the EarthMain body.
			ConfigurableJoint joint = null;
			joint = this.gameObject.AddComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;
			
			joint.connectedBody = earthMain.GetComponent<Rigidbody>();
			joint.enableCollision = true;
			
			joint.xMotion=ConfigurableJointMotion.Locked;
			joint.yMotion=ConfigurableJointMotion.Locked;
			joint.zMotion=ConfigurableJointMotion.Locked;
            joint.angularXMotion=ConfigurableJointMotion.Locked;
			joint.angularYMotion=ConfigurableJointMotion.Locked;
			joint.angularZMotion=ConfigurableJointMotion.Locked;
			joint.projectionMode=JointProjectionMode.PositionAndRotation;
			joint.projectionDistance=0;
			joint.projectionAngle=0;
			
			// The stack's x extent starts at this box, and the window offset sums start at their
			// baseline of 50 each.
			cameraController.currentMinX = this.transform.localPosition.x;
			cameraController.currentMaxX = this.transform.localPosition.x;
			cameraController.leftG = 50;
			cameraController.rightG = 50;
			
			baseBox = this.gameObject;
			
			Success();
		}else{
			//首先判断碰撞的是否是筐子
			if(collisionInfo.collider.gameObject.tag != "Box")
			{
				Fail();
				return;
			}
			
			notCollision = false;
			
			//计算箱子的宽度
			float currentBoxWidth = this.gameObject.transform.localScale.x/2 - 2;
			
			
			//以第一个筐子的位置为基准，如果自己的箱子超过了这个数值的一半，则垮掉
			float fMinX = cameraController.firstBox.transform.localPosition.x - (currentBoxWidth)/2 - 10;
			float fMaxX = cameraController.firstBox.transform.localPosition.x + (currentBoxWidth)/2 + 10;
			if(this.transform.localPosition.x < fMinX || this.transform.localPosition.x > fMaxX)
			{
				UnlockAllBox();

				//施加一个反作用力
				if(this.transform.localPosition.x < previousBox.transform.localPosition.x)
				{
					this.gameObject.GetComponent<Rigidbody>().AddForce(-2.5f,-0.005f,0,ForceMode.Impulse);
					this.gameObject.GetComponent<Rigidbody>().AddTorque(0,0,2.5f,ForceMode.Impulse);	
				}else{
					this.gameObject.GetComponent<Rigidbody>().AddForce(2.5f,-0.005f,0,ForceMode.Impulse);
					this.gameObject.GetComponent<Rigidbody>().AddTorque(0,0,-2.5f,ForceMode.Impulse);
				}
				Fail();
				return;
			}
			
			//以上一个筐子的位置为基准，如果自己的箱子超过了这个数值的一半，则垮掉
			//如果是硬箱子，则被检测的范围缩小
			float bMinX = previousBox.transform.localPosition.x - (currentBoxWidth)/2 + 5;
			float bMaxX = previousBox.transform.localPosition.x + (currentBoxWidth)/2 - 5;
			
			BoxController backScript = previousBox.GetComponent(typeof(BoxController)) as BoxController;
			if(backScript.boxTypeIndex == 17)
			{
				bMinX = previousBox.transform.localPosition.x - (currentBoxWidth - 30)/2 + 5;
				bMaxX = previousBox.transform.localPosition.x + (currentBoxWidth - 30)/2 - 5;
			}
			
			if(this.transform.localPosition.x < bMinX || this.transform.localPosition.x > bMaxX)
			{
				UnlockAllBox();

				//施加一个反作用力
				if(this.transform.localPosition.x < previousBox.transform.localPosition.x)
				{
					this.gameObject.GetComponent<Rigidbody>().AddForce(-2.5f,-0.005f,0,ForceMode.Impulse);
					this.gameObject.GetComponent<Rigidbody>().AddTorque(0,0,2.5f,ForceMode.Impulse);	
				}else{
					this.gameObject.GetComponent<Rigidbody>().AddForce(2.5f,-0.005f,0,ForceMode.Impulse);
					this.gameObject.GetComponent<Rigidbody>().AddTorque(0,0,-2.5f,ForceMode.Impulse);
				}
				Fail();
				return;
			}
			
			//以倒数第二个箱子位置为基准，如果自己的箱子超过了这个数值的一半，则垮掉
			if(previousBox!=null)
			{
				BoxController ss = previousBox.GetComponent(typeof(BoxController)) as BoxController;
				if(ss!=null)
				{
					if(ss.previousBox!=null)
					{
						float cMinX = ss.previousBox.transform.localPosition.x - (currentBoxWidth)/2 + 3;
						float cMaxX = ss.previousBox.transform.localPosition.x + (currentBoxWidth)/2 - 3;
						if(this.transform.localPosition.x < cMinX || this.transform.localPosition.x > cMaxX)
						{
							UnlockAllBox();

							//施加一个反作用力
							if(this.transform.localPosition.x < previousBox.transform.localPosition.x)
							{
								this.gameObject.GetComponent<Rigidbody>().AddForce(-2.5f,-0.005f,0,ForceMode.Impulse);
								this.gameObject.GetComponent<Rigidbody>().AddTorque(0,0,2.5f,ForceMode.Impulse);	
							}else{
								this.gameObject.GetComponent<Rigidbody>().AddForce(2.5f,-0.005f,0,ForceMode.Impulse);
								this.gameObject.GetComponent<Rigidbody>().AddTorque(0,0,-2.5f,ForceMode.Impulse);
							}
							Fail();
							return;
						}
					
					}
				}
			}
			
			//检测偏离程度
			//当前筐子开始检测的序列，通过筐子序列计算检测序列
			//检测序列应该至少从1开始，最多倒数6
			int testIndex = this.boxIndex - 6;
			if(testIndex < 1)
				testIndex = 1;
			
			//all一直从第二个筐子开始
			float firstBoxX = 0;
			firstBoxX = cameraController.firstBox.transform.localPosition.x;
			//计算偏离值
			cameraController.allLeftG = 50;
			cameraController.allRightG = 50;
			for(int i=2;i<=this.boxIndex;++i)
			{
				string boxName = "box__"+i;
				GameObject testBox = GameObject.Find(boxName);
				float offsetPos =  testBox.transform.localPosition.x - firstBoxX;
				if(offsetPos<0)
				{
					cameraController.allLeftG = cameraController.allLeftG + offsetPos * -1;
				}else
				{
					cameraController.allRightG = cameraController.allRightG + offsetPos * 1;
				}
			}
			
			// The same sums over the window, measured from its oldest box. That box also becomes
			// baseBox and resets leftG and rightG to 50.
			float firstStandX=0;
			for(int i=testIndex;i<=boxIndex;++i)
			{
				string boxName = "box__"+i;
				GameObject testBox = GameObject.Find(boxName);
				float leftG = cameraController.leftG;
				float rightG = cameraController.rightG;
				if(i==testIndex)
				{
					firstStandX = testBox.transform.localPosition.x;
					
					//取检测范围内的第一个箱子作为底座
					baseBox = testBox;
					
					//偏离计算从该箱子开始
					//所以第一个箱子偏离位置设为0
					cameraController.leftG = 50;
					cameraController.rightG = 50;
				}else
				{
					float offsetPos =  testBox.transform.localPosition.x - firstStandX;
					if(offsetPos<0)
					{
						cameraController.leftG = cameraController.leftG + offsetPos * -1;
					}else
					{
						cameraController.rightG = cameraController.rightG + offsetPos * 1;
					}
				}
			}
			
			
			//由于父子节点不能解偶，因此将箱子的旋转动作挪到最后一步才执行
			if(baseBox!=null)
			{
				// The base is made kinematic and loses its joint so that iTween, not physics, can
				// dip and rotate it.
				baseBox.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeAll;
				baseBox.GetComponent<Rigidbody>().useGravity = false;
				baseBox.GetComponent<Rigidbody>().isKinematic = true;
				
				ConfigurableJoint curJoint = baseBox.GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;
				if(curJoint != null)
					UnityEngine.Object.Destroy(curJoint);
					
				//上下晃动
				DownBox();
				
				//左右晃动
				float shakeValue = 0;
				
				// leftG and rightG pick the direction, but the size comes from the whole-tower
				// ratio × 1.1, capped at 2.5. Neither total can drop below 50, so the division is
				// always defined. For example, 66/54 × 1.1 ≈ 1.34, halved to about 0.67 if this
				// box sits right of the previous one.
				if(cameraController.leftG > cameraController.rightG)
				{
					//如果左侧的箱子集中到左侧
					shakeValue = (cameraController.allLeftG/cameraController.allRightG)*1.1f;
					shakeValue = 1*shakeValue;
					if(shakeValue>2.5f)shakeValue = 2.5f;
					
					//所以给shakeValue除2
					if(this.gameObject.transform.localPosition.x > previousBox.transform.localPosition.x)shakeValue*=0.5f;
					
					if(boxTypeIndex!=17)//如果该箱子是硬箱子，不让它晃动
						ShakeBox(shakeValue);
				}else{
					//如果右侧的箱子集中到右侧
					shakeValue = (cameraController.allRightG/cameraController.allLeftG)*1.1f;
					shakeValue = -1*shakeValue;
					if(shakeValue<-2.5f)shakeValue = -2.5f;
					
					//所以给shakeValue除2
					if(this.gameObject.transform.localPosition.x < previousBox.transform.localPosition.x)shakeValue*=0.5f;
					
					if(boxTypeIndex!=17)//如果该箱子是硬箱子，不让它晃动
						ShakeBox(shakeValue);
				}
			}
			
			
			//记录筐子的偏移值
			if(this.transform.localPosition.x<cameraController.currentMinX)
				cameraController.currentMinX = this.transform.localPosition.x;
			if(this.transform.localPosition.x>cameraController.currentMaxX)
				cameraController.currentMaxX = this.transform.localPosition.x;
				

			// Snaps this box onto the previous one and welds it there with a joint, with physics
			// briefly disabled while it is moved.
			if(cameraController.firstPosError == false || (cameraController.firstPosError == true))
			{
				//暂时禁用当前箱子的物理
				this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
				this.gameObject.GetComponent<Rigidbody>().useGravity = false;

				//对该箱子做纠正
				//因为恢复物理行为后，该箱子即便判定为准确落下，
				//但位置可能还往下落了一点，导致自己下方的箱子看起来和自己有缝隙，
				//这是与实际预期不符的。所以需要把它归位
				float boxY = previousBox.transform.localPosition.y + 76;
				this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x,boxY,this.gameObject.transform.localPosition.z);

				//删除对上一个筐子的严格链接
				ConfigurableJoint curJoint = this.gameObject.GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;
				if(curJoint != null)
					UnityEngine.Object.Destroy(curJoint);
				
					//添加严格模式
					curJoint = this.gameObject.AddComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;

					// Like the ground joint for the first box: all axes locked, zero projection
					// tolerance, linked to the previous box's rigidbody.
					curJoint.connectedBody = previousBox.GetComponent<Rigidbody>();
					curJoint.enableCollision = true;

					curJoint.xMotion=ConfigurableJointMotion.Locked;
					curJoint.yMotion=ConfigurableJointMotion.Locked;
					curJoint.zMotion=ConfigurableJointMotion.Locked;
					curJoint.angularXMotion = ConfigurableJointMotion.Locked;
					curJoint.angularYMotion=ConfigurableJointMotion.Locked;
					curJoint.angularZMotion=ConfigurableJointMotion.Locked;
					curJoint.projectionMode=JointProjectionMode.PositionAndRotation;
					curJoint.projectionDistance=0;
					curJoint.projectionAngle=0;
				
				this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				this.gameObject.GetComponent<Rigidbody>().useGravity = true;
				
				//金属箱子
				if(boxTypeIndex == 17)
				{
					if(this.isBreak==false)
					{
						isBreak = true;
						
						// The velocity is zeroed so the box does not keep falling.
						this.rigidbody.velocity = new Vector3(0,0,0);//阻止金属箱子继续往下掉
						
						BoxController backBoxScript = previousBox.GetComponent(typeof(BoxController)) as BoxController;
						if(backBoxScript.boxTypeIndex != 17)
						{
							UISprite curCol = boomSmoke.GetComponent(typeof(UISprite)) as UISprite;
							UISpriteAnimation curAni = boomSmoke.GetComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
							AudioClip boomClip =  Resources.Load("Sound/boxBreak") as AudioClip;

							// The smoke is placed at the broken box and then moved under root.
							// Reparenting keeps its world position, so it stays where that box
							// was.
							boomSmoke.transform.parent = previousBox.transform;
							
							int objX = 0;
							float objY = 2.35f;
							int objZ = -2;
							boomSmoke.transform.localPosition = new Vector3(objX,objY,objZ);
							
							//回收烟雾元素
							boomSmoke.transform.parent = root.transform;

							curCol.alpha = 1;

							if(curAni != null)
								UnityEngine.Object.Destroy(curAni);

							curAni = boomSmoke.AddComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
							curAni.framesPerSecond = 15;
							curAni.loop = false;

							cameraController.audioSource1.clip = boomClip;
							cameraController.audioSource1.Play();

							Invoke("HideBoomSmoke",0.5f);
							
							stopCamera = true;
							
							// The broken box is hidden now and destroyed after 30 s; this box is
							// frozen and unfrozen by UnLockMetalBox 0.2 s later.
							previousBox.active = false;
							
							gameObject.transform.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeAll;
							Invoke("UnLockMetalBox",0.2f);
							
							int newIndex = 0;
							// Zeroes the x, y and z components of the local rotation, one at a
							// time.
							Quaternion rotX = this.transform.localRotation;
							rotX.x = (int)newIndex;
							this.transform.localRotation = rotX;
							
							int newIndex2 = 0;
							Quaternion rotY = this.transform.localRotation;
							rotY.y = (int)newIndex2;
							this.transform.localRotation = rotY;
							
							int newIndex3 = 0;
							Quaternion rotZ = this.transform.localRotation;//重置筐子的旋转
							rotZ.z = (int)newIndex3;
							this.transform.localRotation = rotZ;
							
							
							
							// Takes over the broken box's index and name, so the box__N chain
							// stays without gaps, and relinks previousBox by name. At index 1 it
							// becomes the camera's first box.
							boxIndex = backBoxScript.boxIndex;
							this.gameObject.name = "box__"+boxIndex;
							
							UnityEngine.Object.Destroy(previousBox,30);//销毁砖
							if(boxIndex==1)
							{
								cameraController.firstBox = this.gameObject;
								this.previousBox = null;
							}else{
								int previousBoxIndex = boxIndex-1;
								string previousBoxName ="box__"+previousBoxIndex;
								this.previousBox = GameObject.Find(previousBoxName);
							}
						}
					}
				}
			}
			// Reached after every check has passed, including any metal-box break.
			Success();
		}
		
		if(collisionInfo.collider.gameObject.tag == "EarthOther")
			Fail();
	}
	
	/// <summary>
	/// Boxes 1 and 2 never shake, and boxes 3 to 6 damp the angle to 20, 40, 60 and 80 percent.
	/// </summary>
	public void ShakeBox(float angValue)
	{
		if(boxIndex==2 || boxIndex==1)return;
		
		if(boxIndex==3)
			angValue*=0.2f;
		if(boxIndex==4)
			angValue*=0.4f;
		if(boxIndex==5)
			angValue*=0.6f;
		if(boxIndex==6)
			angValue*=0.8f;
		
		//摇晃的速度
		float time = 3.2f;
		
		//计算角度大小，决定左右摇晃的速度
		float absAng = 0;
		// Smaller angles give a shorter punch: under 1 gives 1.8 s, under 1.5 gives 2.3, under 2
		// gives 2.6, under 3 gives 3.0, and anything else 3.2. All are then × 1.02. For example,
		// 1.34 gives 2.3 × 1.02 ≈ 2.35 s.
		if(angValue < 0)
			absAng = angValue * -1;
		else
			absAng = angValue;
		
		//摇晃角度小的箱子时，速度快点
		if(absAng<3)
			time = 3f;
		if(absAng<2)
			time = 2.6f;
		if(absAng<1.5f)
			time = 2.3f;
		if(absAng<1)
			time = 1.8f;
		
		
		time *= 1.02f;
		
		// Punches the base's local z rotation; BoxRotateEnd cleans up afterwards.
		iTween.PunchRotation(baseBox, iTween.Hash("time",time,"z",angValue,"islocal",true,"oncomplete","BoxRotateEnd","oncompletetarget",this.gameObject));
	}
	
	/// <summary>
	/// Zeroes the z component of the base's rotation, clearing any tilt left after the punch.
	/// </summary>
	public void BoxRotateEnd()
	{//箱子左右晃动的动作结束后，执行的函数
		//强制重置底座的角度
		int objZ = 0;
		Quaternion rotZ = this.baseBox.transform.localRotation;
		rotZ.z = (int)objZ;
		this.baseBox.transform.localRotation = rotZ;
	}
	
	/// <summary>
	/// A 10-unit dip over 0.06 s with a spring ease; DownBoxEnd then raises it by 10 from wherever
	/// the dip ended.
	/// </summary>
	public void DownBox(){
		iTween.MoveTo(baseBox, iTween.Hash("time",0.06f,"y",baseBox.transform.localPosition.y-10,"islocal",true,"easeType","spring","oncomplete","DownBoxEnd","oncompletetarget",this.gameObject));
	}
	
	public void DownBoxEnd(){
		iTween.MoveTo(baseBox, iTween.Hash("time",0.06f,"y",baseBox.transform.localPosition.y+10,"islocal",true,"easeType","linear"));
	}
	
	/// <summary>
	/// Removes the joint from every Box-tagged object so the tower falls under physics; each failed
	/// landing calls this before applying its push.
	/// </summary>
	public void UnlockAllBox(){
		GameObject[] ary = GameObject.FindGameObjectsWithTag("Box");
        foreach(GameObject ua in ary)
        {
            ConfigurableJoint curJoint = ua.GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;
			if(curJoint != null)
				UnityEngine.Object.Destroy(curJoint);
        }
	}
	
	/// <summary>
	/// Spawns star effects that fly to the top left, at most 10. The rest becomes points at once:
	/// ×3 for type 1 and ×2 for type 2. For example, 15 stars on a type 1 box spawn 10 and add 15
	/// points.
	/// </summary>
	public void GetStar(int num)//判断成功后（Success()）调用
	{
		if(isGetStar)return;
		isGetStar = true;
		
		int toGold = 0;
		if(num>10)
		{
			toGold = num - 10;
			num = 10;
		}
				
		//基本加分
		if(boxTypeIndex==1)toGold *= 3;
		if(boxTypeIndex==2)toGold *= 2;
		// The score is kept only as label text and is parsed back with Int32.Parse on every
		// update.
		cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+toGold)+"";
		
		//升高高度
		float topY = 0;
		// The path ends higher above the camera while the camera is still below y 168.
		if(mainCamera.transform.localPosition.y<168)
			topY = 200;
		else
			topY = 125;
		
		float allTime = 0.2f;
		
		// Each star starts near the box, passes a random point up and to the left, and ends near x
		// -405 at camera height plus topY.
		for(int i=0;i<num;++i)
		{
			int rand1 = UnityEngine.Random.Range(-16,26);
			int rand2 = UnityEngine.Random.Range(70,90);
			int rand3 = UnityEngine.Random.Range(100,175);
			int rand4 = UnityEngine.Random.Range(50,135);
			int rand5 = UnityEngine.Random.Range(5,55);
			
			// Flight time is 1.5 s plus the stagger so far plus a random extra of up to 0.63 s
			// (speedRand is 1 to 9).
			float time = 1.5f + allTime;
			int speedRand = UnityEngine.Random.Range(1,10);
			if(speedRand==1)time += 0.01f;
			if(speedRand==2)time += 0.1f;
			if(speedRand==3)time += 0.2f;
			if(speedRand==4)time += 0.3f;
			if(speedRand==5)time += 0.4f;
			if(speedRand==6)time += 0.5f;
			if(speedRand==7)time += 0.55f;
			if(speedRand==8)time += 0.6f;
			if(speedRand==9)time += 0.63f;
			
			GameObject starSpr = (GameObject)Resources.Load("Prefabs/star01");
			GameObject newStar = NGUITools.AddChild(root,starSpr);
			

			float ptx = this.transform.localPosition.x+rand1;
			float pty = this.transform.localPosition.y+rand2;

			//把z轴的位置设为固定值
			int ptz = 200;
			newStar.transform.localPosition = new Vector3(ptx,pty,ptz);
			
			//星星的旋转根据镜头的旋转变化
			//开始让旋转同步一下
			float angX = mainCamera.transform.localRotation.x;
			Quaternion rot = newStar.transform.rotation;
			rot.x = (float)angX;
			newStar.transform.rotation = rot;

			//设定星星的路径
			Vector3[] starMovePath = new Vector3[3];
			Vector3 starPos1 = new Vector3(this.transform.localPosition.x+rand1,this.transform.localPosition.y+rand2,200);
			Vector3 starPos2 = new Vector3(this.transform.localPosition.x-rand3,this.transform.localPosition.y+rand4,200);
			Vector3 starPos3 = new Vector3(-405-rand5,mainCamera.transform.localPosition.y+topY,200);
			starMovePath[0] = starPos1;
			starMovePath[1] = starPos2;
			starMovePath[2] = starPos3;

			// Each star arrives through GetStarEnd, with the star itself passed as the parameter.
			iTween.MoveTo(newStar, iTween.Hash("delay",allTime,"time",time,"looktime",1.0f,"movetopath",false,"islocal",true,"path",starMovePath,"orienttopath",false,"easeType","easeOutSine","oncomplete","GetStarEnd","oncompletetarget",this.gameObject,"oncompleteparams",newStar));
			
			// The next star starts 0.02 to 0.12 s later (randTime is 1 to 6).
			allTime += 0.02f;
			int randTime = UnityEngine.Random.Range(1,7);
			if(randTime==1)allTime += 0.005f;
			if(randTime==2)allTime += 0.01f;
			if(randTime==3)allTime += 0.015f;
			if(randTime==4)allTime += 0.02f;
			if(randTime==5)allTime += 0.03f;
			if(randTime==6)allTime += 0.1f;
		}
	}
	
	/// <summary>
	/// Spawns a heart above the box as a child of it, destroyed after 5 s. It adds num to the count
	/// in skillHeart.txt and refreshes the display. It also sets boxTypeIndex to 19, so the
	/// same-type streak that Success counts afterwards compares type 19.
	/// </summary>
	public void GetHeart(int num)
	{
		GameObject heartSpr = (GameObject)Resources.Load("Prefabs/heart01");
		GameObject newHeart = NGUITools.AddChild(root,heartSpr);
		
		//生成中心
		float ptx = this.transform.localPosition.x;
		float pty = this.transform.localPosition.y+75;
		int ptz = 200;
		newHeart.transform.localPosition = new Vector3(ptx,pty,ptz);


		//星星的旋转根据镜头的旋转变化
		float angX = mainCamera.transform.localRotation.x;
		Quaternion rot = newHeart.transform.rotation;
		rot.x = (float)angX;
		newHeart.transform.rotation = rot;

		Material newMaterial = Resources.Load("Models/Materials/MaterialBox18") as Material;
		boxTypeIndex = 19;
		gameObject.renderer.material = newMaterial;
		
		newHeart.transform.parent = this.gameObject.transform;
		
		string toPath = Application.persistentDataPath+"/skillHeart.txt";
		string curNum = cameraController.ReadTXTFile(toPath).Trim();
		int usedNum = Int32.Parse(curNum);
		usedNum+=num;
		cameraController.WriteTXTFile(toPath,usedNum+"");

		AudioClip heartClip =  Resources.Load("Sound/getHeart") as AudioClip;
		cameraController.audioSource1.clip = heartClip;
		cameraController.audioSource1.Play();
		
		cameraController.UpdateSkillHeart();
		
		UnityEngine.Object.Destroy(newHeart,5);
	}
	
	/// <summary>
	/// Spawns up to 30 coin effects, each adding 1 to the gold label when it arrives. For example,
	/// 40 gives 30 coins.
	/// </summary>
	public void GetGold(int num)
	{
		if(isGetGold)return;
		isGetGold = true;
		
		
		int exceedNum = 0;
		if(num>30)
		{
			exceedNum = num - 30;
			num = 30;
		}
		
		string goldPath = Application.persistentDataPath+"/hGold.txt";
		string curGold = cameraController.ReadTXTFile(goldPath).Trim();
		
		//升高高度
		float topY = 0;
		// Same path rule as the stars, but with lower end heights (155 and 80) and a stagger
		// starting at 0.05 s.
		if(mainCamera.transform.localPosition.y<168)
			topY = 155;
		else
			topY = 80;
		
		float allTime = 0.05f;
		
		for(int i=0;i<num;++i)
		{
			int rand1 = UnityEngine.Random.Range(-16,26);
			int rand2 = UnityEngine.Random.Range(70,90);
			int rand3 = UnityEngine.Random.Range(100,175);
			int rand4 = UnityEngine.Random.Range(50,135);
			int rand5 = UnityEngine.Random.Range(5,55);
			
			float time = 1.5f + allTime;
			int speedRand = UnityEngine.Random.Range(1,10);
			if(speedRand==1)time += 0.01f;
			if(speedRand==2)time += 0.1f;
			if(speedRand==3)time += 0.2f;
			if(speedRand==4)time += 0.3f;
			if(speedRand==5)time += 0.4f;
			if(speedRand==6)time += 0.5f;
			if(speedRand==7)time += 0.55f;
			if(speedRand==8)time += 0.6f;
			if(speedRand==9)time += 0.63f;
			
			GameObject goldSpr = (GameObject)Resources.Load("Prefabs/gold02");
			GameObject newgold = NGUITools.AddChild(root,goldSpr);
			

			float ptx = this.transform.localPosition.x+rand1;
			float pty = this.transform.localPosition.y+rand2;

			//把z轴的位置设为固定值
			int ptz = 200;
			newgold.transform.localPosition = new Vector3(ptx,pty,ptz);
			
			//星星的旋转根据镜头的旋转变化
			//开始让旋转同步一下
			float angX = mainCamera.transform.localRotation.x;
			Quaternion rot = newgold.transform.rotation;
			rot.x = (float)angX;
			newgold.transform.rotation = rot;

			//设定路径
			Vector3[] goldMovePath = new Vector3[3];
			Vector3 goldPos1 = new Vector3(this.transform.localPosition.x+rand1,this.transform.localPosition.y+rand2,200);
			Vector3 goldPos2 = new Vector3(this.transform.localPosition.x-rand3,this.transform.localPosition.y+rand4,200);
			Vector3 goldPos3 = new Vector3(-405-rand5,mainCamera.transform.localPosition.y+topY,200);
			goldMovePath[0] = goldPos1;
			goldMovePath[1] = goldPos2;
			goldMovePath[2] = goldPos3;

			iTween.MoveTo(newgold, iTween.Hash("delay",allTime,"time",time,"looktime",1.0f,"movetopath",false,"islocal",true,"path",goldMovePath,"orienttopath",false,"easeType","easeOutSine","oncomplete","GetGoldEnd","oncompletetarget",this.gameObject,"oncompleteparams",newgold));
			
			allTime += 0.02f;
			int randTime = UnityEngine.Random.Range(1,7);
			if(randTime==1)allTime += 0.005f;
			if(randTime==2)allTime += 0.01f;
			if(randTime==3)allTime += 0.015f;
			if(randTime==4)allTime += 0.02f;
			if(randTime==5)allTime += 0.03f;
			if(randTime==6)allTime += 0.1f;
		}
	}
	
	/// <summary>
	/// Handles each arriving star: plays its sound and adds 1 point, ×3 on type 1 and ×2 on type 2,
	/// based on boxTypeIndex at arrival. It then hides the star and destroys it after 3 s.
	/// </summary>
	public void GetStarEnd(GameObject gold)
	{
		gold.audio.Play();
		UISprite curSpr = gold.GetComponent(typeof(UISprite)) as UISprite;
		//基本加1分
		int toGold = 1;
		if(boxTypeIndex==1)toGold *= 3;
		if(boxTypeIndex==2)toGold *= 2;
		cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+toGold)+"";
		
		curSpr.alpha = 0;
        UnityEngine.Object.Destroy(gold,3);
	}
	
	/// <summary>
	/// Handles each arriving coin: plays its sound, adds 1 to the gold label, hides the coin and
	/// destroys it after 3 s.
	/// </summary>
	public void GetGoldEnd(GameObject gold)
	{
		gold.audio.Play();
		UISprite curSpr = gold.GetComponent(typeof(UISprite)) as UISprite;
		cameraController.getGoldLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getGoldLabel.GetComponent<UILabel>().text.Trim())+1)+"";
		
		curSpr.alpha = 0;
        UnityEngine.Object.Destroy(gold,3);
	}
	
	/// <summary>
	/// Runs once per accepted landing. It hands this box and its predecessor to the camera, scrolls
	/// the view, resolves special types, grants rewards, updates the saved records and queues the
	/// award sprites.
	/// </summary>
	public void Success()
	{		
		//缓存最后一个箱子，以防最后一个箱子移动位置的时候，原来的箱子没法删除旧的连接，让原来的箱子跟着移动了
		cameraController.lastDropBox = this.gameObject;

		cameraController.previousDropBox = previousBox;
		//修正位置
		coordinator2.GetComponent<CoorDinator>().FixPos();


		// The camera rises so its y sits 550 above this box. Backgrounds move a fraction of the
		// same distance: water and sky 1/1.3 (all of it from box 260), the left scenery 1/1.8, the
		// boat 1/3. For example, a 130 rise moves them 100, about 72 and about 43.
		if(!stopCamera)
		{
			//出现的新的筐子不遮挡最上面的筐子
			float spaceY = this.transform.localPosition.y+550-mainCamera.transform.localPosition.y;
			iTween.MoveTo(mainCamera, iTween.Hash("delay",0.1f,"time",0.5f,"y",this.transform.localPosition.y+550,"islocal",true,"easeType","linear"));

			//背景同步移动
			float toY2 = spaceY/1.3f;
			if(boxIndex>=260)toY2=spaceY;
			iTween.MoveTo(waterAndSky, iTween.Hash("delay",0.1f,"time",0.5f,"y",waterAndSky.transform.localPosition.y+toY2,"islocal",true,"easeType","linear"));
			float toY3 = spaceY/1.8f;
			iTween.MoveTo(mTLeft, iTween.Hash("delay",0.1f,"time",0.5f,"y",mTLeft.transform.localPosition.y+toY3,"islocal",true,"easeType","linear"));
			float toY4 = spaceY/3;
			iTween.MoveTo(boatFram, iTween.Hash("delay",0.1f,"time",0.5f,"y",boatFram.transform.localPosition.y+toY4,"islocal",true,"easeType","linear"));	
		}
		UISprite curCol = boomSmoke.GetComponent(typeof(UISprite)) as UISprite;
		UISpriteAnimation curAni = boomSmoke.GetComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
		AudioClip boomClip =  Resources.Load("Sound/boom2") as AudioClip;
		
		//任意色箱子变为上一个箱子的颜色
		if(boxTypeIndex==7 && previousBox!=null)
		{
			boomSmoke.transform.parent = this.gameObject.transform;

			int objX = 0;
			float objY = 2.35f;
			int objZ = -2;
			boomSmoke.transform.localPosition = new Vector3(objX,objY,objZ);
			
			curCol.alpha = 1;

			if(curAni != null)
				UnityEngine.Object.Destroy(curAni);

			curAni = boomSmoke.AddComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
			curAni.framesPerSecond = 15;
			curAni.loop = false;

			cameraController.audioSource1.clip = boomClip;
			cameraController.audioSource1.Play();

			Invoke("HideBoomSmoke",0.5f);
			
			BoxController previousBoxScript = previousBox.GetComponent(typeof(BoxController)) as BoxController;
			boxTypeIndex = previousBoxScript.boxTypeIndex;
			gameObject.renderer.material = previousBox.renderer.material;
		}
		
		//向3块金色箱子提供材质
		if(boxTypeIndex==13)
		{//如果当前箱子是“重新随机箱子的颜色”箱子
			int randNum = UnityEngine.Random.Range(1,4);
			boomSmoke.transform.parent = this.gameObject.transform;

			int objX = 0;
			float objY = 2.35f;
			int objZ = -2;
			boomSmoke.transform.localPosition = new Vector3(objX,objY,objZ);
			
			curCol.alpha = 1;

			if(curAni != null)
				UnityEngine.Object.Destroy(curAni);

			curAni = boomSmoke.AddComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
			curAni.framesPerSecond = 15;
			curAni.loop = false;

			cameraController.audioSource1.clip = boomClip;
			cameraController.audioSource1.Play();

			Invoke("HideBoomSmoke",0.5f);
			
			Material newMaterial1 = Resources.Load("Models/Materials/MaterialBox5") as Material;
			Material newMaterial2 = Resources.Load("Models/Materials/MaterialBox4") as Material;
			Material newMaterial3 = Resources.Load("Models/Materials/MaterialBox3") as Material;
			
			if(randNum==1)
			{
				boxTypeIndex = 5;
				gameObject.renderer.material = newMaterial1;
			}
			
			if(randNum==2)
			{
				boxTypeIndex = 4;
				gameObject.renderer.material = newMaterial2;
			}
			
			if(randNum==3)
			{
				boxTypeIndex = 3;
				gameObject.renderer.material = newMaterial3;
			}
			GetGold(randNum*10);
		}
		
		// Integer division: box 7 gets 3 stars (the minimum), box 25 gets 6, and box 47 gets 12,
		// of which GetStar spawns 10.
		int starNum = (boxIndex/10) * 3;
		if(starNum<3)starNum = 3;
		// Checked after the type 13 conversion, so a converted box (now 3, 4 or 5) earns no stars
		// either.
		if(boxTypeIndex!=13 && boxTypeIndex!=3 && boxTypeIndex!=4 && boxTypeIndex!=5 && boxTypeIndex!=17 && boxTypeIndex!=16)
			GetStar(starNum);//箱子结算后获得星星，会发射光球往上飙
		
		//金属箱子
		if(boxTypeIndex==17)
		{
			GetGold(3);
			isGetStar = true;
		}
		
		//Heart箱子
		if(boxTypeIndex==16)
		{
			GetHeart(1);
		}
		
		//记录高度
		string heightPath = Application.persistentDataPath+"/height.txt";
		string curH = cameraController.ReadTXTFile(heightPath);
		if(curH.Trim()==String.Empty)
		{
			cameraController.WriteTXTFile(heightPath,"-381");
			curH = "-381";
		}
		float hh = float.Parse(curH);
		if(this.gameObject.transform.localPosition.y>hh)
		{
			cameraController.WriteTXTFile(heightPath,this.gameObject.transform.localPosition.y+"");
		}
		
		Invoke("ChangeFlowNumber",0.6f);
		
		//计算完美度
		int perfect = 0;
		string perfect1 = "";
		string perfect2 = "";
		string perfect3 = "";
		string perfect4 = "";
		string perfect5 = "";
		if(previousBox!=null)
		{//如果不是第一个箱子
			// Counts as accurate when the box lands within 2 units of the previous box's x.
			if(Mathf.Abs(previousBox.transform.localPosition.x - this.transform.localPosition.x)<2)
			{
				perfect++;
				if(perfect==1)perfect1 = "accurate";
				if(perfect==2)perfect2 = "accurate";
				if(perfect==3)perfect3 = "accurate";
				if(perfect==4)perfect4 = "accurate";
				if(perfect==5)perfect5 = "accurate";
			}
			
			// A streak of exactly 10 landed boxes earns breakspeed and resets the counter.
			if(cameraController.continuation==10)
			{
				perfect++;
				cameraController.continuation=0;
				if(perfect==1)perfect1 = "breakspeed";
				if(perfect==2)perfect2 = "breakspeed";
				if(perfect==3)perfect3 = "breakspeed";
				if(perfect==4)perfect4 = "breakspeed";
				if(perfect==5)perfect5 = "breakspeed";
			}
			
			//对比前8个箱子的颜色，所以需要检测索引-8开始的箱子
			string sameTag = "";
			int sameColor = 1;
			for(int i=boxIndex-1;i>boxIndex-9;--i)
			{//从前一个箱子开始倒数检测箱子类别
				if(i<=0)
				{//让数据至少从第一个索引开始取即可
					break;
				}
				
				string backNum = "box__"+i;
				BoxController lastScript = GameObject.Find(backNum).GetComponent(typeof(BoxController)) as BoxController;
				if(lastScript!=null)
					if(boxTypeIndex==lastScript.boxTypeIndex)
						sameColor++;
					else{
						break;
					}
			}
			
			//分数相同的字句
			string sameScoreText = "";
			//连续3个以上相同的箱子
			if(sameColor >= 3)
			{
				perfect++;
				if(sameColor>=3)sameScoreText = "same3";
				if(sameColor>=6)sameScoreText = "same6";
				if(sameColor>=9)sameScoreText = "same9";
				if(perfect==1)perfect1 = sameScoreText;
				if(perfect==2)perfect2 = sameScoreText;
				if(perfect==3)perfect3 = sameScoreText;
				if(perfect==4)perfect4 = sameScoreText;
				if(perfect==5)perfect5 = sameScoreText;
				
				string pathSame = Application.persistentDataPath+"/reward/threeBox_"+cameraController.nowDate+".txt";
				cameraController.WriteTXTFile(pathSame,"3");
			}
			
			// careful is awarded for landing outside the inner ranges: ±36.5 around the first box
			// or ±21.5 around the previous box at scale 150. Landings accepted between 21.5 and
			// 31.5 off the previous box always qualify.
			float deltaX = this.gameObject.transform.localScale.x/2 - 2;
			float fMinX = cameraController.firstBox.transform.localPosition.x - (deltaX)/2;
			float fMaxX = cameraController.firstBox.transform.localPosition.x + (deltaX)/2;
			float bMinX = previousBox.transform.localPosition.x - (deltaX)/2 + 15;
			float bMaxX = previousBox.transform.localPosition.x + (deltaX)/2 - 15;

			if(this.transform.localPosition.x < fMinX ||this.transform.localPosition.x > fMaxX || this.transform.localPosition.x < bMinX || this.transform.localPosition.x > bMaxX)
			{//如果箱子挨着边缘成功摆放，则增加完美度
				perfect++;
				if(perfect==1)perfect1 = "careful";
				if(perfect==2)perfect2 = "careful";
				if(perfect==3)perfect3 = "careful";
				if(perfect==4)perfect4 = "careful";
				if(perfect==5)perfect5 = "careful";
			}
			
			//判断是否是最高纪录
			string flowPath = Application.persistentDataPath+"/flow.txt";
			string curFl = cameraController.ReadTXTFile(flowPath);
			if(curFl.Trim()==String.Empty)
			{
				cameraController.WriteTXTFile(flowPath,"1");
				curFl = "1";
			}
			float hh2 = Int32.Parse(curFl);
			
			if(boxIndex>hh2)
			{
				cameraController.WriteTXTFile(flowPath,this.boxIndex+"");
				if(!cameraController.showHeightFlow && boxIndex>15)
				{
					cameraController.showHeightFlow = true;
					perfect++;
					if(perfect==1)perfect1 = "newmark";
					if(perfect==2)perfect2 = "newmark";
					if(perfect==3)perfect3 = "newmark";
					if(perfect==4)perfect4 = "newmark";
					if(perfect==5)perfect5 = "newmark";
				}
				
				cameraController.balanceResult = 1;
			}
			
			// Milestone awards at exactly boxes 20, 50, 100 and 200.
			if(boxIndex==20)
			{//当记录刚好等于20的时候
				perfect++;
				if(perfect==1)perfect1 = "fantastic";
				if(perfect==2)perfect2 = "fantastic";
				if(perfect==3)perfect3 = "fantastic";
				if(perfect==4)perfect4 = "fantastic";
				if(perfect==5)perfect5 = "fantastic";
			}
			
			if(boxIndex==50)
			{
				perfect++;
				if(perfect==1)perfect1 = "wonderful";
				if(perfect==2)perfect2 = "wonderful";
				if(perfect==3)perfect3 = "wonderful";
				if(perfect==4)perfect4 = "wonderful";
				if(perfect==5)perfect5 = "wonderful";
			}
			
			if(boxIndex==100)
			{
				perfect++;
				if(perfect==1)perfect1 = "amazing";
				if(perfect==2)perfect2 = "amazing";
				if(perfect==3)perfect3 = "amazing";
				if(perfect==4)perfect4 = "amazing";
				if(perfect==5)perfect5 = "amazing";
			}
			
			if(boxIndex==200)
			{
				perfect++;
				if(perfect==1)perfect1 = "nothuman";
				if(perfect==2)perfect2 = "nothuman";
				if(perfect==3)perfect3 = "nothuman";
				if(perfect==4)perfect4 = "nothuman";
				if(perfect==5)perfect5 = "nothuman";
			}
		}
		
		//显示获得的奖励提示
		if(perfect1 != String.Empty)
		{
			cameraController.amazingSprite01.GetComponent<UISprite>().spriteName = perfect1;
			
			//每个控件恢复成原始极其很小的状态
			cameraController.amazingSprite01.transform.localScale = new Vector3(0,0,cameraController.amazingSprite01.transform.localScale.z);
			
			TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite01, 0.05f, 1);
			ta.from = 0;
			
			float ptx = this.gameObject.transform.localPosition.x-200;
			float pty = this.gameObject.transform.localPosition.y+400;
			cameraController.amazingSprite01.transform.localPosition = new Vector3(ptx,pty,cameraController.amazingSprite01.transform.localPosition.z);
			
			iTween.ScaleTo(cameraController.amazingSprite01, iTween.Hash("time",0.5f,"x",1.2f,"y",1.2f,"islocal",true,"delay",0.3f,"easeType","easeOutElastic","oncomplete","ShowAmazingEnd01","oncompletetarget",this.gameObject));
			
			cameraController.amazingSprite01.audio.Play();
		}
		
		if(perfect2 != String.Empty)
		{
			cameraController.amazingSprite02.GetComponent<UISprite>().spriteName = perfect2;

			//每个控件恢复成原始极其很小的状态
			cameraController.amazingSprite02.transform.localScale = new Vector3(0,0,cameraController.amazingSprite02.transform.localScale.z);

			TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite02, 0.05f, 1);
			ta.from = 0;
			
			float ptx = this.gameObject.transform.localPosition.x-200;
			float pty = this.gameObject.transform.localPosition.y+150;
			cameraController.amazingSprite02.transform.localPosition = new Vector3(ptx,pty,cameraController.amazingSprite02.transform.localPosition.z);

			iTween.ScaleTo(cameraController.amazingSprite02, iTween.Hash("time",0.5f,"x",1.2f,"y",1.2f,"islocal",true,"delay",0.4f,"easeType","easeOutElastic","oncomplete","ShowAmazingEnd02","oncompletetarget",this.gameObject));
		}
		
		if(perfect3 != String.Empty)
		{
			
			cameraController.amazingSprite03.GetComponent<UISprite>().spriteName = perfect3;
			
			//每个控件恢复成原始极其很小的状态
			cameraController.amazingSprite03.transform.localScale = new Vector3(0,0,cameraController.amazingSprite03.transform.localScale.z);

			TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite03, 0.05f, 1);
			ta.from = 0;
			
			float ptx = this.gameObject.transform.localPosition.x+200;
			float pty = this.gameObject.transform.localPosition.y+500;
			cameraController.amazingSprite03.transform.localPosition = new Vector3(ptx,pty,cameraController.amazingSprite03.transform.localPosition.z);

			iTween.ScaleTo(cameraController.amazingSprite03, iTween.Hash("time",0.5f,"x",1.2f,"y",1.2f,"islocal",true,"delay",0.5f,"easeType","easeOutElastic","oncomplete","ShowAmazingEnd03","oncompletetarget",this.gameObject));
		}
		
		if(perfect4 != String.Empty)
		{
			cameraController.amazingSprite04.GetComponent<UISprite>().spriteName = perfect4;

			//每个控件恢复成原始极其很小的状态
			cameraController.amazingSprite04.transform.localScale = new Vector3(0,0,cameraController.amazingSprite04.transform.localScale.z);

			TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite04, 0.05f, 1);
			ta.from = 0;

			float ptx = this.gameObject.transform.localPosition.x+200;
			float pty = this.gameObject.transform.localPosition.y+250;
			cameraController.amazingSprite04.transform.localPosition = new Vector3(ptx,pty,cameraController.amazingSprite04.transform.localPosition.z);

			iTween.ScaleTo(cameraController.amazingSprite04, iTween.Hash("time",0.5f,"x",1.2f,"y",1.2f,"islocal",true,"delay",0.6f,"easeType","easeOutElastic","oncomplete","ShowAmazingEnd04","oncompletetarget",this.gameObject));
		}
		
		if(perfect5 != String.Empty)
		{
			cameraController.amazingSprite05.GetComponent<UISprite>().spriteName = perfect5;
			//每个控件恢复成原始极其很小的状态
			cameraController.amazingSprite05.transform.localScale = new Vector3(0,0,cameraController.amazingSprite05.transform.localScale.z);

			TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite05, 0.05f, 1);
			ta.from = 0;
			
			float ptx = this.gameObject.transform.localPosition.x+50;
			float pty = this.gameObject.transform.localPosition.y+50;
			cameraController.amazingSprite05.transform.localPosition = new Vector3(ptx,pty,cameraController.amazingSprite05.transform.localPosition.z);

			iTween.ScaleTo(cameraController.amazingSprite05, iTween.Hash("time",0.5f,"x",1.2f,"y",1.2f,"islocal",true,"delay",0.7f,"easeType","easeOutElastic","oncomplete","ShowAmazingEnd05","oncompletetarget",this.gameObject));
		}
		
		//记录达到20层和50层的奖励
		if(boxIndex==20)
		{
			string pathAdd = Application.persistentDataPath+"/reward/twentyFlow_"+cameraController.nowDate+".txt";
			cameraController.WriteTXTFile(pathAdd,"20");
		}
		
		if(boxIndex==50)
		{
			string pathAdd = Application.persistentDataPath+"/reward/fiftyFlow_"+cameraController.nowDate+".txt";
			cameraController.WriteTXTFile(pathAdd,"50");
		}
	}
	
	/// <summary>
	/// Reads the slot's sprite name at fade-out time and adds its bonus: accurate, breakman,
	/// careful and fantastic add 5; breakspeed, newmark and same3 add 10; amazing adds 20; same6
	/// adds 25; same9 adds 45; nothuman adds 50. Other names, such as wonderful, add nothing.
	/// </summary>
	public void GetExtScore(int spriteIndex)
	{
		GameObject curSpr = null;
		if(spriteIndex==1)curSpr=cameraController.amazingSprite01;
		if(spriteIndex==2)curSpr=cameraController.amazingSprite02;
		if(spriteIndex==3)curSpr=cameraController.amazingSprite03;
		if(spriteIndex==4)curSpr=cameraController.amazingSprite04;
		if(spriteIndex==5)curSpr=cameraController.amazingSprite05;
		
		if(curSpr!=null)
		{
			if(curSpr.GetComponent<UISprite>().spriteName=="accurate")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+5)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="amazing")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+20)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="breakman")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+5)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="breakspeed")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+10)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="careful")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+5)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="fantastic")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+5)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="newmark")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+10)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="nothuman")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+50)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="same3")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+10)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="same6")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+25)+"";
			if(curSpr.GetComponent<UISprite>().spriteName=="same9")
				cameraController.getScoreLabel.GetComponent<UILabel>().text = (Int32.Parse(cameraController.getScoreLabel.GetComponent<UILabel>().text.Trim())+45)+"";
		}
	}
	
	/// <summary>
	/// Keeps the award on screen for 0.7 s after it finishes growing.
	/// </summary>
	public void ShowAmazingEnd01()
	{
		Invoke("HideAmazing01",0.7f);
	}
	/// <summary>
	/// Fades the award out over 0.3 s and adds its bonus through GetExtScore; the other four slots
	/// follow the same pattern.
	/// </summary>
	public void HideAmazing01()
	{
		TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite01, 0.3f, 0);
		ta.from = 1;
		
		GetExtScore(1);
	}
	
	public void ShowAmazingEnd02()
	{
		Invoke("HideAmazing02",0.7f);
	}
	public void HideAmazing02()
	{
		TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite02, 0.3f, 0);
		ta.from = 1;
		
		GetExtScore(2);
	}
	
	public void ShowAmazingEnd03()
	{
		Invoke("HideAmazing03",0.7f);
	}
	public void HideAmazing03()
	{
		TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite03, 0.3f, 0);
		ta.from = 1;
		
		GetExtScore(3);
	}
	
	public void ShowAmazingEnd04()
	{
		Invoke("HideAmazing04",0.7f);
	}
	public void HideAmazing04()
	{
		TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite04, 0.3f, 0);
		ta.from = 1;
		
		GetExtScore(4);
	}
	
	public void ShowAmazingEnd05()
	{
		Invoke("HideAmazing05",0.7f);
	}
	
	public void HideAmazing05()
	{
		TweenAlpha ta = TweenAlpha.Begin(cameraController.amazingSprite05, 0.3f, 0);
		ta.from = 1;
		
		GetExtScore(5);
	}

	//更新层数的显示
	public void ChangeFlowNumber(){
		GameObject scoreLabel000 = GameObject.Find("FlowNumber000");
		GameObject scoreLabel00 = GameObject.Find("FlowNumber00");
		GameObject scoreLabel0 = GameObject.Find("FlowNumber0");
		UISprite sscoreLabel000 = GameObject.Find("FlowNumber000").GetComponent(typeof(UISprite)) as UISprite;
		UISprite sscoreLabel00 = GameObject.Find("FlowNumber00").GetComponent(typeof(UISprite)) as UISprite;
		UISprite sscoreLabel0 = GameObject.Find("FlowNumber0").GetComponent(typeof(UISprite)) as UISprite;
		
		GameObject failLabel000 = GameObject.Find("FailFlowNumber000");
		GameObject failLabel00 = GameObject.Find("FailFlowNumber00");
		GameObject failLabel0 = GameObject.Find("FailFlowNumber0");
		UISprite failSprite000 = GameObject.Find("FailFlowNumber000").GetComponent(typeof(UISprite)) as UISprite;
		UISprite failSprite00 = GameObject.Find("FailFlowNumber00").GetComponent(typeof(UISprite)) as UISprite;
		UISprite failSprite0 = GameObject.Find("FailFlowNumber0").GetComponent(typeof(UISprite)) as UISprite;
		
		GameObject successLabel000 = GameObject.Find("SuccessFlowNumber000");
		GameObject successLabel00 = GameObject.Find("SuccessFlowNumber00");
		GameObject successLabel0 = GameObject.Find("SuccessFlowNumber0");
		UISprite successSprite000 = GameObject.Find("SuccessFlowNumber000").GetComponent(typeof(UISprite)) as UISprite;
		UISprite successSprite00 = GameObject.Find("SuccessFlowNumber00").GetComponent(typeof(UISprite)) as UISprite;
		UISprite successSprite0 = GameObject.Find("SuccessFlowNumber0").GetComponent(typeof(UISprite)) as UISprite;
		
		if(boxIndex<100){
			sscoreLabel000.alpha = 0;
			sscoreLabel000.spriteName = "0";
		}else{
			sscoreLabel000.alpha = 1;
		}
		
		if(boxIndex<10){
			sscoreLabel00.alpha = 0;
			sscoreLabel00.spriteName = "0";
		}else{
			sscoreLabel00.alpha = 1;
		}
		sscoreLabel0.alpha = 1;
		
		string flowNum = ""+boxIndex;
		string num1 = "0";
		string num2 = "0";
		string num3 = "0";
		// Zero-pads to three characters: 7 becomes "007" and 42 becomes "042".
		if(flowNum.Length == 1) flowNum = "00" + flowNum;
		if(flowNum.Length == 2) flowNum = "0" + flowNum;
		
		char[] tempCharArray = flowNum.ToCharArray();
		num1 = tempCharArray.GetValue (0).ToString ();
		num2 = tempCharArray.GetValue (1).ToString ();
		num3 = tempCharArray.GetValue (2).ToString ();
		
		// Only digits that changed bounce: each is placed higher (50, 60 or 70) and springs back
		// to its rest y (0, 10 or 20) over 0.3 s.
		if(sscoreLabel0.spriteName != num3)
		{
			sscoreLabel0.spriteName = num3;
			int newY = 50;
			scoreLabel0.transform.localPosition = new Vector3(scoreLabel0.transform.localPosition.x,newY,scoreLabel0.transform.localPosition.z);
			iTween.MoveTo(scoreLabel0, iTween.Hash("delay",0f,"time",0.3f,"y",0,"islocal",true,"easeType","spring"));
		};
		if(sscoreLabel00.spriteName != num2)
		{
			sscoreLabel00.spriteName = num2;
			int newY = 60;
			scoreLabel00.transform.localPosition = new Vector3(scoreLabel00.transform.localPosition.x,newY,scoreLabel00.transform.localPosition.z);
			iTween.MoveTo(scoreLabel00, iTween.Hash("delay",0f,"time",0.3f,"y",10,"islocal",true,"easeType","spring"));
		};
		if(sscoreLabel000.spriteName != num1)
		{
			sscoreLabel000.spriteName = num1;
			int newY = 70;
			scoreLabel000.transform.localPosition = new Vector3(scoreLabel000.transform.localPosition.x,newY,scoreLabel000.transform.localPosition.z);
			iTween.MoveTo(scoreLabel000, iTween.Hash("delay",0f,"time",0.3f,"y",20,"islocal",true,"easeType","spring"));
		};
		
		failSprite000.spriteName = sscoreLabel000.spriteName;
		failSprite000.alpha = sscoreLabel000.alpha;
		successSprite000.spriteName = sscoreLabel000.spriteName;
		successSprite000.alpha = sscoreLabel000.alpha;
		
		failSprite00.spriteName = sscoreLabel00.spriteName;
		failSprite00.alpha = sscoreLabel00.alpha;
		successSprite00.spriteName = sscoreLabel00.spriteName;
		successSprite00.alpha = sscoreLabel00.alpha;
		
		failSprite0.spriteName = sscoreLabel0.spriteName;
		failSprite0.alpha = sscoreLabel0.alpha;
		successSprite0.spriteName = sscoreLabel0.spriteName;
		successSprite0.alpha = sscoreLabel0.alpha;
	}
	
	/// <summary>
	/// Marks the box as failed, plays a collapse suited to where it failed, and always ends by
	/// sending GameOver with this box to the Camera object.
	/// </summary>
	public void Fail()//失败废弃对象方法
	{
		boomSmoke.transform.parent = root.transform;
		
		isFail = true;
		BoxController previousBoxScript = null;
		if(previousBox!=null)
			previousBoxScript = previousBox.GetComponent(typeof(BoxController)) as BoxController;

		//倒的程度，值越大，上层的箱子落的距离越大
		float failValue = 7;
		if(boxIndex==1)failValue*=0.5f;
		if(boxIndex==2)failValue*=0.6f;
		if(boxIndex==4)failValue*=0.7f;
		if(boxIndex==5)failValue*=0.9f;
		
		//没有碰到其他筐子的筐子
		if(notCollision)
		{}else if(boxIndex==2 || boxIndex==3 || boxIndex==4)
		{
			//把第一个箱子的物理设定加上，要不会穿通地面
			if(cameraController.firstBox!=null)
			{
				// For boxes 2 to 4, the first box gets gravity back and its joint-free rotation,
				// and is given a torque that grows with the index: 2.5, 5 and 7.5.
				cameraController.firstBox.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezePositionZ;
				cameraController.firstBox.GetComponent<Rigidbody>().isKinematic = false;
				cameraController.firstBox.GetComponent<Rigidbody>().useGravity = true;
				
				if(boxIndex==2)
				{
					this.gameObject.GetComponent<Rigidbody>().AddForce(-2.5f,-0.005f,0,ForceMode.Impulse);
					cameraController.firstBox.GetComponent<Rigidbody>().AddTorque(0,0,2.5f,ForceMode.Impulse);
				}
				if(boxIndex==3)
				{
					this.gameObject.GetComponent<Rigidbody>().AddForce(-2.5f,-0.005f,0,ForceMode.Impulse);
					cameraController.firstBox.GetComponent<Rigidbody>().AddTorque(0,0,5,ForceMode.Impulse);
				}
				if(boxIndex==4)
				{
					this.gameObject.GetComponent<Rigidbody>().AddForce(-2.5f,-0.005f,0,ForceMode.Impulse);
					cameraController.firstBox.GetComponent<Rigidbody>().AddTorque(0,0,7.5f,ForceMode.Impulse);
				}
			}
		}else{
			//让上一个箱子的底座晃动
			if(cameraController.leftG > cameraController.rightG)
			{
				//如果左侧的箱子集中到左侧
				if(previousBoxScript!=null)
				{
					// Later boxes punch the previous box's base in the heavier window direction,
					// positive when leftG is larger, after making it kinematic so the punch is not
					// fought by physics.
					previousBoxScript.baseBox.GetComponent<Rigidbody>().isKinematic = true;
					previousBoxScript.baseBox.GetComponent<Rigidbody>().useGravity = false;
					
					iTween.PunchRotation(previousBoxScript.baseBox, iTween.Hash("time",2f,"z",failValue*1));
				}
			}else{
				//如果右侧的箱子集中到右侧
				if(previousBoxScript!=null)
				{
					previousBoxScript.baseBox.GetComponent<Rigidbody>().isKinematic = true;
					previousBoxScript.baseBox.GetComponent<Rigidbody>().useGravity = false;
					
					iTween.PunchRotation(previousBoxScript.baseBox, iTween.Hash("time",2f,"z",failValue*-1));
				}
			}
		}
		
		//结束游戏
		GameObject.Find("Camera").SendMessage("GameOver",this.gameObject);
	}
	
    public void FixedUpdate() {
    }
    
}
