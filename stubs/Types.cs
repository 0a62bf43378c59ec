// Stand-in of the Unity engine, not the engine: the plain types the game's scripts call, holding
// their values, with input, physics raycasts and time as the engine gives them to scripts.
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
		public static Vector3 operator *(Vector3 a, float d) { return (N.Vector3)a * d; }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a, b); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return N.Vector3.Lerp(a, b, Mathf.Clamp(t, 0f, 1f)); }
		public override string ToString() { return System.FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return System.FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})"); }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return System.Math.Clamp(value, min, max); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>Set by the host for one frame.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public struct Ray { public Vector3 origin; }

	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		/// <summary>The ray looks along +z at (x, y); the nearest active collider box around it is hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			float near = float.PositiveInfinity;
			foreach (Collider c in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.collider).Where(c => c != null))
			{
				Vector3 p = c.transform.position, half = c.size * 0.5f;
				// The ray's direction is ignored here. Any collider whose box spans the ray's x
				// and y counts, and the one with the smallest front z wins. Unity's physics
				// instead casts along the ray.
				if (System.Math.Abs(ray.origin.x - p.x) <= half.x && System.Math.Abs(ray.origin.y - p.y) <= half.y && p.z - half.z < near)
				{
					near = p.z - half.z;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Component
	{
		/// <summary>
		/// The screen point is taken as the ray's world origin, unlike Unity, which projects it
		/// through the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision { public GameObject gameObject; }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		/// <summary>There is no physics solver: the force is only held.</summary>
		public float explosionForce;
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier) { explosionForce += force; }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class ScriptableObject : Object { }
	public class Canvas : Component { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component { public string text; }

	public class AudioSource : Component
	{
		public float pitch = 1f;
		public bool isPlaying;
		public AudioClip oneShot;
		/// <summary>
		/// Play, Pause and Stop only set a flag, and PlayOneShot only keeps the clip, where Unity
		/// plays audio.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShot = clip; }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public override string ToString() { return "speed " + speed; }
	}

	public class Animation : Component
	{
		public string playing;
		public readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { return clips[name]; } }
		public void Play(string animation) { playing = animation; }
		public void CrossFade(string animation) { playing = animation; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	/// <summary>Kept for the process.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.pending = name; }
		/// <summary>Handed to the host, which prints it.</summary>
		public static void OpenURL(string url) { System.Console.WriteLine("open url: " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.prefabs.GetValueOrDefault(path); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Main_Menu_Controller imports this namespace and calls none of its types.</summary>
	public class Text : Component { }
}
