// The example: does the host's part of the engine. It lays out the game's scenes and prefabs in
// code, as the engine's scene files would hold them, starts "Splash" and passes on the host events
// typed on standard input, one a line (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Reads host events from standard input until it ends.
	/// </summary>
	static void Main() { Run(Console.In); }

	/// <summary>
	/// Each call starts from a cleared engine, so the tests can call it many times in one process.
	/// It returns when the reader gives null at the end of input.
	/// </summary>
	public static void Run(TextReader input)
	{
		// Invariant culture makes float.Parse read "0.5" with a dot, and makes show print numbers
		// with a dot, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Reset must come first because it clears prefabs, which Layout then builds again. Scenes
		// are not cleared; Layout only overwrites them.
		Engine.Reset();
		Layout();
		// LoadLevel only sets the pending name. This first frame runs over an empty object list,
		// then builds Splash and calls Awake, so Splash's Start comes in the first command's
		// frame.
		Application.LoadLevel("Splash");
		Engine.Frame();
		for (string line; (line = input.ReadLine()) != null;)
		{
			// Any exception a command throws here prints "? " and the untrimmed line, and input
			// goes on. Examples are an unknown word, a missing argument, a bad number or an
			// inactive object. Exceptions inside a script's method are instead caught and printed
			// by Engine.Send.
			try { Do(line.Trim()); }
			catch (Exception) { Console.WriteLine("? " + line); }
		}
	}

	static void Do(string line)
	{
		// Splits on whitespace but keeps a double-quoted run whole, without its quotes: send "HUD
		// Camera" altitudeReset gives three words, the second with its space.
		string[] a = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		// Blank lines and lines starting with # run no frame.
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		switch (a[0])
		{
			case "load":
				Application.LoadLevel(a[1]);
				break;
			case "wait":
				// Seconds become 0.02 s frames, less the frame every command runs at its end. Wait
				// 1 gives 50: the loop runs 49 and the closing frame the 50th. A wait of 0 or less
				// still runs that one frame. It counts frames, so at timeScale 0 game time stands
				// still.
				for (int i = (int)Math.Round(float.Parse(a[1]) / 0.02f); i > 1; i--) Engine.Frame();
				break;
			case "touch":
				// The touch lands on the named object's x and y, which ScreenPointToRay takes as
				// the ray's origin, so it hits that object's collider. Touch 0 joypad Moved 2 2
				// puts finger 0 at (982, 2), beside the joypad at (980, 0).
				Vector3 p = Active(a[2]).transform.position;
				if (a.Length > 4) p = p + new Vector3(float.Parse(a[4]), float.Parse(a[5]), 0);
				// The touch list holds only this finger and lasts one frame, because Frame empties
				// it.
				Input.touches = new[] { new Touch { fingerId = int.Parse(a[1]), phase = Enum.Parse<TouchPhase>(a[3]), position = new Vector2(p.x, p.y) } };
				break;
			case "click":
				// The mouse sits on the object, and the button counts as pressed for this
				// command's frame only.
				Input.mousePosition = Active(a[1]).transform.position;
				Input.mouseDown = true;
				break;
			case "send":
				Send(Active(a[1]), a[2], a.Length > 3 ? a[3] : null);
				break;
			case "hit":
				// Hands the named object to the helicopter's HeliDest as a contact would. A
				// trigger collider arrives as OnTriggerEnter and any other as OnCollisionEnter
				// carrying that object. An object with no collider, or no active object tagged
				// Heli, throws and prints "?".
				Collider other = Active(a[1]).collider;
				HeliDest heli = GameObject.FindGameObjectWithTag("Heli").GetComponent<HeliDest>();
				if (other.isTrigger) Engine.Send(heli, "OnTriggerEnter", other);
				else Engine.Send(heli, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
				break;
			case "show":
				// Returns without a frame, so state can be looked at without moving time.
				Show(a.Length > 1 ? a[1] : null);
				return;
			default:
				throw new ArgumentException(a[0]);
		}
		// Every other command ends in exactly one frame, which also carries out any level load the
		// command asked for.
		Engine.Frame();
	}

	static GameObject Active(string name)
	{
		// Only objects active in the hierarchy are found; a missing or hidden one throws, so the
		// line prints "?".
		return GameObject.Find(name) ?? throw new ArgumentException(name);
	}

	/// <summary>What a UI button, slider or animation event does: calls the member or sets the field.</summary>
	static void Send(GameObject target, string member, string value)
	{
		// Components are tried in the order they were added, Transform first. On the first
		// component that has the name, a method (public or not) wins over a field. Each parameter
		// gets the one value converted to its type, and a parameterless method ignores it. A
		// missing value for a value-type parameter, or an overloaded name, throws before the call
		// and prints "?".
		foreach (Component c in target.GetComponents<Component>())
		{
			MethodInfo m = Engine.Method(c, member);
			FieldInfo f = c.GetType().GetField(member);
			if (m != null)
			{
				Engine.Send(c, member, m.GetParameters().Select(p => Convert.ChangeType(value, p.ParameterType)).ToArray());
				return;
			}
			if (f != null)
			{
				f.SetValue(c, Convert.ChangeType(value, f.FieldType));
				return;
			}
		}
		throw new MissingMemberException(member);
	}

	static void Show(string name)
	{
		// With no name it prints the scene, the time scale, the listener state and every
		// preference, in key order because PlayerPrefs keeps them sorted.
		if (name == null)
		{
			Console.WriteLine($"scene: {Application.loadedLevelName}, timeScale {Time.timeScale}, volume {AudioListener.volume}, pause {AudioListener.pause}");
			foreach (var pref in PlayerPrefs.values) Console.WriteLine($"  {pref.Key} = {pref.Value}");
			return;
		}
		// Unlike Active, this also finds inactive objects, taking the first with the name; if
		// there is none it throws and prints "?". Only public fields are listed, so Transform
		// shows none.
		GameObject o = Engine.objects.First(x => x.name == name);
		Console.WriteLine($"{name}: active {o.activeInHierarchy}, position {o.transform.position}, forward {o.transform.forward}");
		foreach (Component c in o.GetComponents<Component>())
			foreach (FieldInfo f in c.GetType().GetFields())
				Console.WriteLine($"  {c.GetType().Name}.{f.Name} = {Text(f.GetValue(c))}");
	}

	static string Text(object value)
	{
		// Collections print as bracketed lists, element by element, while a string stays whole.
		// For example, an Animation's clips prints [[topBlades, speed 1]].
		if (value is IEnumerable list && !(value is string))
			return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
		return value?.ToString() ?? "null";
	}

	static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components)
	{
		var o = new GameObject(name);
		// The parent is set before the position, so x and y are world coordinates. Top Blades at y
		// 15.5 under the helicopter at 14.6 gets a local offset of 0.9.
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, 0);
		// Components added while a scene or prefab is laid out get no Awake yet. The engine wakes
		// them after a scene's layout or on Instantiate.
		foreach (Type t in components) o.AddComponent(t);
		return o;
	}

	static GameObject Animated(string name, GameObject parent, float x, float y, string clip, params Type[] components)
	{
		GameObject o = Make(name, parent, x, y, components.Append(typeof(Animation)).ToArray());
		// The clip is registered with speed 1 so scripts can index it; Animation's indexer throws
		// for a name never added.
		o.GetComponent<Animation>().clips[clip] = new AnimationState();
		return o;
	}

	static GameObject Tagged(GameObject o, string tag, bool trigger)
	{
		o.tag = tag;
		// The object must already have a Collider.
		o.collider.isTrigger = trigger;
		return o;
	}

	static void SoundButton(GameObject camera, float x, float y)
	{
		Make("Sound Button", camera, x, y, typeof(SpriteRenderer), typeof(Collider), typeof(Game_Sound))
			.GetComponent<Game_Sound>().Sounds = new[] { new Sprite { name = "sound on" }, new Sprite { name = "sound off" } };
	}

	static void Layout()
	{
		// Prefabs are built now and taken out of the scene list, kept only as templates for
		// Resources.Load. Scenes are built only when loaded.
		Engine.Prefab("Game Camera", () => Make("Game Camera", null, 0, 0, typeof(Camera)));
		Engine.Prefab("Retry Camera", () =>
		{
			GameObject camera = Make("Retry Camera", null, 0, 0, typeof(Camera));
			GameObject retry = Make("Retry", camera, 0, 0, typeof(Retry));
			// Each copy keeps Yes and No at offsets of -5 and 5 from Retry, wherever the copy is
			// placed.
			Make("Yes", retry, -5, 0, typeof(Collider));
			Make("No", retry, 5, 0, typeof(Collider));
			return camera;
		});
		Engine.Prefab("Explosion", () => Make("Explosion", null, 0, 0));
		Engine.Scene("Splash", () => Make("Splash", null, 0, 0, typeof(Splash_Loader)));
		Engine.Scene("Main Menu", () =>
		{
			Make("Menu", null, 0, 0, typeof(Main_Menu_Controller));
			SoundButton(Make("Main Camera", null, 0, 0, typeof(Camera)), 0, 0);
		});
		Engine.Scene("Level Selection", () => Make("Main Camera", null, 0, 0, typeof(Camera)));
		Engine.Scene("Game Over", () => Make("Main Camera", null, 0, 0, typeof(Camera)));
		// Both levels get the same objects, so any difference between them comes from the scripts.
		Engine.Scene("Level1", Level);
		Engine.Scene("Level2", Level);
	}

	/// <summary>The levels' one layout: the world near the origin, the HUD at x 1000.</summary>
	static void Level()
	{
		// Hinge and helicopter start at the same point, so the helicopter's local offset is zero
		// and it moves with the hinge.
		GameObject hinge = Make("ParentHingeJoint", null, 0, 14.6f, typeof(Helicopter_Physics), typeof(Rigidbody));
		GameObject heli = Tagged(Make("Model_Helicopters_Transport_new", hinge, 0, 14.6f, typeof(HeliDest), typeof(AudioSource), typeof(Collider)), "Heli", false);
		GameObject topBlades = Animated("Top Blades", heli, 0, 15.5f, "topBlades");
		GameObject backBlades = Animated("Back Blades", heli, 0, 14.6f, "backBlades");
		topBlades.tag = "blades";
		backBlades.tag = "bblades";
		AudioSource engine = heli.GetComponent<AudioSource>();
		// The engine sound is playing before any script runs.
		engine.Play();

		GameObject follow = Make("Follow Camera", null, 0, 40, typeof(Camera), typeof(SmoothFollow));
		follow.GetComponent<SmoothFollow>().target = heli.transform;

		// The HUD sits near x 1000, far from the world, because a ray hits any collider box around
		// the touch's x and y. HUD touches therefore never reach world colliders. Touchcontrols
		// casts through its parent's camera, so joypad must stay a direct child of this camera.
		GameObject hud = Make("HUD Camera", null, 1000, 0, typeof(Camera), typeof(Controls));
		GameObject joypad = Make("joypad", hud, 980, 0, typeof(Touchcontrols), typeof(Collider));
		GameObject pausePad = Make("Pause Pad", hud, 1020, 0);
		Controls controls = hud.GetComponent<Controls>();
		controls.ParentHingeJoint = hinge;
		// up, down and boundries sit 3 apart with unit colliders, so a touch on one never hits
		// another.
		controls.up = Make("up", pausePad, 1020, 3, typeof(SpriteRenderer), typeof(Collider));
		controls.down = Make("down", pausePad, 1020, -3, typeof(SpriteRenderer), typeof(Collider));
		Make("boundries", pausePad, 1020, 0, typeof(SpriteRenderer), typeof(Collider));
		SoundButton(hud, 1040, 10);
		hinge.GetComponent<Helicopter_Physics>().mwogController = joypad;

		GameObject timerObject = Make("Timer", null, 1000, 20, typeof(timer), typeof(TextMesh));
		timer time = timerObject.GetComponent<timer>();
		time.totalTime = 300;
		time.timetext = timerObject.GetComponent<TextMesh>();

		// Person 1 lies due +x of the Rescuer and the Target Zone due -y, which the tests read
		// back as forward (1, 0, 0) and (0, -1, 0).
		GameObject rescuer = Make("Rescuer", null, 40, 0, typeof(Rescuer_Look));
		Rescuer_Look look = rescuer.GetComponent<Rescuer_Look>();
		look.peoples = new[] { Make("Person 1", null, 45, 0), Make("Person 2", null, 50, 5) };
		look.peoples[1].SetActive(false);
		look.total = look.peoples.Length;
		look.targetZone = Make("Target Zone", null, 40, -20);
		// Finish Zone has a solid collider, so hit sends it as a collision. While it is hidden,
		// hit on it prints "?".
		GameObject finishZone = Tagged(Make("Finish Zone", null, 60, 0, typeof(Collider)), "Endzone", false);
		finishZone.SetActive(false);
		RescueCount rescueCount = Animated("Rescue Count", null, 1000, 30, "dialogsAnimation", typeof(RescueCount), typeof(TextMesh)).GetComponent<RescueCount>();
		rescueCount.TotalRescueCount = look.peoples.Length;
		rescueCount.finishZone = finishZone;
		rescueCount.look = look;
		rescueCount.anim = rescueCount.GetComponent<Animation>();
		Tagged(Make("Mountain", null, -40, 0, typeof(Collider)), "Environment", true);
		Tagged(Make("Water", null, 0, -40, typeof(Collider)), "water", true);

		Gameinterfacecontroller ui = Make("Interface", null, 0, 0, typeof(Gameinterfacecontroller)).GetComponent<Gameinterfacecontroller>();
		ui.joypad = joypad;
		ui.pausepad = pausePad;
		ui.pauseButton = Make("Pause Button", hud, 1030, 10);
		ui.Skip = Make("Skip", hud, 1000, 10);
		ui.HeliPowerUpSlider = Make("Power Slider", hud, 1000, -10);
		ui.time = time;
		ui.jsScript = follow.GetComponent<SmoothFollow>();
		ui.howTofly = Animated("How To Fly", null, 0, 0, "bigDialogAnimations");
		ui.legends = Animated("Legends", null, 0, 0, "bigDialogAnimations");
		ui.pauseDialog = Make("Pause Dialog", null, 0, 0);
		ui.rings = new[] { Make("Ring 1", null, 20, 20), Make("Ring 2", null, 30, 30) };
		ui.clips = new[] { engine };
		ui.Skip.SetActive(false);
		ui.HeliPowerUpSlider.SetActive(false);
		ui.pauseDialog.SetActive(false);

		HeliDest dest = heli.GetComponent<HeliDest>();
		dest.heliparts = new[] { topBlades, backBlades, Make("Junction", heli, 0, 13.6f) };
		// This is the template registered in Layout, which runs before any level.
		dest.explosion = (GameObject)Resources.Load("Explosion");
		dest.exp = new AudioClip { name = "explosion" };
		dest.tm = time;
	}
}
