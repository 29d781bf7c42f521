// Stand-in for the Unity engine's built-in components: colliders, Rigidbody and Physics (axis-aligned
// boxes), Camera, audio (no sound device), Animation, meshes and renderers, LineRenderer and GUIText.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A collision volume. Its bounds are axis-aligned in world space.
	/// </summary>
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public abstract Bounds bounds { get; }

		protected Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return WorldBox(center, size); } }
	}

	/// <summary>
	/// A capsule, taken as the box around it.
	/// </summary>
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;

		public override Bounds bounds { get { return WorldBox(center, new Vector3(2 * radius, height, 2 * radius)); } }
	}

	/// <summary>
	/// Moves its object by its velocity each frame; no gravity.
	/// </summary>
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		/// <summary>
		/// A force applied over one physics step of 0.02 s.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	/// <summary>
	/// Moves rigidbodies, sends OnTriggerEnter to both objects when two enabled colliders, one of
	/// them a trigger, start to overlap, and casts rays against the boxes.
	/// </summary>
	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			foreach (Rigidbody body in Host.Live<Rigidbody>())
			{
				body.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> colliders = Host.Live<Collider>().FindAll(c => c.enabled);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.bounds.Intersects(b.bounds))
					{
						now.Add((a, b));
						if (!touching.Contains((a, b))) entered.Add((a, b));
					}
				}
			}
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// The nearest enabled collider that the ray enters within maxDistance; a ray that starts
		/// inside a box does not hit it.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (Collider c in Host.Live<Collider>())
			{
				float distance;
				Vector3 normal;
				if (c.enabled && Enter(origin, d, c.bounds, out distance, out normal) && distance <= maxDistance
					&& (!found || distance < hitInfo.distance))
				{
					hitInfo = new RaycastHit { point = origin + d * distance, normal = normal, distance = distance, collider = c };
					found = true;
				}
			}
			return found;
		}

		static bool Enter(Vector3 o, Vector3 d, Bounds b, out float near, out Vector3 normal)
		{
			near = float.NegativeInfinity;
			normal = Vector3.zero;
			float far = float.PositiveInfinity;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
			float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-8f)
				{
					if (origin[i] < min[i] || origin[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > near)
				{
					near = t1;
					normal = new Vector3(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0) * (dir[i] > 0 ? -1 : 1);
				}
				far = Math.Min(far, t2);
			}
			return near >= 0 && near <= far;
		}
	}

	/// <summary>
	/// An orthographic camera looking along its forward axis.
	/// </summary>
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		/// <summary>
		/// The camera of the active object tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// (0,0) is the bottom left of the view and (1,1) the top right; z is the depth.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 r = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(r.x / (2 * orthographicSize * aspect) + 0.5f, r.y / (2 * orthographicSize) + 0.5f, r.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 r = new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
			return transform.position + transform.rotation * r;
		}
	}

	/// <summary>
	/// A sound of some length; the placeholder clips are silent.
	/// </summary>
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	/// <summary>
	/// Plays a clip with no sound device: playing from Play until the clip's length has passed,
	/// unless it loops.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		bool playing;
		double startedAt;

		public void Play()
		{
			playing = true;
			startedAt = Host.time;
		}

		public void Stop() { playing = false; }

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Host.time - startedAt < clip.length / Math.Abs(pitch)); }
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1f;
	}

	/// <summary>
	/// Named animation states; Play plays the default clip for its length divided by its speed.
	/// </summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		double startedAt;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return states.TryGetValue(name, out state) ? state : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		public bool Play()
		{
			if (clip == null) return false;
			playing = null;
			foreach (AnimationState state in states.Values)
			{
				if (state.clip == clip) playing = state;
			}
			if (playing == null)
			{
				AddClip(clip, clip.name);
				playing = states[clip.name];
			}
			startedAt = Host.time;
			return true;
		}

		public void Stop() { playing = null; }

		public bool isPlaying
		{
			get { return playing != null && Host.time - startedAt < playing.clip.length / playing.speed; }
		}
	}

	/// <summary>
	/// Vertices and the triangles that index them.
	/// </summary>
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		internal static Mesh Cube()
		{
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
			{
				corners[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
			}
			return new Mesh
			{
				name = "Cube",
				vertices = corners,
				triangles = new int[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4,
					2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 }
			};
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	/// <summary>
	/// A line through a list of points.
	/// </summary>
	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
