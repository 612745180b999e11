// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with only the members that src/ and host/ call. Written from how
// they are called; the frames that drive them are in Player.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be cloned here: any other Object fails the cast, while Unity also
		/// clones components and assets.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj) => Destroy(obj, 0);

		public static void Destroy(Object obj, float t)
		{
			if (Alive(obj)) Player.destroyQueue.Add((obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Player.objects.Add(this);
		}

		public bool active { get => activeSelf; set => activeSelf = value; }

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

		public Component AddComponent(Type type)
		{
			// No Awake or OnEnable runs here, unlike Unity, which calls them at once on an active
			// object; scripts get only Start, before their first Update.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		// Every script of the object gets the message, enabled or not.
		public void SendMessage(string methodName, object value)
		{
			// A method that no script has is skipped silently, where Unity's default logs an
			// error, and an inactive object still gets the message, where Unity sends none.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Player.Call(c, methodName, value);
		}

		/// <summary>
		/// Matches the whole name only; Unity's Find also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Player.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			clone.transform.SetParentLocal(parent);
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach (Component c in components)
				clone.components.Add(c.CloneFor(clone));
			foreach (Transform child in transform.children)
				child.gameObject.Clone(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.GetComponent<Camera>();

		internal virtual Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs later even when the script is disabled or its object inactive.
		public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Time.time + time));

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour c = (MonoBehaviour)base.CloneFor(owner);
			c.started = false;
			return c;
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		Vector3 scale = new Vector3(1, 1, 1);
		Quaternion rot = new Quaternion(0, 0, 0, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => local; set => local = value; }
		public Vector3 localScale { get => scale; set => scale = value; }
		/// <summary>
		/// localRotation and rotation share one field, so a parent's rotation never reaches its
		/// children, unlike Unity's world rotation.
		/// </summary>
		public Quaternion localRotation { get => rot; set => rot = value; }
		// Rotation is left out of the position arithmetic.
		public Quaternion rotation { get => rot; set => rot = value; }

		internal Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

		public Vector3 position
		{
			get => parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local);
			set => local = parentTransform == null ? value : Vector3.Unscale(value - parentTransform.position, parentTransform.lossyScale);
		}

		// Setting the parent keeps the world position and scale.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				Vector3 worldScale = lossyScale;
				SetParentLocal(value);
				position = world;
				scale = value == null ? worldScale : Vector3.Unscale(worldScale, value.lossyScale);
			}
		}

		internal void SetParentLocal(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.gameObject.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) => Find(path);
	}
}
