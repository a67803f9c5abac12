// Stand-in for the game engine's built-in components (namespace UnityEngine): plain physics (bodies
// move by velocity; overlapping boxes send trigger and collision messages), renderers, lights, audio
// sources and animators that only keep their state, and an immediate-mode GUI that answers taps and
// records what it would draw.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The box's size before the object's scale.</summary>
		public Vector3 size = Vector3.one;
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Moves bodies by their velocity, then sends Enter, Stay and Exit for the boxes that overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				body.transform.position += body.velocity * dt;
			}
			Collider[] all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					if (all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
					{
						now.Add((all[i], all[j]));
					}
				}
			}
			foreach (var pair in now)
			{
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				bool was = touching.Contains(pair);
				if (trigger)
				{
					Send(pair, was ? "OnTriggerStay" : "OnTriggerEnter", true);
				}
				else if (!was)
				{
					Send(pair, "OnCollisionEnter", false);
				}
			}
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.enabled && p.Item2.enabled))
			{
				if (pair.Item1.isTrigger || pair.Item2.isTrigger)
				{
					Send(pair, "OnTriggerExit", true);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send((Collider, Collider) pair, string message, bool trigger)
		{
			Engine.SendToObject(pair.Item1.gameObject, message, trigger ? (object)pair.Item2 : new Collision { gameObject = pair.Item2.gameObject });
			Engine.SendToObject(pair.Item2.gameObject, message, trigger ? (object)pair.Item1 : new Collision { gameObject = pair.Item1.gameObject });
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 ea = Vector3.Scale(a.size, a.transform.lossyScale) / 2, eb = Vector3.Scale(b.size, b.transform.lossyScale) / 2;
			return Mathf.Abs(d.x) <= Mathf.Abs(ea.x) + Mathf.Abs(eb.x) && Mathf.Abs(d.y) <= Mathf.Abs(ea.y) + Mathf.Abs(eb.y)
				&& Mathf.Abs(d.z) <= Mathf.Abs(ea.z) + Mathf.Abs(eb.z);
		}
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Bounds bounds { get { return new Bounds { center = transform.position }; } }
	}

	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component { }

	public enum LightShadows { None, Hard }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public LightShadows shadows = LightShadows.Hard;
	}

	/// <summary>Keeps the playing state only; no sound is made.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public int timeSamples;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; timeSamples = 0; }
		public void Pause() { isPlaying = false; }
	}

	/// <summary>Keeps the values it is given.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public readonly List<string> triggers = new List<string>();

		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class Camera : Behaviour { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
		public Color color = Color.white;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public float fixedWidth;
		public float fixedHeight;
	}

	/// <summary>One thing OnGUI would draw this frame, with the GUI matrix in force.</summary>
	public class GUIDrawing
	{
		public Rect rect;
		public string text;
		public Texture texture;
		public Matrix4x4 matrix;
	}

	/// <summary>Controls answer the frame's touches (GUI coordinates start at the top left); nothing is rendered.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<GUIDrawing> drawn = new List<GUIDrawing>();

		static IEnumerable<Vector2> Taps(Rect rect)
		{
			return Input.touches.Select(t => new Vector2(t.position.x, Screen.height - t.position.y)).Where(rect.Contains);
		}

		public static bool Button(Rect rect, Texture image, GUIStyle style) { return Taps(rect).Any(); }
		public static bool Button(Rect rect, string text, GUIStyle style) { return Taps(rect).Any(); }

		/// <summary>The value at the tapped height, top at the top; the thumb's height is not travelled.</summary>
		public static float VerticalSlider(Rect rect, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
		{
			foreach (Vector2 p in Taps(rect))
			{
				float travel = rect.height - thumb.fixedHeight;
				value = topValue + (bottomValue - topValue) * Mathf.Clamp01((p.y - rect.y - thumb.fixedHeight / 2) / travel);
			}
			return value;
		}

		public static void Label(Rect rect, string text, GUIStyle style)
		{
			drawn.Add(new GUIDrawing { rect = rect, text = text, matrix = matrix });
		}

		public static void DrawTexture(Rect rect, Texture image)
		{
			drawn.Add(new GUIDrawing { rect = rect, texture = image, matrix = matrix });
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns the GUI matrix by angle degrees about pivot.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float c = (float)System.Math.Cos(angle * Mathf.Deg2Rad), s = (float)System.Math.Sin(angle * Mathf.Deg2Rad);
			Matrix4x4 r = new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c,
				m03 = pivot.x - c * pivot.x + s * pivot.y, m13 = pivot.y - s * pivot.x - c * pivot.y };
			GUI.matrix = r * GUI.matrix;
		}
	}
}
