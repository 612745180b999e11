/*
 * Carries one box on a crane arm through a chain of tweened moves, lets the player drop it, then
 * judges where it landed. Start numbers the box from the count of Box-tagged objects, records it
 * on CameraController, parents it to ArmASC and starts the chain. iTween's oncomplete callbacks
 * then run FirstMoveEnd, SecondMoveEnd and LastMoveEnd in that order. Update handles the release
 * key, the short arm pause and the camera rise once the box settles, and OnCollisionEnter records
 * what the box hit. CameraController.lastDropBox is the shared marker for the current top of the
 * stack, which CheckSuccess and Update compare against.
 */
using UnityEngine;

[System.Serializable]
public class BoxMove : MonoBehaviour
{
	/// <summary>
	/// Zero means the box is not yet numbered, and Start replaces it with the number of Box-tagged
	/// objects at that moment. A nonzero value set beforehand is kept as is.
	/// </summary>
	public int BoxIndex = 0;
	public int armPosX;
	public int armPosY;
	public bool canControll = false;
	public bool isDrop = false;
	/// <summary>
	/// Update clears this when the box is released, then counts unHookTime up to 0.4 s before
	/// resuming the paused arm.
	/// </summary>
	public bool isHook = true;
	public float unHookTime;
	public bool isFail = false;
	public float dropTime;
	/// <summary>
	/// Tag of the most recent collider hit, read by CheckSuccess. While it is still empty, every
	/// branch of CheckSuccess ends in Fail.
	/// </summary>
	public string lastCollisionTag = string.Empty;
	/// <summary>
	/// Set once the dropped box has nearly stopped moving sideways, so the camera rise in Update
	/// runs only once per box.
	/// </summary>
	public  bool getCoin = false; 
	
	public virtual void Start()
	{
		GameObject mainCamera = GameObject.Find("Camera");		
		if (BoxIndex==0)
		{
			GameObject[] boxList = GameObject.FindGameObjectsWithTag("Box");
			this.BoxIndex = boxList.Length;
			Debug.Log("dangqian : " + boxList.Length);			
			CameraController cameraScript = (CameraController)mainCamera.GetComponent(typeof(CameraController));
			cameraScript.lastBoxIndex = this.BoxIndex;
			cameraScript.lastBox = this.gameObject;
			if (cameraScript.lastDropBox == null)
			{
				Debug.Log("没有落地的箱子");
			}
		}
		
		GameObject arm = GameObject.Find("ArmASC");
		Vector3 armLocalPos = arm.transform.localPosition;
		// localPosition returns a copy, so each axis is changed on a local Vector3 and written
		// back. The result puts the arm level with the box in x and 390 units above it.
		armLocalPos.x = this.transform.localPosition.x;
		arm.transform.localPosition = armLocalPos;
		armLocalPos = arm.transform.localPosition;
		armLocalPos.y = this.transform.localPosition.y + 390;	
		arm.transform.localPosition = armLocalPos;
		
		this.armPosX = (int)arm.transform.localPosition.x;
		this.armPosY = (int)arm.transform.localPosition.y;

		// Parented to the arm, the box follows every tween until Update reparents it to UIRoot on
		// release.
		this.gameObject.transform.parent = arm.transform;
		this.BoxStartMove();
		
	}
		
	public virtual void BoxStartMove()
	{
		canControll = false;
		GameObject arm = GameObject.Find("ArmASC");
		
		// First leg: after a 0.5 s delay the arm drops 400 local units in 1.2 s, then FirstMoveEnd
		// is called on this box.
		iTween.MoveTo(arm, iTween.Hash("delay",0.5f,"time",1.2f,"x",arm.transform.localPosition.x,"z",arm.transform.localPosition.z,"y",arm.transform.localPosition.y - 400,"islocal",true,"easeType","linear","oncomplete","FirstMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void FirstMoveEnd()
	{
		GameObject arm = GameObject.Find("ArmASC");
		// The player can release the box only during this 3.5 s sweep of 400 units to the right.
		// SecondMoveEnd closes that window.
		canControll = true;
		iTween.MoveTo(arm, iTween.Hash("time",3.5f,"x",arm.transform.localPosition.x + 400,"z",arm.transform.localPosition.z,"y",arm.transform.localPosition.y,"islocal",true,"easeType","linear","oncomplete","SecondMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void SecondMoveEnd()
	{
		canControll = false;
		GameObject arm = GameObject.Find("ArmASC");
		// Lifts the arm back to the height captured in Start, keeping the x reached by the sweep.
		iTween.MoveTo(arm, iTween.Hash("time",1.2f,"x",arm.transform.localPosition.x,"z",arm.transform.localPosition.z,"y",this.armPosY,"islocal",true,"easeType","linear","oncomplete","LastMoveEnd","oncompletetarget",this.gameObject));
	}
	
	public virtual void CreateNewBox()
	{
		GameObject armHand = GameObject.Find("HandASC");
		UISprite armHandSprite = (UISprite)armHand.GetComponent("UISprite");
		armHandSprite.spriteName = "ArmHand1";
		GameObject mainCamera = GameObject.Find("Camera");

		GameObject uiRoot = GameObject.Find("UIRoot");
		// Instantiate takes a world position, so the -160 offset is multiplied by UIRoot's x
		// scale.
		float posX = -160*(uiRoot.transform.localScale.x);
		GameObject newBox = (GameObject)(Object.Instantiate(Resources.Load("Prefabs/box01"), new Vector3(posX, 0, 0), new Quaternion(0, 0, 0, 0)));
		newBox.transform.parent = uiRoot.transform;
		Vector3 newLocalPos = newBox.transform.localPosition;
		newLocalPos.z = 272;
		newBox.transform.localPosition = newLocalPos;
		newBox.transform.localScale = new Vector3(140, 140, 140);
		
		newLocalPos = newBox.transform.localPosition;
		// The spawn height follows the camera, so a new box appears 280 units above the current
		// view however tall the stack is.
		newLocalPos.y = mainCamera.transform.localPosition.y + 280;
		newBox.transform.localPosition = newLocalPos;
	
	}	


	public virtual void LastMoveEnd()
	{
		canControll = false;
		Debug.Log("last move end");
		// isDrop is set only by OnCollisionEnter. A box that never touched anything is destroyed,
		// and the replacement box restarts the cycle from its own Start.
		if (isDrop)
		{
			CheckSuccess();
			BoxMove boxMove = (BoxMove)this.gameObject.GetComponent(typeof(BoxMove));
			// With this component disabled, Update stops and later OnCollisionEnter calls return
			// early, so the judged result stays fixed.
			boxMove.enabled = false;
		}
		else
		{
			this.gameObject.active = false;
			Object.Destroy(this.gameObject);
			this.CreateNewBox();			
		}
		// Freezes the box four places below this one. Example: BoxIndex 6 locks box 2, while
		// BoxIndex 4 gives 0 and locks nothing.
		int lastBoxIndex = BoxIndex - 4;
		if (lastBoxIndex >= 1)
		{
			GameObject[] boxList = GameObject.FindGameObjectsWithTag("Box");
			foreach (GameObject box2 in boxList)
			{
				Debug.Log(box2);
				BoxMove boxMove = (BoxMove)box2.GetComponent(typeof(BoxMove));
				Debug.Log(boxMove);
				if (boxMove.BoxIndex == lastBoxIndex)
				{
					box2.transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					
					// localRotation returns a copy, so each component is zeroed and written back
					// in turn.
					Quaternion rotation = box2.transform.localRotation;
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
		GameObject mainCamera = GameObject.Find("Camera");
		CameraController cameraScript = (CameraController)mainCamera.GetComponent(typeof(CameraController));
		// The first box to land must touch Earth. Every later box must hit a Box and end higher
		// than lastDropBox; for example, y 3.2 over a top box at 2.5 succeeds.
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
			GameObject currentDrop = cameraScript.lastDropBox;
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
		GameObject armObject = GameObject.Find("ArmASC");
		// While the key is held and control is open, the hand sprite check makes the pause happen
		// only on the first frame. The reparenting to UIRoot repeats every frame.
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
				// After release the box stays in its plane and can rotate only about Z.
				this.transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			}
		}
		
		if (!this.isHook)
		{
			// Once 0.4 s of frame time has built up, this condition turns false, so Resume runs
			// only once.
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
		// Checked every frame: any box that sinks below the current top box fails.
		if (cameraScript.lastDropBox!=null)
		{
			GameObject currentDrop = cameraScript.lastDropBox;
			if (this.transform.position.y<currentDrop.transform.position.y)
			{
				Fail();
			}
		}
		
		Vector3 vel = this.rigidbody.velocity;
		
		// The box counts as settled when its horizontal speed is within ±0.03. The camera is then
		// tweened to 600 units above it.
		if (this.isDrop&&!this.isFail&&!this.getCoin&&vel.x < 0.03f&&vel.x > -0.03f)
		{
			this.getCoin = true;
			iTween.MoveTo(mainCamera, iTween.Hash("delay",0.1f,"time",0.5f,"y",this.transform.localPosition.y + 600,"islocal",true,"easeType","linear"));
		}
		
		
	}
	
	public virtual void OnCollisionEnter(Collision collisionInfo)
	{
		// Unity still delivers collision callbacks to disabled components, so this check ignores
		// hits after judging.
		BoxMove boxMove = (BoxMove)this.gameObject.GetComponent(typeof(BoxMove));
		if(!(boxMove.enabled))
		{
			return;
		}
		this.isDrop = true;
		lastCollisionTag = collisionInfo.collider.gameObject.tag;
		
		// Touching EarthOther fails at once, whatever happens later.
		if (collisionInfo.collider.gameObject.tag=="EarthOther")
		{
			this.Fail();
		}
	}
	
	public virtual void Success()
	{
		this.isFail = false;
		Debug.Log("Success!!");
		// A new box is spawned only on success. Fail spawns nothing.
		this.CreateNewBox();
	}
	
	public virtual void Fail()
	{
		this.isFail = true;
		Debug.Log("Fail!!");
		BoxMove boxMove = (BoxMove)this.gameObject.GetComponent(typeof(BoxMove));
		boxMove.enabled = false;		
	}
	
}
