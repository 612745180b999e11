/*
 * Places this object's x on the last dropped box, then clamps it into a series of windows around
 * earlier boxes. Start finds the camera's CameraController, whose lastDropBox and firstBox FixPos
 * reads. FixPos follows the BoxController previousBox links one and two steps back and narrows x
 * to each box's window, then to the first box's window, then nudges it 8 units. With no dropped
 * box it resets x to 0.
 */
using UnityEngine;

[System.Serializable]
public class CoorDinator  : MonoBehaviour
{
	
	public GameObject mainCamera;
	public CameraController cameraController;
	public BoxController lastDropBoxController;
	
	public virtual  void  Start ()
	{
		mainCamera = GameObject.Find("Camera");
		cameraController =mainCamera.GetComponent(typeof(CameraController)) as CameraController;		
	}
	
	public virtual  void  FixPos ()
	{
		if (cameraController.lastDropBox != null)
		{
			float curX = cameraController.lastDropBox.transform.localPosition.x;
			gameObject.transform.localPosition = new Vector3(curX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

			lastDropBoxController = cameraController.lastDropBox.GetComponent(typeof(BoxController)) as BoxController;		

			if (lastDropBoxController.previousBox != null)
			{
				// fixRange comes from the last box's width: a box 100 wide gives 100/2 - 2 = 48,
				// so the previous-box window is x ± 22 (48/2 minus 2).
				float fixRange = cameraController.lastDropBox.transform.localScale.x/2-2;
				GameObject fixBox = lastDropBoxController.previousBox;
				
				float preMinX = fixBox.transform.localPosition.x - fixRange/2 + 2;
				float preMaxX = fixBox.transform.localPosition.x + fixRange/2 -2;
				
				BoxController box =  fixBox.GetComponent(typeof(BoxController)) as BoxController;
				
				// Boxes of type 17 get a window 30 narrower: with fixRange 48 it is x ± ((48 -
				// 30)/2 - 2) = x ± 7.
				if (box.boxTypeIndex == 17)
				{
					preMinX =  fixBox.transform.localPosition.x - (fixRange-30)/2+ 2;
					preMaxX =  fixBox.transform.localPosition.x + (fixRange-30)/2- 2;
				}
				
				if (transform.localPosition.x < preMinX)
				transform.localPosition = new Vector3(preMinX, transform.localPosition.y, transform.localPosition.z);
				
				if (transform.localPosition.x > preMaxX)
				transform.localPosition = new Vector3(preMaxX, transform.localPosition.y, transform.localPosition.z);

				BoxController preBox = lastDropBoxController.previousBox.GetComponent(typeof(BoxController)) as BoxController;
				
				// The box two back gives a window of fixRange/2 - 6 on each side, which is x ± 18
				// when fixRange is 48.
				if (preBox != null && preBox.previousBox!=null)
				{
					float tmpMinX = preBox.previousBox.transform.localPosition.x - fixRange/2+6;
					float tmpMaxX = preBox.previousBox.transform.localPosition.x + fixRange/2-6;
					
					if (transform.localPosition.x < tmpMinX)
					transform.localPosition = new Vector3(tmpMinX, transform.localPosition.y, transform.localPosition.z);
					
					if (transform.localPosition.x > tmpMaxX)
					transform.localPosition = new Vector3(tmpMaxX, transform.localPosition.y, transform.localPosition.z);
				}
				
				
				// The first box's window is applied after the others, so it overrides them where
				// they disagree.
				float firstMinX = cameraController.firstBox.transform.localPosition.x - fixRange/2;
				float firstMaxX = cameraController.firstBox.transform.localPosition.x + fixRange/2;
				
				if (transform.localPosition.x < firstMinX)
				transform.localPosition = new Vector3(firstMinX, transform.localPosition.y, transform.localPosition.z);
				
				if (transform.localPosition.x > firstMaxX)
				transform.localPosition = new Vector3(firstMaxX, transform.localPosition.y, transform.localPosition.z);
				
				
				
				// An x below the first box moves up 8, but if that carries it past the first box
				// the next check moves it back: with the first box at 0, x -3 goes to 5 and then
				// back to -3. An x above the first box moves down 8 and may cross it.
				if (gameObject.transform.localPosition.x < cameraController.firstBox.transform.localPosition.x)
				{
				 	float tmpF = gameObject.transform.localPosition.x + 8;
				 	gameObject.transform.localPosition = new Vector3(tmpF, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
				}
				
				if (gameObject.transform.localPosition.x > cameraController.firstBox.transform.localPosition.x)
				{
				 	float tmpF1 = gameObject.transform.localPosition.x - 8;
				 	gameObject.transform.localPosition = new Vector3(tmpF1, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
				}
				 
			}
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(0, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
	}
}
