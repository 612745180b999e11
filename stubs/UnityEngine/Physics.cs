// Stand-in for the Unity engine's physics, in its plainest working form:
// a Rigidbody that is not kinematic, uses gravity and may move on y falls (world units,
// g = 9.81); when its collider first touches another collider from above it stops on top, and
// both objects get OnCollisionEnter(Collision), enabled or not. Joints are plain data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints
	{
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeAll = 126,
	}

	public enum ForceMode { Impulse = 1 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;

		// Mass one: an impulse is a change of velocity.
		public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z);
		/// <summary>
		/// The torque is dropped and the body never turns, where Unity would spin it.
		/// </summary>
		public void AddTorque(float x, float y, float z, ForceMode mode) { }
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal (Vector3 min, Vector3 max) Bounds()
		{
			Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			return (transform.position - half, transform.position + half);
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public bool enableCollision;
	}

	public class FixedJoint : Joint
	{
		public float breakForce;
		public float breakTorque;
	}

	public enum ConfigurableJointMotion { Locked = 0 }

	public enum JointProjectionMode { PositionAndRotation = 1 }

	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
		public JointProjectionMode projectionMode;
		public float projectionDistance, projectionAngle;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Step(float dt)
		{
			List<Collider> colliders = Player.SceneObjects.SelectMany(o => o.components.OfType<Collider>()).ToList();
			foreach (Collider col in colliders)
			{
				Rigidbody body = col.GetComponent<Rigidbody>();
				if (body == null || body.destroyed || !col.gameObject.activeInHierarchy) continue;
				if (body.isKinematic || !body.useGravity || (body.constraints & RigidbodyConstraints.FreezePositionY) != 0) continue;
				body.velocity.y -= 9.81f * dt;
				Vector3 move = body.velocity * dt;
				(Vector3 min, Vector3 max) = col.Bounds();
				float centerY = (min.y + max.y) / 2;
				Collider floor = null;
				float top = float.MinValue;
				foreach (Collider other in colliders)
				{
					if (other.gameObject == col.gameObject || !other.gameObject.activeInHierarchy) continue;
					(Vector3 omin, Vector3 omax) = other.Bounds();
					if (max.x + move.x <= omin.x || min.x + move.x >= omax.x) continue;
					if ((omin.y + omax.y) / 2 >= centerY || omax.y < min.y + move.y || omax.y <= top) continue;
					floor = other;
					top = omax.y;
				}
				if (floor != null)
				{
					move.y = top - min.y;
					body.velocity.y = 0;
				}
				col.transform.position = col.transform.position + move;
				// contacts is emptied only by Player.Reset, so each pair gets OnCollisionEnter
				// once per run, where Unity sends it again after the bodies part and touch anew.
				if (floor != null && contacts.Add((col, floor)) && contacts.Add((floor, col)))
				{
					col.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = floor });
					floor.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = col });
				}
			}
		}
	}
}
