// The host's part, which Unity plays in the real game: builds the Menu and Game scenes from blank
// placeholders, loads the Menu, then reads the player's commands from standard input, one a line,
// and runs a frame after each. The commands are in README.md.
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {

	#region Private Variables
	// Array sizes from the code: 40 levels, 6 vehicles, 4 stat bars, 3 control modes, 3 stars. A size of
	// 0 leaves the array to the scene's builder.
	static readonly Dictionary<string, int> mSizes = new Dictionary<string, int> {
		["mLevelLocks"] = 40, ["mLevelSkulls"] = 40, ["mStages"] = 40, ["mCheckpoints"] = 0, ["mInstantiatePositions"] = 40,
		["mVehicles"] = 6, ["mVehicleNames"] = 6, ["mSelectVehicleButtons"] = 6, ["mPlayers"] = 6,
		["mVehicleSpecificationValues"] = 4, ["FlareObj"] = 4, ["mButtonText"] = 4,
		["controlModeObj"] = 3, ["mTutorialInstructions"] = 3, ["mStarObj"] = 3, ["mStars"] = 3 };
	// Placeholders that start hidden, for the scripts to show.
	static readonly string[] mHidden = { "mStarObj", "controlModeObj", "mTutorialInstructions", "loadingImg", "mIndexMenu", "Entrance_AD_Image" };
	#endregion

	#region Public Methods
	/// <summary>
	/// Runs before Main or any other member of Host is used, so both scenes exist before Start;
	/// Menu is registered first and gets build index 0, the one Start loads, and Game gets 1.
	/// </summary>
	static Host () {
		Engine.AddScene ("Menu", Menu);
		Engine.AddScene ("Game", Game);
	}

	static void Main () {
		Start ();
		// Reads until standard input ends, where ReadLine gives null; blank or whitespace-only
		// lines run no command and no frame.
		for (string line; (line = Console.ReadLine ()) != null;) {
			if (line.Trim () != "") {
				Run (line);
			}
		}
	}

	/// <summary>
	/// Loads the Menu scene and runs its first frames, up to the first screen.
	/// </summary>
	public static void Start () {
		Application.version = "1.0";
		// LoadScene only marks the scene as pending. The first Frame builds it at its end and
		// wakes its scripts, and the next two frames run Start and then Update on them.
		SceneManager.LoadScene (0);
		for (int i = 0; i < 3; i++) {
			Engine.Frame ();
		}
	}

	/// <summary>
	/// Carries out one command, then runs a frame.
	/// </summary>
	public static void Run (string line) {
		// Echoes the command first, so each command in the output is followed by what it caused.
		Engine.mOut.WriteLine ("> " + line);
		// Splitting drops repeated spaces; an empty line from a caller other than Main would fail
		// at words[0] and be printed like any other error.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words [0]) {
			case "click":
				// The third word is optional: ElementAtOrDefault gives null when it is missing,
				// for a method that takes no argument.
				Click (words [1], words.ElementAtOrDefault (2));
				break;
			case "slide":
				// Sets the slider of the first active AudioManager; the slider calls
				// onValueChanged only when the value really changes, and Menu wired that to
				// OnVolumeChange.
				Scripts ().OfType<AudioManager> ().First ().MusicSlider.value = float.Parse (words [1], CultureInfo.InvariantCulture);
				break;
			case "wait":
				// Counts from 1 because Run runs one more frame after the command. For wait 1 at
				// 1/30 s a frame, the bound rounds to 30, so 29 frames run here and that last one
				// makes 30.
				for (int i = 1; i < Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / Engine.mFrameTime); i++) {
					Engine.Frame ();
				}
				break;
			case "key":
				// Only names of KeyCode parse; a wrong one throws and is printed. The key stays
				// pressed for the frame Run runs next, which clears it at its end.
				Engine.Press (Enum.Parse<KeyCode> (words [1]));
				break;
			case "touch":
				var target = Engine.Find (words [1]);
				// Engine.Find prefers an active object of that name, so this fails only when no
				// object of that name is active.
				if (target == null || !target.activeInHierarchy) {
					throw new ArgumentException ("no active " + words [1]);
				}
				// The trigger or collision messages reach both objects' scripts at once, not at
				// the next frame.
				Engine.Touch (LevelManager.Agent.mPlayer, target);
				break;
			case "network":
				// Any word other than off makes the network reachable again.
				Application.internetReachability = words [1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "show":
				// With a name, prints that object's tree; without one, every object that has no
				// parent, and through them the whole scene. Prefabs are out of Engine.Objects and
				// are not shown.
				foreach (var go in words.Length > 1 ? new[] { Engine.Find (words [1]) ?? throw new ArgumentException ("no object " + words [1]) } : Engine.Objects.Where (g => g.transform.parent == null)) {
					Show (go, 0);
				}
				break;
			default:
				throw new ArgumentException ("unknown command " + words [0]);
			}
		} catch (Exception e) {
			// Any failure of a command becomes one line starting with !, and the frame below still
			// runs.
			Engine.mOut.WriteLine ("! " + e.Message);
		}
		Engine.Frame ();
	}
	#endregion

	#region Internal Methods
	/// <summary>
	/// Only scripts on objects active in the hierarchy count, so click and slide cannot reach a
	/// script whose object or a parent is hidden.
	/// </summary>
	static IEnumerable<MonoBehaviour> Scripts () => Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<MonoBehaviour> ());

	/// <summary>
	/// Presses the button wired to Class.Method, with its argument: a number, true/false or an object's name.
	/// </summary>
	static void Click (string button, string arg) {
		var names = button.Split ('.');
		var script = Scripts ().FirstOrDefault (s => s.GetType ().Name == names [0]);
		// The first part names the script's class and the second a public method of it; the first
		// active script of that class is used.
		var method = script?.GetType ().GetMethod (names [1]) ?? throw new ArgumentException ("no button for " + button);
		var type = method.GetParameters ().FirstOrDefault ()?.ParameterType;
		// A method without parameters gets no value, a GameObject parameter gets the object found
		// by name, and any other type is converted from the text, e.g. "3" to an int or "true" to
		// a bool.
		object value = type == null ? null : type == typeof (GameObject) ? Engine.Find (arg) : Convert.ChangeType (arg, type, CultureInfo.InvariantCulture);
		// Send prints what the method throws instead of passing it on to Run.
		Engine.Send (script, names [1], value);
	}

	static void Show (GameObject go, int depth) {
		var t = go.transform;
		// Each level of depth indents by two spaces. Only values that differ from the defaults are
		// added, e.g. a popup at scale 0 shows " scale (0, 0, 0)".
		var line = new StringBuilder (new string (' ', 2 * depth) + go.name);
		line.Append (go.activeSelf ? "" : " inactive");
		line.Append (t.localScale == new Vector3 (1, 1, 1) ? "" : " scale " + t.localScale);
		line.Append (t.localPosition == new Vector3 () ? "" : " position " + t.localPosition);
		line.Append (go.GetComponent<Text> () is Text text ? " text \"" + text.text + "\" color " + text.color : "");
		line.Append (go.GetComponent<Image> () is Image image ? " fill " + image.fillAmount.ToString (CultureInfo.InvariantCulture) : "");
		line.Append (go.GetComponent<RawImage> () is RawImage raw ? " texture " + raw.texture : "");
		line.Append (go.GetComponent<Slider> () is Slider slider ? " value " + slider.value.ToString (CultureInfo.InvariantCulture) : "");
		// AudioListener.volume is global, so it is shown on the object that holds the
		// AudioManager.
		line.Append (go.GetComponent<AudioManager> () != null ? " volume " + AudioListener.volume.ToString (CultureInfo.InvariantCulture) : "");
		line.Append (go.GetComponent<RCC_CarControllerV3> () is RCC_CarControllerV3 car ? " canControl " + (car.canControl ? "true" : "false") : "");
		Engine.mOut.WriteLine (line);
		// Children come in the order they were parented, each one level deeper.
		for (int i = 0; i < t.childCount; i++) {
			Show (t.GetChild (i).gameObject, depth + 1);
		}
	}

	static void Managers () {
		// Both scenes build the same five service objects, since a scene load destroys every
		// object of the one before.
		foreach (var type in new[] { typeof (GameServicesManager), typeof (AdmobManager), typeof (UnityAdsManager), typeof (PurchaseManager), typeof (FacebookManager) }) {
			new GameObject (type.Name).AddComponent (type);
		}
	}

	static void Menu () {
		Managers ();
		// Camera.main finds this object by its MainCamera tag.
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
		Script<GameMenu> ();
		Script<CustomSplashScreenHandler> ();
		Script<MenuHandler> ();
		Script<OptionsHandler> ();
		Script<StatsHandler> ();
		Script<GameResetHandler> ();
		Script<ShopHandler> ();
		Script<RateUsHandler> ();
		Script<InternetConnectionHandler> ();
		var audio = Script<AudioManager> ();
		audio.MusicSlider.onValueChanged = value => audio.OnVolumeChange ();
		var buttons = Script<MenuButtonsHandler> ();
		buttons.mNormalColor = new Color (1, 1, 1);
		buttons.mHighlightColor = new Color (1, 0.8f, 0);
		Script<XMLParsingURL> ();
		// Each of the 40 skull placeholders gets three hidden children, Skull0 to Skull2.
		foreach (var skulls in Script<LevelSelectionHandler> ().mLevelSkulls) {
			for (int i = 0; i < 3; i++) {
				Placeholder ("Skull" + i, skulls.transform).SetActive (false);
			}
		}
		var players = Script<PlayerSelectionHandler> ();
		// One price per vehicle, six in all; the first vehicle is free.
		players.mVehiclePrices = new[] { 0, 5000, 10000, 20000, 35000, 50000 };
		foreach (var vehicle in players.mVehicles) {
			// The vehicles become prefabs, out of the scene and getting no messages, so only
			// copies made by Instantiate join the scene.
			Engine.Prefab (vehicle);
		}
		foreach (var button in players.mSelectVehicleButtons) {
			// Buttons get a RawImage and stat bars an Image, whose texture and fillAmount show
			// then prints.
			button.AddComponent<RawImage> ();
		}
		foreach (var bar in players.mVehicleSpecificationValues) {
			bar.AddComponent<Image> ();
		}
	}

	static void Game () {
		Managers ();
		Script<GameManager> ();
		var level = Script<LevelManager> ();
		// Stage i lies at x = 1000 i: its spawn point there, its checkpoint 500 ahead and its destination 1000 ahead.
		level.mCheckpoints = new GameObject [40];
		for (int i = 0; i < 40; i++) {
			// Children use local positions, so stage 3 has its checkpoint at world (3000, 0, 500)
			// and its destination at (3000, 0, 1000).
			level.mStages [i].transform.position = level.mInstantiatePositions [i].transform.position = new Vector3 (1000 * i, 0, 0);
			level.mCheckpoints [i] = Part ("Checkpoint", level.mStages [i].transform, "Checkpoint", true);
			level.mCheckpoints [i].transform.localPosition = new Vector3 (0, 0, 500);
			Part ("Destination", level.mStages [i].transform, "Destination", true).transform.localPosition = new Vector3 (0, 0, 1000);
		}
		foreach (var vehicle in level.mPlayers) {
			// Tagged Player with a solid collider: touching an Obstacle or Rock sends collisions,
			// while a Checkpoint or Destination gives triggers.
			vehicle.tag = "Player";
			vehicle.AddComponent<Collider> ();
			vehicle.AddComponent<RCC_CarControllerV3> ();
			vehicle.AddComponent<PlayerCollisions> ();
			Placeholder ("_ParticleSystems", vehicle.transform).SetActive (false);
			// Made a prefab only after its parts are added, so copies carry the controller,
			// collision script and hidden particle child too.
			Engine.Prefab (vehicle);
		}
		Part ("Obstacle", null, "Obstacle", false);
		// The rock sits at the origin with no parent and carries a CarCrash script, wired like the
		// other scripts.
		Script<CarCrash> (Part ("Rock", null, "Untagged", false));
		Script<GameProgress> ();
		Script<StarCounter> ();
		Script<SaveMeHandler> ();
		// These two get an AudioSource, whose Play only prints.
		Script<LevelCompletedHandler> ().gameObject.AddComponent<AudioSource> ();
		Script<LevelFailedHandler> ().gameObject.AddComponent<AudioSource> ();
		Script<PauseHandler> ();
		Script<VehicleControls> ();
		Script<TipsHandler> ();
		Script<InGameRewards> ();
		new GameObject ("RCC_Camera").AddComponent<RCC_Camera> ();
		new GameObject ("RCC_MobileButtons").AddComponent<RCC_MobileButtons> ();
	}

	/// <summary>
	/// One object for the script, each of its unset fields wired to a placeholder named after the field.
	/// </summary>
	static T Script<T> (GameObject go = null) where T : MonoBehaviour {
		// Scene builders run while the engine is building, so Awake waits until the whole scene
		// exists and the fields below are wired first. With go given, the script joins that
		// object; otherwise a new one named after the type.
		var script = (go ?? new GameObject (typeof (T).Name)).AddComponent<T> ();
		// Only public instance fields are filled; private and static ones stay as the script's own
		// code leaves them.
		foreach (var field in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			// Unity keeps a script's public strings as empty ones.
			if (field.FieldType == typeof (string) && field.GetValue (script) == null) {
				field.SetValue (script, "");
			}
			// For an array the element type decides, so arrays of GameObjects or components are
			// filled too.
			var type = field.FieldType.IsArray ? field.FieldType.GetElementType () : field.FieldType;
			// Fields the script's initializer already set are left alone; the field's name becomes
			// both the lookup key and the object's name.
			if (field.GetValue (script) == null && (type == typeof (GameObject) || type.IsSubclassOf (typeof (Component)) || type == typeof (Texture))) {
				field.SetValue (script, Placeholder (field.FieldType, field.Name, field.Name, script.transform));
			}
		}
		return script;
	}

	/// <summary>
	/// Popups start at scale 0, tweened buttons off screen and the few in mHidden inactive.
	/// </summary>
	static object Placeholder (Type type, string field, string name, Transform parent) {
		if (type.IsArray) {
			// Fields not in mSizes get one element. Elements are named after the field with their
			// index, e.g. mStages0 to mStages39.
			var items = Array.CreateInstance (type.GetElementType (), mSizes.GetValueOrDefault (field, 1));
			for (int i = 0; i < items.Length; i++) {
				items.SetValue (Placeholder (type.GetElementType (), field, field + i, parent), i);
			}
			return items;
		}
		if (type == typeof (Texture)) {
			// A texture is a plain object, not a GameObject, so it gets no place in the tree.
			return new Texture2D { name = name };
		}
		var go = Placeholder (name, parent);
		// Hiding goes by field, so every element of a hidden array starts inactive; a later
		// SetActive(true) wakes their scripts.
		go.SetActive (!mHidden.Contains (field));
		if (field.Contains ("popup", StringComparison.OrdinalIgnoreCase)) {
			go.transform.localScale = new Vector3 ();
		}
		// field == name holds only for single fields, never for array elements, so items such as
		// mStarObj0 are not moved off screen.
		if (field == name && (field.StartsWith ("Tween") || field.StartsWith ("m") && (field.EndsWith ("Obj") || field.EndsWith ("Button")))) {
			go.transform.localPosition = new Vector3 (-1024, 0, 0);
		}
		// For a component type the field gets the component, not the object that holds it.
		return type == typeof (GameObject) ? go : go.AddComponent (type);
	}

	static GameObject Placeholder (string name, Transform parent) {
		var go = new GameObject (name);
		// Parented under the script's object, so show lists placeholders beneath their script.
		go.transform.parent = parent;
		return go;
	}

	static GameObject Part (string name, Transform parent, string tag, bool trigger) {
		var go = Placeholder (name, parent);
		go.tag = tag;
		// Every part gets a collider: Checkpoint and Destination as triggers, Obstacle and Rock as
		// solid ones.
		go.AddComponent<Collider> ().isTrigger = trigger;
		return go;
	}
	#endregion
}
