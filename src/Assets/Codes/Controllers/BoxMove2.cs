/*
 * Runs the same crane-box cycle, and also names each box "box__" plus its index, sets arm speed
 * from the index, joints landed boxes to what they rest on, and reports failure to the camera with
 * a GameOver message. Start additionally calls CameraController.StartRecord each time a box
 * begins. Old boxes are locked by LockOldBox once a dropped box stops moving in Update, which also
 * raises the camera, the water and the boat frame. OnCollisionEnter can make a box the new
 * lastDropBox as soon as it lands on a recent box, before LastMoveEnd calls CheckSuccess.
 */
using UnityEngine;

[System.Serializable]
public class BoxMove2 : MonoBehaviour
{
	public int BoxIndex = 0;
	public int armPosX;
	public int armPosY;
	public bool canControll = false;
	public bool isDrop = false;
	/// <summary>
	/// Local x recorded on every collision, and again on the first frame after a drop in Update.
	/// </summary>
	public float dropX;
	public bool isHook = true;
	public float unHookTime;
	public bool isFail = false;
	public float dropTime;
	public string lastCollisionTag = string.Empty;
	/// <summary>
	/// Body that CheckSuccess joints this box to when the last hit was a Box.
	/// </summary>
	public GameObject lastCollisionObject;
	public bool getCoin = false; 
	public bool firstToLeft = false;
	public float firstToLeftV = 0;
	public bool firstToRight = false;
	public float firstToRightV = 0;
	public bool secondToLeft = false;
	public float secondToLeftV = 0;
	public bool secondToRight = false;
	public float secondToRightV = 0;
	/// <summary>
	/// Set once LastMoveEnd runs for a box that has not failed.
	/// </summary>
	public bool moveEnd = false;
	public virtual void Start()
	{
		GameObject mainCamera = GameObject.Find("Camera");	
		CameraController cameraScript = (CameraController)mainCamera.GetComponent(typeof(CameraController));
		if (BoxIndex==0)
		{
			GameObject[] boxList = GameObject.FindGameObjectsWithTag("Box");
			this.BoxIndex = boxList.Length;
			Debug.Log("dangqian : " + boxList.Length);			

			cameraScript.lastBoxIndex = this.BoxIndex;
			cameraScript.lastBox = this.gameObject;
			// This name lets CheckSuccess find the box just below by index with GameObject.Find.
			this.gameObject.name = "box__" + this.BoxIndex;
			if (cameraScript.lastDropBox == null)
			{
				Debug.Log("没有落地的箱子");
			}
		}
		
		GameObject arm = GameObject.Find("ArmASC");
		Vector3 armLocalPos = arm.transform.localPosition;
		armLocalPos.x = this.transform.localPosition.x;
		arm.transform.localPosition = armLocalPos;
		armLocalPos = arm.transform.localPosition;
		armLocalPos.y = this.transform.localPosition.y + 400;	
		arm.transform.localPosition = armLocalPos;
		
		this.armPosX = (int)arm.transform.localPosition.x;
		this.armPosY = (int)arm.transform.localPosition.y;

		this.gameObject.transform.parent = arm.transform;
		this.BoxStartMove();
		cameraScript.StartRecord();
	}
		
	public virtual void BoxStartMove()
	{
		canControll = false;
		GameObject arm = GameObject.Find("ArmASC");
		//BOX 拿取有难度
		float timeL = 1.2f;
		// Later assignments override earlier ones, so the smallest matching threshold wins.
		// Indexes 1–4 get 1.2 s, 5–9 get 1 s, 10–14 get 0.8 s, 15–19 get 0.6 s, and 20 and above
		// keep 1.2 s.
		if (this.BoxIndex < 20)
			timeL = 0.6f;
		if (this.BoxIndex < 15)
			timeL = 0.8f;
		if (this.BoxIndex < 10)
				timeL = 1f;
		if (this.BoxIndex < 5)
				timeL = 1.2f;
		
		iTween.MoveTo(arm, iTween.Hash("delay",0.5f,"time",timeL,"x",arm.transform.localPosition.x,"z",arm.transform.localPosition.z,"y",arm.transform.localPosition.y - 400,"islocal",true,"easeType","linear","oncomplete","FirstMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void FirstMoveEnd()
	{
		GameObject arm = GameObject.Find("ArmASC");
		canControll = true;
		iTween.MoveTo(arm, iTween.Hash("time",3.5f,"x",arm.transform.localPosition.x + 400,"z",arm.transform.localPosition.z,"y",arm.transform.localPosition.y,"islocal",true,"easeType","linear","oncomplete","SecondMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void SecondMoveEnd()
	{
		canControll = false;
		GameObject arm = GameObject.Find("ArmASC");
		// The return leg uses the same index-to-duration table as the descent in BoxStartMove.
		float timeL = 1.2f;
		if (this.BoxIndex < 20)
			timeL = 0.6f;
		if (this.BoxIndex < 15)
			timeL = 0.8f;
		if (this.BoxIndex < 10)
				timeL = 1f;
		if (this.BoxIndex < 5)
				timeL = 1.2f;
		
		iTween.MoveTo(arm, iTween.Hash("time",timeL,"x",arm.transform.localPosition.x,"z",arm.transform.localPosition.z,"y",this.armPosY,"islocal",true,"easeType","linear","oncomplete","LastMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void CreateNewBox()
	{
		GameObject armHand = GameObject.Find("HandASC");
		UISprite armHandSprite = (UISprite)armHand.GetComponent("UISprite");
		armHandSprite.spriteName = "ArmHand1";
		GameObject mainCamera = GameObject.Find("Camera");

		GameObject uiRoot = GameObject.Find("UIRoot");
		float posX = -160*(uiRoot.transform.localScale.x);
		GameObject newBox = (GameObject)(Object.Instantiate(Resources.Load("Prefabs/box01"), new Vector3(posX, 0, 0), new Quaternion(0, 0, 0, 0)));
		newBox.transform.parent = uiRoot.transform;
		Vector3 newLocalPos = newBox.transform.localPosition;
		newLocalPos.z = 272;
		newBox.transform.localPosition = newLocalPos;
		newBox.transform.localScale = new Vector3(150, 150, 150);
		newLocalPos = newBox.transform.localPosition;
		newLocalPos.y = mainCamera.transform.localPosition.y + 280;
		newBox.transform.localPosition = newLocalPos;
	
	}	
	public virtual void LockOldBox()
	{
		// Fully freezes the box three places below. Example: BoxIndex 5 locks box 2, while
		// BoxIndex 3 gives 0 and locks nothing.
		int lastBoxIndex = BoxIndex - 3;
		if (lastBoxIndex >= 1)
		{
			GameObject[] boxList = GameObject.FindGameObjectsWithTag("Box");
			foreach (GameObject box2 in boxList)
			{
				BoxMove2 boxMove = (BoxMove2)box2.GetComponent(typeof(BoxMove2));
				if (boxMove.BoxIndex == lastBoxIndex)
				{
					Debug.Log("lock box!!!!!!!!");
					box2.transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				}
			}
		}
	}
	
	public virtual void LastMoveEnd()
	{
		// Fail has already disabled this component and sent GameOver, so a failed box neither
		// judges again nor spawns a new one.
		if (this.isFail)
		{
			return;
		}
		moveEnd = true;
		canControll = false;
		Debug.Log("last move end");
		if (isDrop)
		{
			CheckSuccess();
			BoxMove2 boxMove = (BoxMove2)this.gameObject.GetComponent(typeof(BoxMove2));
			boxMove.enabled = false;
	 
		}
		else
		{
			this.gameObject.active = false;
			Object.Destroy(this.gameObject);
			this.CreateNewBox();			
		}
	}

	public virtual void CheckSuccess()
	{
		
		GameObject mainCamera = GameObject.Find("Camera");
		CameraController cameraScript = (CameraController)mainCamera.GetComponent(typeof(CameraController));
		if (cameraScript.lastDropBox==null)
		{
			if (this.lastCollisionTag=="Earth")
			{
				cameraScript.lastDropBox = this.gameObject;
				this.Success();
			}
			else
			{
				Debug.Log("f1--");
				this.Fail();
			}
		}
		else if (this.lastCollisionTag=="Box")
		{
			// The box below is found by name. If no object has that name, the drop counts as a
			// success, and lastDropBox is left to OnCollisionEnter.
			GameObject currentDrop = GameObject.Find("box__" + (this.BoxIndex - 1));
			if (currentDrop!=null)
			{
				if (this.transform.position.y > currentDrop.transform.position.y)
				{
					this.Success();
				}
				else
				{
					this.Fail();				
				}
			}
			else
			{
				this.Success();
			}
			
		}
		else
		{
			Debug.Log("f3--");
			this.Fail();
		}
		
		// Joints are added only for a successful landing. The Earth joint breaks above force 7.1
		// or torque 1.1, while the box joint keeps Unity's default unbreakable limits.
		if (isDrop&&!this.isFail)
		{
			
			if (lastCollisionTag=="Earth")
			{
				Debug.Log("add earth joint");
				GameObject main = GameObject.Find("EarthMain");
				FixedJoint fixedJoint = null;
				fixedJoint = (FixedJoint)this.gameObject.AddComponent(typeof(FixedJoint));
				fixedJoint.connectedBody = main.rigidbody;
				fixedJoint.enableCollision = true;
				fixedJoint.breakForce = 7.1f;
				fixedJoint.breakTorque = 1.1f;
			}
			
			if (lastCollisionTag=="Box")
			{
				Debug.Log("add joint");
				FixedJoint fixedJoint = null;
				fixedJoint = (FixedJoint)this.gameObject.AddComponent(typeof(FixedJoint));
				fixedJoint.connectedBody = lastCollisionObject.rigidbody;
				fixedJoint.enableCollision = true;
				
			}
			
		}
		
	}
	
	public virtual void Update()
	{
		GameObject armObject = GameObject.Find("ArmASC");
		if ((Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.JoystickButton0)))
		{
		 	if (canControll)
		 	{
				GameObject armHand = GameObject.Find("HandASC");
				UISprite armHandSprite = (UISprite)armHand.GetComponent("UISprite");
				if (armHandSprite.spriteName != "ArmHand2")
				{
					this.isHook =  false;
					iTween.Pause(armObject);
					armHandSprite.spriteName = "ArmHand2";
				}
				GameObject uiRoot = GameObject.Find("UIRoot");
				this.gameObject.transform.parent = uiRoot.transform;
				this.transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			}
		}
		
		if (!this.isHook)
		{
			if (this.unHookTime <= 0.4f)
			{		
				this.unHookTime += Time.deltaTime;
				if (this.unHookTime >= 0.4f)
				{
					iTween.Resume(armObject);
				}
			}
		}		
		
		GameObject mainCamera = GameObject.Find("Camera");
		CameraController cameraScript = (CameraController)mainCamera.GetComponent(typeof(CameraController));	
		if (cameraScript.lastDropBox!=null)
		{
			GameObject currentDrop = cameraScript.lastDropBox;
			if (this.transform.position.y<currentDrop.transform.position.y)
			{
				Fail();
			}
		}
		
		Vector3 vel = this.rigidbody.velocity;
			
		if (this.isDrop&&!this.isFail&&!this.getCoin)
		{
				// On the first frame after a drop, neither flag is set yet, so dropX is captured
				// here.
				if (!this.firstToLeft && !this.firstToRight)
				{
					this.firstToLeft = true;
					dropX = this.transform.localPosition.x;
				}
				
				if (this.transform.localPosition.x < dropX&&!this.firstToLeft)
					this.firstToLeft = true;
				
				// Settling here requires a horizontal velocity of exactly 0.
				if (vel.x == 0)
				{
					this.getCoin = true;
					this.LockOldBox();
					// Distance the camera will rise. The water rises half of it and the boat frame
					// a third. Example: box y 100 and camera y 400 move the camera to 700, the
					// water up by 150 and the boat up by 100.
					float cameraUpY = this.transform.localPosition.y + 600 - mainCamera.transform.localPosition.y;
					iTween.MoveTo(mainCamera, iTween.Hash("delay",0.1f,"time",0.5f,"y",this.transform.localPosition.y + 600,"islocal",true,"easeType","linear"));
					
					GameObject water = GameObject.Find("WaterAndSky");

					float waterUpY = cameraUpY/2;
					iTween.MoveTo(water, iTween.Hash("delay",0.1f,"time",0.5f,"y",water.transform.localPosition.y + waterUpY,"islocal",true,"easeType","linear"));

					GameObject boatFram = GameObject.Find("BoatFram");
					float boatFramUpY = cameraUpY/3;
					iTween.MoveTo(boatFram, iTween.Hash("delay",0.1f,"time",0.5f,"y",boatFram.transform.localPosition.y + boatFramUpY,"islocal",true,"easeType","linear"));
				}
		}
		
		
	}

	public virtual void FixedUpdate()
	{
	}
	
	public virtual void OnCollisionEnter(Collision collisionInfo)
	{
		// Collision callbacks still reach a disabled component, so hits after judging or failing
		// are ignored.
		BoxMove2 boxMove = (BoxMove2)this.gameObject.GetComponent(typeof(BoxMove2));
		if(!(boxMove.enabled))
		{
			return;
		}
		this.isDrop = true;
		dropX = this.transform.localPosition.x;
		lastCollisionTag = collisionInfo.collider.gameObject.tag;
		lastCollisionObject = collisionInfo.collider.gameObject;
		if (collisionInfo.collider.gameObject.tag=="EarthOther")
		{
			this.Fail();
		}
		
		if (collisionInfo.collider.gameObject.tag=="Box")
		{
			// Only a hit on a recent box qualifies. For BoxIndex 7 the threshold is 5, so hitting
			// box 6 counts and hitting box 5 does not.
			int lastBoxIndex = BoxIndex - 2;
			BoxMove2 boxMove2 = (BoxMove2)collisionInfo.collider.gameObject.GetComponent(typeof(BoxMove2));
			if (boxMove2.BoxIndex > lastBoxIndex)
			{
				// Replaces any FreezeAll from LockOldBox on both bodies, leaving them in the plane
				// with only Z rotation. This box becomes the new top at once.
				this.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				collisionInfo.collider.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				Debug.Log("解锁 " + collisionInfo.collider.gameObject.name);
				
				Debug.Log("解锁 self");
				GameObject mainCamera = GameObject.Find("Camera");
				CameraController cameraScript = (CameraController)mainCamera.GetComponent(typeof(CameraController));
				cameraScript.lastDropBox = this.gameObject;
			}
		}
		 	 
	}
	
	public virtual void Success()
	{
		this.isFail = false;
		this.CreateNewBox();
	}
	
	public virtual void Fail()
	{
		this.isFail = true;
		Debug.Log("Fail!!");
		BoxMove2 boxMove = (BoxMove2)this.gameObject.GetComponent(typeof(BoxMove2));
		boxMove.enabled = false;	
		
		GameObject mainCamera = GameObject.Find("Camera");
		// Passes the failing box to any GameOver receiver on the camera object.
		mainCamera.SendMessage("GameOver", this.gameObject);	
		

	}
	
}
