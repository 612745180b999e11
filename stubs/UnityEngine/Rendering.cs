// Stand-in for the Unity engine's rendering types that the scripts set or hand on (Camera,
// Renderer, Material, Shader, LayerMask): plain values, nothing is drawn.
namespace UnityEngine
{
	public enum DepthTextureMode { None = 0 }

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public DepthTextureMode depthTextureMode;
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public static class Shader
	{
		public static int globalMaximumLOD;
	}

	public static class LayerMask
	{
		// The scene has no named layers.
		public static int NameToLayer(string layerName) => -1;
	}
}
