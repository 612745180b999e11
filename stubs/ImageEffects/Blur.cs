// Stand-in for the Blur image effect of Unity's standard assets: a plain component, nothing is
// drawn.
public class Blur : UnityEngine.MonoBehaviour
{
}
