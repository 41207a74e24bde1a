// Stand-in for the engine's vectors, box colliders, character controller, raycasts and
// orthographic camera.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 one => new Vector3(1f, 1f, 1f);

		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public static Vector3 down => new Vector3(0f, -1f, 0f);

		internal float this[int i]
		{
			get => i == 0 ? x : i == 1 ? y : z;
			set
			{
				if (i == 0)
				{
					x = value;
				}
				else if (i == 1)
				{
					y = value;
				}
				else
				{
					z = value;
				}
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);

		public static int Max(int a, int b) => Math.Max(a, b);

		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public bool isTrigger;

		public Vector3 center;

		public Vector3 size = Vector3.one;

		internal Vector3 min => transform.position + center - size * 0.5f;

		internal Vector3 max => transform.position + center + size * 0.5f;

		// reach stretches the box downward, so that a fall is checked over the whole way.
		internal bool Overlaps(Collider other, float reach = 0f) => Enumerable.Range(0, 3).All(i => min[i] - (i == 1 ? reach : 0f) < other.max[i] && other.min[i] < max[i]);
	}

	public class BoxCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion)
		{
			transform.position += new Vector3(motion.x, 0f, motion.z);
			// Horizontal motion passes through everything, and a downward move that would meet a
			// non-trigger collider is dropped whole; Unity's Move blocks and slides in every
			// direction.
			if (motion.y >= 0f || !Host.Colliders().Any(c => !c.isTrigger && !c.transform.IsChildOf(transform) && Overlaps(c, -motion.y)))
			{
				transform.position += new Vector3(0f, motion.y, 0f);
			}
		}

		/// <summary>
		/// No gravity is applied, unlike Unity's SimpleMove.
		/// </summary>
		public void SimpleMove(Vector3 speed) => transform.position += new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin;

		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray.origin, ray.direction, out hitInfo, distance);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Host.Colliders())
			{
				float near = 0f, far = distance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= origin[i] > c.min[i] && origin[i] < c.max[i];
					float a = (c.min[i] - origin[i]) / direction[i], b = (c.max[i] - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (!inside && near <= far)
				{
					distance = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Component
	{
		public float orthographicSize = 5f;

		private float unit => orthographicSize * 2f / Screen.height;

		/// <summary>
		/// The camera is always treated as orthographic and unrotated, with rays along +z, where
		/// Unity follows its projection and rotation.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0f), Vector3.forward);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
		}
	}
}
