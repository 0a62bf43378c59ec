// Stand-in of the Unity engine, not the engine: the host's side of it (Engine), the frame loop and
// the scene objects, only as far as the game's scripts and the example call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>What the host does: registers scenes and prefabs, runs frames, loads levels.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loading;
		internal static string pending;
		static float fixedTime;

		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); prefabs.Clear(); PlayerPrefs.values.Clear();
			Time.time = fixedTime = 0; Time.timeScale = AudioListener.volume = 1; AudioListener.pause = false;
			pending = null;
		}

		public static void Scene(string name, System.Action layout) { scenes[name] = layout; }

		public static void Prefab(string name, System.Func<GameObject> layout)
		{
			loading = true;
			GameObject root = layout();
			loading = false;
			foreach (GameObject o in Tree(root)) objects.Remove(o);
			prefabs[name] = root;
		}

		static IEnumerable<GameObject> Tree(GameObject o)
		{
			return new[] { o }.Concat(o.transform.children.SelectMany(c => Tree(c.gameObject)));
		}

		internal static GameObject Clone(GameObject o, Transform parent)
		{
			var c = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
			c.transform.parent = parent;
			c.transform.localPosition = o.transform.localPosition;
			c.transform.localRotation = o.transform.localRotation;
			foreach (Component k in o.GetComponents<Component>())
				if (!(k is Transform)) c.Add(k.Clone());
			foreach (Transform child in o.transform.children) Clone(child.gameObject, c.transform);
			return c;
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
		}

		internal static void Wake()
		{
			foreach (MonoBehaviour b in Live()) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.gameObject.activeInHierarchy)
				{
					Wake(b);
					if (!b.started) { b.started = true; Send(b, "Start"); }
					Send(b, method);
				}
		}

		/// <summary>Calls a script's message, public or not, printing what it throws as the engine does.</summary>
		public static void Send(object target, string method, params object[] args)
		{
			try { Method(target, method)?.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		/// <summary>A script's method by name, public or not.</summary>
		public static MethodInfo Method(object target, string name)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal static void Report(System.Exception e)
		{
			System.Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}

		/// <summary>One frame of 0.02 s: FixedUpdate steps, Update, coroutines, LateUpdate, then a pending level load.</summary>
		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			for (fixedTime += Time.deltaTime; fixedTime > 0.0199f; fixedTime -= 0.02f) Each("FixedUpdate");
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner.gameObject.activeInHierarchy && Time.time >= c.until) c.Step();
			Each("LateUpdate");
			Input.touches = new Touch[0];
			Input.mouseDown = false;
			if (pending != null) Load();
		}

		static void Load()
		{
			string name = pending;
			pending = null;
			objects.Clear();
			coroutines.Clear();
			Application.loadedLevelName = name;
			System.Console.WriteLine("scene: " + name);
			loading = true;
			scenes[name]();
			loading = false;
			Wake();
		}
	}

	internal class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal float until;
		internal bool stopped;

		internal void Step()
		{
			bool more = false;
			try { more = !stopped && routine.MoveNext(); }
			catch (System.Exception e) { Engine.Report(e); }
			if (!more) Engine.coroutines.Remove(this);
			else until = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here, and each component is a shallow copy. A field
			// pointing into the original's hierarchy still points there, while Unity remaps such
			// references to the copy.
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake();
			return clone;
		}

		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here, with no OnEnable or OnDisable sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		internal void Add(Component c) { c.gameObject = this; components.Add(c); }

		public Component AddComponent(System.Type type)
		{
			Add((Component)System.Activator.CreateInstance(type));
			if (!Engine.loading) Engine.Wake();
			return components.Last();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Run(new Coroutine { owner = this, routine = routine }); }

		public void StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Engine.Method(this, methodName).Invoke(this, null);
			Run(new Coroutine { owner = this, routine = routine, name = methodName });
		}

		void Run(Coroutine c)
		{
			Engine.coroutines.Add(c);
			c.Step();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName).ToList())
			{
				c.stopped = true;
				Engine.coroutines.Remove(c);
			}
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal N.Quaternion localRotation = N.Quaternion.Identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		N.Quaternion world { get { return parent == null ? localRotation : parent.world * localRotation; } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : (N.Vector3)parent.position + N.Vector3.Transform(localPosition, parent.world); }
			set { localPosition = parent == null ? value : N.Vector3.Transform((N.Vector3)value - (N.Vector3)parent.position, N.Quaternion.Inverse(parent.world)); }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { q = world }; }
			set { localRotation = parent == null ? value.q : N.Quaternion.Inverse(parent.world) * value.q; }
		}

		public Vector3 forward { get { return N.Vector3.Transform(N.Vector3.UnitZ, world); } }

		public void Translate(float x, float y, float z)
		{
			position = (N.Vector3)position + N.Vector3.Transform(new N.Vector3(x, y, z), world);
		}

		public void Rotate(float x, float y, float z)
		{
			const float rad = System.MathF.PI / 180f;
			localRotation *= N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad);
		}

		public void LookAt(Vector3 worldPosition)
		{
			N.Vector3 d = (N.Vector3)worldPosition - (N.Vector3)position;
			if (d == N.Vector3.Zero) return;
			d = N.Vector3.Normalize(d);
			rotation = new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(System.MathF.Atan2(d.X, d.Z), -System.MathF.Asin(d.Y), 0) };
		}
	}
}
