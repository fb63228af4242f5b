// Stand-in for iTween, the tweening library: MoveTo, ScaleTo, RotateTo and Hash, with the ease and
// loop types that src/ names. A tween is a component on its object, stepped by the engine's frames:
// it waits out its delay, then takes the object from where it is then to the target over its time
// (linearly, whatever the ease type), then calls oncomplete; a pingPong tween goes back and forth
// for ever. The same tween asked for again while it runs is not added twice.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, spring, easeOutBounce }
	public enum LoopType { none, pingPong }

	// "position", "scale" or "rotation": the transform value the tween moves.
	string property;
	Hashtable args;
	int startFrame;
	bool begun;
	Vector3 from, to;

	// Keys are read whatever their case.
	public static Hashtable Hash (params object[] args) {
		var table = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Add (target, "position", args);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Add (target, "scale", args);
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		Add (target, "rotation", args);
	}

	static void Add (GameObject target, string property, Hashtable args) {
		if (target.GetComponents<iTween> ().Any (t => t.property == property && SameArgs (t.args, args))) {
			return;
		}
		var tween = target.AddComponent<iTween> ();
		tween.property = property;
		tween.args = args;
		tween.startFrame = Engine.frame;
		tween.Step ();
	}

	static bool SameArgs (Hashtable a, Hashtable b) {
		return a.Count == b.Count && a.Keys.Cast<object> ().All (key => b.ContainsKey (key) && Equals (a[key], b[key]));
	}

	void Update () {
		Step ();
	}

	void Step () {
		int elapsed = Engine.frame - startFrame - Engine.FramesOf (Number ("delay", 0f));
		if (elapsed < 0) {
			return;
		}
		if (!begun) {
			begun = true;
			from = Value ();
			var given = args.ContainsKey (property) ? (Vector3)args[property] : from;
			to = new Vector3 (Number ("x", given.x), Number ("y", given.y), Number ("z", given.z));
		}
		int frames = Engine.FramesOf (Number ("time", 1f));
		double t = frames == 0 ? 1 : (double)elapsed / frames;
		bool pingPong = Equals (args["looptype"], LoopType.pingPong);
		if (pingPong) {
			t %= 2;
			t = t > 1 ? 2 - t : t;
		}
		SetValue (t >= 1 ? to : Vector3.Lerp (from, to, (float)t));
		if (t >= 1 && !pingPong) {
			Destroy (this);
			if (args.ContainsKey ("oncomplete")) {
				var target = args["oncompletetarget"] as GameObject ?? gameObject;
				target.SendMessage ((string)args["oncomplete"]);
			}
		}
	}

	float Number (string key, float fallback) {
		return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : fallback;
	}

	Vector3 Value () {
		return property == "position" ? transform.position : property == "scale" ? transform.localScale : transform.eulerAngles;
	}

	void SetValue (Vector3 value) {
		if (property == "position") {
			transform.position = value;
		} else if (property == "scale") {
			transform.localScale = value;
		} else {
			transform.eulerAngles = value;
		}
	}

	public override string ToString () {
		return property + " to " + (begun ? to.ToString () : "(waiting)");
	}
}
