using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: plays the engine's part for the game's scripts. It starts at scene 0, reads one command a line from
/// standard input, turns it into the tap, drag or touch a player would make, and prints what the screen shows.
/// </summary>
public static class Program {

	const float FrameTime = 1 / 60f;
	static bool joystickHeld;

	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Install ();
		Host.Load (0);
		Host.Frame (FrameTime);
		Print ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine ("> " + line);
			try {
				int before = Host.events.Count;
				Run (words);
				// A scene loaded during the command shows once it has run its first frame.
				if (Host.events.Skip (before).Any (e => e.EndsWith (" loaded")))
					Host.Frame (FrameTime);
				Print ();
			} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("  ? " + e.Message + " (commands: press OBJECT METHOD [N], slide OBJECT VALUE, wait SECONDS, joy X Y, look DX DY)");
			}
		}
	}

	static void Run (string[] words) {
		switch (words[0]) {
		case "press":
			Press (words[1], words[2], words.Skip (3).Select (w => (object)int.Parse (w)).ToArray ());
			Host.Frame (FrameTime);
			break;
		case "slide":
			(Active (words[1]).GetComponent<Slider> () ?? throw new ArgumentException ("no slider on " + words[1])).value = Number (words[2]);
			Host.Frame (FrameTime);
			break;
		case "wait":
			for (int i = (int)Math.Round (Number (words[1]) / FrameTime); i > 0; i--)
				Host.Frame (FrameTime);
			break;
		case "joy":
			Joystick (Number (words[1]), Number (words[2]));
			break;
		case "look":
			Look (Number (words[1]), Number (words[2]));
			break;
		default:
			throw new ArgumentException ("unknown command " + words[0]);
		}
	}

	// A UI button: the public method of the behaviour on the active object.
	public static void Press (string objectName, string method, params object[] arguments) {
		foreach (MonoBehaviour b in Active (objectName).GetComponents<MonoBehaviour> ()) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public);
			if (m != null) {
				if (m.GetParameters ().Length != arguments.Length)
					throw new ArgumentException (method + " takes " + m.GetParameters ().Length + " number(s)");
				// As Unity logs an exception from a button's handler, and the game goes on.
				try {
					m.Invoke (b, arguments);
				} catch (TargetInvocationException e) {
					Debug.Log (b.GetType ().Name + "." + method + ": " + e.InnerException.GetType () + ": " + e.InnerException.Message);
				}
				return;
			}
		}
		throw new ArgumentException ("no button " + method + " on " + objectName);
	}

	// The move joystick's knob dragged to (x, y) in UI units; (0, 0) lets it go.
	public static void Joystick (float x, float y) {
		PlayerController pc = Active ("Player").GetComponent<PlayerController> ();
		bool held = x != 0 || y != 0;
		pc.ImageJoyRight.rectTransform.anchoredPosition = new Vector2 (x, y);
		if (held && !joystickHeld)
			pc.ClickDownRightJoysik ();
		if (!held && joystickHeld)
			pc.ClickUpRightJoysik ();
		joystickHeld = held;
		Host.Frame (FrameTime);
	}

	// A finger put down on the right half of the screen, moved by (dx, dy) for one frame, then lifted. While the
	// joystick is held, its finger is touch 0 and this one touch 1.
	public static void Look (float dx, float dy) {
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended }) {
			Input.touches.Clear ();
			if (joystickHeld)
				Input.touches.Add (new Touch { position = new Vector2 (Screen.width * 0.2f, Screen.height * 0.3f), phase = TouchPhase.Stationary });
			Vector2 delta = phase == TouchPhase.Moved ? new Vector2 (dx, dy) : new Vector2 (0, 0);
			Input.touches.Add (new Touch { position = new Vector2 (Screen.width * 0.75f, Screen.height * 0.3f), deltaPosition = delta, phase = phase });
			Host.Frame (FrameTime);
		}
		Input.touches.Clear ();
	}

	static GameObject Active (string name) {
		return Host.Find (name) ?? throw new ArgumentException ("no active object " + name);
	}

	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	// The active scene, each active text, shown image and slider, and in a level the camera, the models and
	// flashes shown, the sounds playing, each enemy and the icons drawn.
	static void Print () {
		Console.WriteLine ("  scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
		foreach (GameObject go in Host.scene.Where (o => o.activeInHierarchy)) {
			if (go.GetComponent<Text> () is Text text)
				Console.WriteLine ("  text " + go.name + ": " + text.text.Replace ("\n", " | ") + (go.GetComponent<Animation> ()?.isPlaying == true ? " (playing)" : ""));
			if (go.GetComponent<Image> () is Image image && image.enabled)
				Console.WriteLine ("  image " + go.name + ": " + image.sprite);
			if (go.GetComponent<Slider> () is Slider slider)
				Console.WriteLine ("  slider " + go.name + ": " + slider.value);
			if (go.GetComponent<EnemyController> () is EnemyController enemy)
				Console.WriteLine ("  enemy " + go.name + ": HP " + enemy.HP + " at " + go.transform.position + " Walk " + enemy.Walk + " Fire " + enemy.Fire);
		}
		Camera camera = Camera.main;
		if (camera == null)
			return;
		Vector3 angles = camera.transform.eulerAngles;
		Console.WriteLine ("  camera at " + camera.transform.position + " yaw " + Signed (angles.y) + " pitch " + Signed (angles.x) + " fov " + camera.fieldOfView);
		Console.WriteLine ("  shown: " + string.Join (", ", Host.scene.Where (o => o.activeInHierarchy && o.GetComponent<MeshRenderer> () is MeshRenderer r && r.enabled)));
		Console.WriteLine ("  playing: " + string.Join (", ", Host.scene.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<AudioSource> ()).Where (a => a.isPlaying).Select (a => a.clip)));
		foreach (Rect drawn in GUI.drawn)
			Console.WriteLine ("  icon drawn at " + drawn);
	}

	static string Signed (float angle) {
		return (angle > 180 ? angle - 360 : angle).ToString ("0.#");
	}
}
