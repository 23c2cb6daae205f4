// Stand-in for the iTween tweening asset: Hash, ScaleTo and MoveTo. After its delay a tween moves
// localScale, or position (localPosition with islocal), linearly to the target: every ease type runs
// as linear.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutSine, easeInExpo, easeInOutElastic }

	Hashtable mArgs;
	bool mScale, mRunning;
	float mElapsed;
	Vector3 mFrom;

	/// <summary>
	/// Keys are read case-insensitively, so "X" is "x".
	/// </summary>
	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void ScaleTo (GameObject target, Hashtable args) => Tween (target, args, true);
	public static void MoveTo (GameObject target, Hashtable args) => Tween (target, args, false);

	static void Tween (GameObject target, Hashtable args, bool scale) {
		var tween = target.AddComponent<iTween> ();
		tween.mArgs = args;
		tween.mScale = scale;
	}

	float Number (string key, float otherwise) => mArgs.ContainsKey (key) ? Convert.ToSingle (mArgs [key]) : otherwise;

	Vector3 Value {
		get => mScale ? transform.localScale : mArgs ["islocal"] is true ? transform.localPosition : transform.position;
		set {
			if (mScale) {
				transform.localScale = value;
			} else if (mArgs ["islocal"] is true) {
				transform.localPosition = value;
			} else {
				transform.position = value;
			}
		}
	}

	void Update () {
		mElapsed += Time.deltaTime;
		float delay = Number ("delay", 0);
		if (mElapsed < delay) {
			return;
		}
		if (!mRunning) {
			// A tween that starts stops the running one of the same kind on this object.
			foreach (var other in gameObject.mComponents.OfType<iTween> ().Where (t => t.mRunning && t.mScale == mScale).ToList ()) {
				Destroy (other);
			}
			mRunning = true;
			mFrom = Value;
		}
		var target = mArgs ["position"] is Vector3 p ? p : new Vector3 (Number ("x", mFrom.x), Number ("y", mFrom.y), Number ("z", mFrom.z));
		float time = Number ("time", 1);
		float t = time <= 0 ? 1 : Math.Min (1, (mElapsed - delay) / time);
		Value = Vector3.Lerp (mFrom, target, t);
		if (t >= 1) {
			Destroy (this);
		}
	}
}
