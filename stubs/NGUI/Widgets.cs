// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UIAtlas, UISpriteAnimation): the
// values the scripts set and the host shows. A widget is seen when its alpha and the alpha of
// every widget above it are over 0.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
	public int height;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIAtlas : UnityEngine.Object
{
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond;
	public bool loop = true;
}

public static class NGUITools
{
	// Clones the prefab under the parent, at local zero with scale one.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		// Unlike NGUI's AddChild, this does not give the child the parent's layer, and a null
		// parent throws here, where NGUI leaves the child unparented.
		GameObject child = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 1));
		child.name = prefab.name;
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(0, 0, 0);
		child.transform.localScale = new Vector3(1, 1, 1);
		return child;
	}
}
