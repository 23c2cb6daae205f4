// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, components and their messages,
// frames and time, scenes, PlayerPrefs, input, Application, touches and the Social service, as far as the
// game's scripts call them. Nothing is drawn, simulated or played. The host drives it through Engine.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: scenes, frames, keys and touches.
	/// </summary>
	public static class Engine
	{
		#region Public Variables
		public static float mFrameTime = 1 / 30f;
		public static TextWriter mOut = Console.Out;
		#endregion

		#region Internal Variables
		internal static List<GameObject> mObjects = new List<GameObject> ();
		internal static List<(string name, Action build)> mScenes = new List<(string, Action)> ();
		internal static int mActiveScene = -1, mPendingScene = -1;
		internal static AsyncOperation mLoading;
		internal static double mTime;
		internal static HashSet<KeyCode> mKeys = new HashSet<KeyCode> ();
		static bool mBuilding;
		internal static List<(MonoBehaviour owner, string method, double time)> mInvokes = new List<(MonoBehaviour, string, double)> ();
		internal static List<Coroutine> mCoroutines = new List<Coroutine> ();
		#endregion

		#region Public Methods
		/// <summary>
		/// Registers a scene's builder; build indices follow the order of registration.
		/// </summary>
		public static void AddScene (string name, Action build) {
			mScenes.Add ((name, build));
		}

		public static IEnumerable<GameObject> Objects => mObjects.ToList ();

		/// <summary>
		/// The scene object of that name, an active one first.
		/// </summary>
		public static GameObject Find (string name) {
			return mObjects.Where (g => g.name == name).OrderBy (g => !g.activeInHierarchy).FirstOrDefault ();
		}

		/// <summary>
		/// Takes the object and its children out of the scene: an asset that gets no messages.
		/// </summary>
		public static GameObject Prefab (GameObject go) {
			go.transform.parent = null;
			foreach (var g in go.Tree ()) {
				g.mAsset = true;
				mObjects.Remove (g);
			}
			return go;
		}

		public static void Press (KeyCode key) {
			mKeys.Add (key);
		}

		/// <summary>
		/// Makes two objects touch: triggers when either collider is one, else a collision, sent to both.
		/// </summary>
		public static void Touch (GameObject a, GameObject b) {
			Collider ca = a.GetComponent<Collider> (), cb = b.GetComponent<Collider> ();
			foreach (var (self, other, collider) in new[] { (a, b, cb), (b, a, ca) }) {
				foreach (var mb in Scripts (new[] { self })) {
					if (ca.isTrigger || cb.isTrigger) {
						Send (mb, "OnTriggerEnter", collider);
					} else {
						Send (mb, "OnCollisionEnter", new Collision { transform = other.transform });
					}
				}
			}
		}

		/// <summary>
		/// One frame: Start for the new scripts, Update, due invokes, coroutines, then a pending scene load.
		/// </summary>
		public static void Frame () {
			Time.deltaTime = mFrameTime * Time.timeScale;
			mTime += Time.deltaTime;
			var scripts = Scripts (mObjects);
			foreach (var mb in scripts.Where (mb => !mb.mStarted)) {
				if (Live (mb)) {
					mb.mStarted = true;
					Send (mb, "Start");
				}
			}
			foreach (var mb in scripts.Where (mb => mb.mStarted)) {
				Send (mb, "Update");
			}
			foreach (var invoke in mInvokes.Where (i => i.time <= mTime + 1e-6).OrderBy (i => i.time).ToList ()) {
				mInvokes.Remove (invoke);
				if (!invoke.owner.mDestroyed) {
					Send (invoke.owner, invoke.method);
				}
			}
			foreach (var c in mCoroutines.ToList ()) {
				if (mCoroutines.Contains (c) && Live (c.mOwner) && Ready (c) && !Step (c)) {
					mCoroutines.Remove (c);
				}
			}
			mKeys.Clear ();
			if (mPendingScene >= 0) {
				Load ();
			}
		}

		/// <summary>
		/// Sends a message to a script by name, as Unity does, printing what it throws.
		/// </summary>
		public static void Send (MonoBehaviour mb, string message, params object[] args) {
			var method = mb.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && Live (mb)) {
				Call (() => {
					method.Invoke (mb, method.GetParameters ().Length == 0 ? null : args);
					return true;
				});
			}
		}
		#endregion

		#region Internal Methods
		internal static bool Live (MonoBehaviour mb) => !mb.mDestroyed && mb.gameObject.activeInHierarchy;

		static List<MonoBehaviour> Scripts (IEnumerable<GameObject> objects) => objects.SelectMany (g => g.mComponents.OfType<MonoBehaviour> ()).ToList ();

		/// <summary>
		/// Awake once, then OnEnable, for each live script in turn; nothing while a scene is being built.
		/// </summary>
		internal static void Wake (IEnumerable<GameObject> objects) => Wake (Scripts (objects));

		internal static void Wake (List<MonoBehaviour> scripts) {
			foreach (var mb in scripts) {
				if (mBuilding || mb.gameObject.mAsset || !Live (mb)) {
					continue;
				}
				if (!mb.mAwoken) {
					mb.mAwoken = true;
					Send (mb, "Awake");
				}
				Send (mb, "OnEnable");
			}
		}

		internal static void Invoke (MonoBehaviour owner, string method, float time) {
			mInvokes.Add ((owner, method, mTime + time));
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { mOwner = owner, mRoutine = routine };
			if (Step (c)) {
				mCoroutines.Add (c);
			}
			return c;
		}

		/// <summary>
		/// Runs a coroutine to its next yield; false once it has ended or thrown.
		/// </summary>
		static bool Step (Coroutine c) {
			if (!Call (c.mRoutine.MoveNext)) {
				return false;
			}
			c.mWait = c.mRoutine.Current;
			if (c.mWait is WaitForSeconds wait) {
				c.mUntil = mTime + wait.mSeconds;
			}
			return true;
		}

		static bool Ready (Coroutine c) => c.mWait switch {
			WaitForSeconds => mTime + 1e-6 >= c.mUntil,
			AsyncOperation operation => operation.isDone,
			WWW www => www.isDone,
			_ => true
		};

		static bool Call (Func<bool> action) {
			try {
				return action ();
			} catch (Exception e) {
				e = e is TargetInvocationException ? e.InnerException : e;
				mOut.WriteLine (e.GetType ().Name + ": " + e.Message + "\n  " + e.StackTrace?.Split ('\n').Select (l => l.Trim ()).FirstOrDefault (l => !l.StartsWith ("at System.")));
				return false;
			}
		}

		/// <summary>
		/// Destroys the active scene's objects, builds the pending one, then wakes its scripts in order.
		/// </summary>
		static void Load () {
			foreach (var go in mObjects.ToList ()) {
				Object.Destroy (go);
			}
			mInvokes.Clear ();
			mCoroutines.Clear ();
			mActiveScene = mPendingScene;
			mPendingScene = -1;
			mBuilding = true;
			mScenes [mActiveScene].build ();
			mBuilding = false;
			Wake (mObjects);
			if (mLoading != null) {
				mLoading.isDone = true;
				mLoading = null;
			}
		}
		#endregion
	}

	public class Object
	{
		internal bool mDestroyed;
		string mName;

		public virtual string name { get => mName; set => mName = value; }

		// A destroyed object equals null and converts to false, as in Unity.
		public static bool operator == (Object a, Object b) => ReferenceEquals (Alive (a), Alive (b));
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => Alive (o) is not null;
		static Object Alive (Object o) => o is null || o.mDestroyed ? null : o;
		public override string ToString () => name;

		/// <summary>
		/// Deep copy of a GameObject with its children and its components' field values.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			// Only a GameObject is copied here; Unity also accepts a component, cloning its object
			// and returning the copy's component.
			var copy = Copy (original as GameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy.Tree ());
			return copy as T;
		}

		static GameObject Copy (GameObject source, Transform parent) {
			var go = new GameObject (parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, mActive = source.mActive };
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.rotation = source.transform.rotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.mComponents.Where (c => c is not Transform)) {
				// MemberwiseClone copies fields as they are, so a script's references to objects
				// inside the original still point there; Unity remaps such references to the copy.
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = go;
				if (clone is MonoBehaviour mb) {
					mb.mAwoken = mb.mStarted = false;
				}
				go.mComponents.Add (clone);
			}
			foreach (var child in source.transform.mChildren) {
				Copy (child.gameObject, go.transform);
			}
			return go;
		}

		/// <summary>
		/// Destruction takes effect at once here, so the object equals null within the same frame;
		/// Unity destroys it at the end of the frame.
		/// </summary>
		public static void Destroy (Object o) {
			if (o is GameObject go) {
				go.transform.parent = null;
				foreach (var g in go.Tree ()) {
					g.mDestroyed = true;
					g.mComponents.ForEach (c => c.mDestroyed = true);
					Engine.mObjects.Remove (g);
				}
			} else if (o is Component c) {
				c.mDestroyed = true;
				c.gameObject.mComponents.Remove (c);
			} else if (o is not null) {
				o.mDestroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool mActive = true, mAsset;
		internal List<Component> mComponents = new List<Component> ();

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.mObjects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => mActive;
		public bool activeInHierarchy => mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity; only a change to active wakes
		/// scripts.
		/// </summary>
		public void SetActive (bool value) {
			bool wasActive = activeInHierarchy;
			mActive = value;
			if (!wasActive && activeInHierarchy) {
				Engine.Wake (Tree ());
			}
		}

		public T GetComponent<T> () => mComponents.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => mComponents.OfType<T> ().ToArray ();

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			mComponents.Add (c);
			if (c is MonoBehaviour mb && Engine.mObjects.Contains (this)) {
				Engine.Wake (new List<MonoBehaviour> { mb });
			}
			return c;
		}

		internal IEnumerable<GameObject> Tree () {
			return transform.mChildren.ToList ().SelectMany (t => t.gameObject.Tree ()).Prepend (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	/// <summary>
	/// Position is the parent's plus the local one; rotation and scale do not carry to children.
	/// </summary>
	public class Transform : Component
	{
		internal List<Transform> mChildren = new List<Transform> ();
		Transform mParent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get => mParent;
			set {
				mParent?.mChildren.Remove (this);
				mParent = value;
				value?.mChildren.Add (this);
			}
		}
		public Vector3 position {
			get => mParent == null ? localPosition : mParent.position + localPosition;
			set => localPosition = mParent == null ? value : value - mParent.position;
		}
		public Transform root => mParent == null ? this : mParent.root;
		public int childCount => mChildren.Count;
		public Transform GetChild (int index) => mChildren [index];
		/// <summary>
		/// Only a direct child with that exact name; Unity's Find also takes a path such as a/b.
		/// </summary>
		public Transform Find (string n) => mChildren.Find (t => t.name == n);
	}

	public class MonoBehaviour : Component
	{
		internal bool mAwoken, mStarted;

		public void Invoke (string methodName, float time) => Engine.Invoke (this, methodName, time);
		public void CancelInvoke (string methodName) => Engine.mInvokes.RemoveAll (i => i.owner == this && i.method == methodName);
		public bool IsInvoking (string methodName) => Engine.mInvokes.Exists (i => i.owner == this && i.method == methodName);
		public Coroutine StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
		public void StopCoroutine (IEnumerator routine) => Engine.mCoroutines.RemoveAll (c => c.mRoutine == routine);
		public static void print (object message) => Engine.mOut.WriteLine (message);
	}

	public class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal object mWait;
		internal double mUntil;
	}

	public class WaitForSeconds
	{
		internal float mSeconds;
		public WaitForSeconds (float seconds) { mSeconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>
	/// Fetches its URL with HttpClient, which follows the http_proxy setting; a coroutine that waits on
	/// it waits for the answer, up to 10 s.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient mClient = new HttpClient ();
		readonly Task<byte[]> mTask;
		readonly string mUrl;

		public WWW (string url) {
			mUrl = url;
			mTask = mClient.GetByteArrayAsync (url);
		}
		/// <summary>
		/// Reading isDone blocks the calling thread for up to 10 s here; in Unity it returns at
		/// once.
		/// </summary>
		public bool isDone => ((IAsyncResult)mTask).AsyncWaitHandle.WaitOne (10000);
		public Texture2D texture => new Texture2D { name = mUrl, bytes = mTask.Result };
		public void Dispose () { }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Saved values, kept in a file so that the next start finds them.
	/// </summary>
	public static class PlayerPrefs
	{
		static string mPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "OffroadRacing", "PlayerPrefs.txt");
		static Dictionary<string, string> mValues;

		public static string path { get => mPath; set { mPath = value; mValues = null; } }

		static Dictionary<string, string> Values => mValues ??= File.Exists (mPath)
			? File.ReadAllLines (mPath).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0) => Values.TryGetValue (key, out var v) ? int.Parse (v) : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => Values.TryGetValue (key, out var v) ? float.Parse (v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Values.GetValueOrDefault (key, defaultValue);
		public static void SetInt (string key, int value) => SetString (key, value.ToString ());
		public static void SetFloat (string key, float value) => SetString (key, value.ToString (CultureInfo.InvariantCulture));

		/// <summary>
		/// Each set writes the whole file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save or the application quits.
		/// </summary>
		public static void SetString (string key, string value) {
			Values [key] = value;
			Save ();
		}

		public static void DeleteAll () {
			Values.Clear ();
			Save ();
		}

		static void Save () {
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (mPath)));
			File.WriteAllLines (mPath, Values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode { UpArrow, R }

	public static class Input
	{
		public static bool GetKey (KeyCode key) => Engine.mKeys.Contains (key);
		/// <summary>
		/// Same as GetKey here: a key counts only in the frame after Press, because Frame clears
		/// the keys, while Unity's GetKey stays true as long as the key is held.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) => Engine.mKeys.Contains (key);
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string version = "";
		/// <summary>
		/// Settable here so the host can switch the network, where in Unity it is read-only.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void OpenURL (string url) => Engine.mOut.WriteLine ("Application.OpenURL: " + url);
	}

	/// <summary>
	/// Game services: keeps what is reported and prints it when its screens are asked for.
	/// </summary>
	public static class Social
	{
		public static Dictionary<string, long> mScores = new Dictionary<string, long> ();
		public static Dictionary<string, double> mProgress = new Dictionary<string, double> ();

		public static void ReportScore (long score, string board, Action<bool> callback) {
			mScores [board] = score;
			callback?.Invoke (true);
		}
		public static void ReportProgress (string achievement, double progress, Action<bool> callback) {
			mProgress [achievement] = progress;
			callback?.Invoke (true);
		}
		public static void ShowLeaderboardUI () {
			Engine.mOut.WriteLine ("Leaderboards:" + string.Concat (mScores.Select (s => $"\n  {s.Key}: {s.Value}")));
		}
		public static void ShowAchievementsUI () {
			Engine.mOut.WriteLine ("Achievements:" + string.Concat (mProgress.Select (s => $"\n  {s.Key}: {s.Value}")));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public Transform transform;
	}

	public class Camera : Component
	{
		public float aspect = 16 / 9f;
		public float fieldOfView = 60;
		public static Camera main => Engine.mObjects.FirstOrDefault (g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera> ();
	}

	public class AudioSource : Component
	{
		public void Play () => Engine.mOut.WriteLine ("AudioSource on " + name + ": play");
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public byte[] bytes;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static bool operator == (Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		/// <summary>
		/// t is not clamped here; Unity's Vector3.Lerp clamps it to 0 to 1.
		/// </summary>
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// Alpha is left out of the text, unlike Unity's Color.ToString, which prints RGBA.
		/// </summary>
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", r, g, b);
	}

	public static class Mathf
	{
		public static float Floor (float f) => (float)Math.Floor (f);
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class SpaceAttribute : Attribute { }

	public class HideInInspector : Attribute { }
}
