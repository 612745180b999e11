using System;

[Serializable]
public class BoxMove : UnityEngine.MonoBehaviour
{
	public int BoxIndex = 0;
	public int armPosX;
	public int armPosY;
	public bool canControll = false;
	public bool isDrop = false;
	public bool isHook = true;
	public float unHookTime;
	public bool isFail = false;
	public float dropTime;
	public string lastCollisionTag = string.Empty;
	public  bool getCoin = false; 
	
	public virtual void Start()
	{
		UnityEngine.GameObject mainCamera = UnityEngine.GameObject.Find("Camera");		
		if (BoxIndex==0)
		{
			UnityEngine.GameObject[] boxList = UnityEngine.GameObject.FindGameObjectsWithTag("Box");
			this.BoxIndex = boxList.Length;
			UnityEngine.Debug.Log("dangqian : " + boxList.Length);			
			CameraController cameraScript = (CameraController)mainCamera.GetComponent(typeof(CameraController));
			cameraScript.lastBoxIndex = this.BoxIndex;
			cameraScript.lastBox = this.gameObject;
			if (cameraScript.lastDropBox == null)
			{
				UnityEngine.Debug.Log("没有落地的箱子");
			}
		}
		
		UnityEngine.GameObject arm = UnityEngine.GameObject.Find("ArmASC");
		UnityEngine.Vector3 armLocalPos = arm.transform.localPosition;
		armLocalPos.x = this.transform.localPosition.x;
		arm.transform.localPosition = armLocalPos;
		armLocalPos = arm.transform.localPosition;
		armLocalPos.y = this.transform.localPosition.y + 390;	
		arm.transform.localPosition = armLocalPos;
		
		this.armPosX = (int)arm.transform.localPosition.x;
		this.armPosY = (int)arm.transform.localPosition.y;

		this.gameObject.transform.parent = arm.transform;
		this.BoxStartMove();
		
	}
		
	public virtual void BoxStartMove()
	{
		canControll = false;
		UnityEngine.GameObject arm = UnityEngine.GameObject.Find("ArmASC");
		
		iTween.MoveTo(arm, iTween.Hash("delay",0.5f,"time",1.2f,"x",arm.transform.localPosition.x,"z",arm.transform.localPosition.z,"y",arm.transform.localPosition.y - 400,"islocal",true,"easeType","linear","oncomplete","FirstMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void FirstMoveEnd()
	{
		UnityEngine.GameObject arm = UnityEngine.GameObject.Find("ArmASC");
		canControll = true;
		iTween.MoveTo(arm, iTween.Hash("time",3.5f,"x",arm.transform.localPosition.x + 400,"z",arm.transform.localPosition.z,"y",arm.transform.localPosition.y,"islocal",true,"easeType","linear","oncomplete","SecondMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void SecondMoveEnd()
	{
		canControll = false;
		UnityEngine.GameObject arm = UnityEngine.GameObject.Find("ArmASC");
		iTween.MoveTo(arm, iTween.Hash("time",1.2f,"x",arm.transform.localPosition.x,"z",arm.transform.localPosition.z,"y",this.armPosY,"islocal",true,"easeType","linear","oncomplete","LastMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void CreateNewBox()
	{
		UnityEngine.GameObject armHand = UnityEngine.GameObject.Find("HandASC");
		UISprite armHandSprite = (UISprite)armHand.GetComponent("UISprite");
		armHandSprite.spriteName = "ArmHand1";
		UnityEngine.GameObject mainCamera = UnityEngine.GameObject.Find("Camera");

		UnityEngine.GameObject uiRoot = UnityEngine.GameObject.Find("UIRoot");
		float posX = -160*(uiRoot.transform.localScale.x);
		UnityEngine.GameObject newBox = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/box01"), new UnityEngine.Vector3(posX, 0, 0), new UnityEngine.Quaternion(0, 0, 0, 0)));
		newBox.transform.parent = uiRoot.transform;
		UnityEngine.Vector3 newLocalPos = newBox.transform.localPosition;
		newLocalPos.z = 272;
		newBox.transform.localPosition = newLocalPos;
		newBox.transform.localScale = new UnityEngine.Vector3(140, 140, 140);
		
		newLocalPos = newBox.transform.localPosition;
		newLocalPos.y = mainCamera.transform.localPosition.y + 280;
		newBox.transform.localPosition = newLocalPos;
	
	}	


	public virtual void LastMoveEnd()
	{
		canControll = false;
		UnityEngine.Debug.Log("last move end");
		if (isDrop)
		{
			CheckSuccess();
			BoxMove boxMove = (BoxMove)this.gameObject.GetComponent(typeof(BoxMove));
			boxMove.enabled = false;
		}
		else
		{
			this.gameObject.active = false;
			UnityEngine.Object.Destroy(this.gameObject);
			this.CreateNewBox();			
		}
		int lastBoxIndex = BoxIndex - 4;
		if (lastBoxIndex >= 1)
		{
			UnityEngine.GameObject[] boxList = UnityEngine.GameObject.FindGameObjectsWithTag("Box");
			foreach (UnityEngine.GameObject box2 in boxList)
			{
				UnityEngine.Debug.Log(box2);
				BoxMove boxMove = (BoxMove)box2.GetComponent(typeof(BoxMove));
				UnityEngine.Debug.Log(boxMove);
				if (boxMove.BoxIndex == lastBoxIndex)
				{
					box2.transform.rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezeAll;
					
					UnityEngine.Quaternion rotation = box2.transform.localRotation;
					rotation.x = 0;
					box2.transform.localRotation = rotation;
					
					rotation = box2.transform.localRotation;
					rotation.y = 0;
					box2.transform.localRotation = rotation;
					
					rotation = box2.transform.localRotation;
					rotation.z = 0;
					box2.transform.localRotation = rotation;
				}
			}
		}
	}

	public virtual void CheckSuccess()
	{
		UnityEngine.GameObject mainCamera = UnityEngine.GameObject.Find("Camera");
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
				this.Fail();
			}
		}
		else if (this.lastCollisionTag=="Box")
		{
			UnityEngine.GameObject currentDrop = cameraScript.lastDropBox;
			if (this.transform.position.y > currentDrop.transform.position.y)
			{
				cameraScript.lastDropBox = this.gameObject;
				this.Success();
			}
			else
			{
				this.Fail();				
			}
			
		}
		else
		{
			this.Fail();
		}
		
	}
	
	public virtual void Update()
	{
		UnityEngine.GameObject armObject = UnityEngine.GameObject.Find("ArmASC");
		if ((UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.JoystickButton0)))
		{
		 	if (canControll)
		 	{
				UnityEngine.GameObject armHand = UnityEngine.GameObject.Find("HandASC");
				UISprite armHandSprite = (UISprite)armHand.GetComponent("UISprite");
				if (armHandSprite.spriteName != "ArmHand2")
				{
					this.isHook =  false;
					iTween.Pause(armObject);
					armHandSprite.spriteName = "ArmHand2";
				}
				UnityEngine.GameObject uiRoot = UnityEngine.GameObject.Find("UIRoot");
				this.gameObject.transform.parent = uiRoot.transform;
				this.transform.rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezePositionZ | UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY;
			}
		}
		
		if (!this.isHook)
		{
			if (this.unHookTime <= 0.4f)
			{		
				this.unHookTime += UnityEngine.Time.deltaTime;
				if (this.unHookTime >= 0.4f)
				{
					iTween.Resume(armObject);
				}
			}
		}		
		
		UnityEngine.GameObject mainCamera = UnityEngine.GameObject.Find("Camera");
		CameraController cameraScript = (CameraController)mainCamera.GetComponent(typeof(CameraController));	
		if (cameraScript.lastDropBox!=null)
		{
			UnityEngine.GameObject currentDrop = cameraScript.lastDropBox;
			if (this.transform.position.y<currentDrop.transform.position.y)
			{
				Fail();
			}
		}
		
		UnityEngine.Vector3 vel = this.rigidbody.velocity;
		
		if (this.isDrop&&!this.isFail&&!this.getCoin&&vel.x < 0.03f&&vel.x > -0.03f)
		{
			this.getCoin = true;
			iTween.MoveTo(mainCamera, iTween.Hash("delay",0.1f,"time",0.5f,"y",this.transform.localPosition.y + 600,"islocal",true,"easeType","linear"));
		}
		
		
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision collisionInfo)
	{
		BoxMove boxMove = (BoxMove)this.gameObject.GetComponent(typeof(BoxMove));
		if(!(boxMove.enabled))
		{
			return;
		}
		this.isDrop = true;
		lastCollisionTag = collisionInfo.collider.gameObject.tag;
		
		if (collisionInfo.collider.gameObject.tag=="EarthOther")
		{
			this.Fail();
		}
	}
	
	public virtual void Success()
	{
		this.isFail = false;
		UnityEngine.Debug.Log("Success!!");
		this.CreateNewBox();
	}
	
	public virtual void Fail()
	{
		this.isFail = true;
		UnityEngine.Debug.Log("Fail!!");
		BoxMove boxMove = (BoxMove)this.gameObject.GetComponent(typeof(BoxMove));
		boxMove.enabled = false;		
	}
	
}
