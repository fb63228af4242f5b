// Plays the player's typed commands on the loaded level, doing the engine's part: a tap or drag on
// an object sends it Unity's mouse messages, a key goes down and is held for the frames given, and
// time runs only inside commands. The output gets the engine's reports and what print shows.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Player {
	readonly TextWriter output;

	public Player (TextWriter output) {
		this.output = output;
		Engine.Reset (output);
		Levels.Register ();
		Load (0);
	}

	public void Run (string line) {
		var words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words[0]) {
			case "load":
				Load (int.Parse (words[1]));
				break;
			case "tap":
				Tap (Named (words[1]));
				break;
			case "drag":
				DragTo (Named (words[1]), Number (words[2]), Number (words[3]), words.Length > 4 ? int.Parse (words[4]) : 1);
				break;
			case "key":
				var key = (KeyCode)Enum.Parse (typeof (KeyCode), words[1], true);
				Frame (() => Input.keysDown.Add (key));
				for (int i = words.Length > 2 ? int.Parse (words[2]) : 1; i > 1; i--) {
					Frame (null);
				}
				break;
			case "wait":
				for (int i = Engine.FramesOf (Number (words[1])); i > 0; i--) {
					Frame (null);
				}
				break;
			case "print":
				Print (words.Length > 1 ? Named (words[1]) : null);
				break;
			default:
				output.WriteLine ("Unknown command " + words[0] + ": use load, tap, drag, key, wait or print");
				break;
			}
		} catch (IndexOutOfRangeException) {
			output.WriteLine ("Missing argument: " + line);
		} catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException) {
			output.WriteLine ("Bad argument: " + line + " (" + e.Message + ")");
		}
	}

	static GameObject Named (string name) {
		var obj = GameObject.Find (name);
		if (obj == null) {
			throw new ArgumentException ("no active object named " + name);
		}
		return obj;
	}

	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	// One frame with the player's input. A level loaded in it starts in one more frame.
	static void Frame (Action input) {
		bool loaded = Engine.Frame (input);
		if (loaded) {
			Engine.Frame (null);
		}
	}

	static void Load (int index) {
		Frame (() => Application.LoadLevel (index));
	}

	static void Press (GameObject target) {
		Frame (() => {
			Input.mousePosition = target.transform.position;
			target.SendMessage ("OnMouseDown");
		});
	}

	static void Tap (GameObject target) {
		Press (target);
		Frame (() => target.SendMessage ("OnMouseUp"));
	}

	// Pressed on the object, the mouse jumps to x y and is held there for frames frames, then let go.
	static void DragTo (GameObject target, float x, float y, int frames) {
		Press (target);
		Input.mousePosition = new Vector3 (x, y, 0f);
		for (int i = 0; i < frames; i++) {
			Frame (() => target.SendMessage ("OnMouseDrag"));
		}
		Frame (() => target.SendMessage ("OnMouseUp"));
	}

	// An object's transform and each component's state; with no object, the level, the cursor and
	// GameManager.
	void Print (GameObject obj) {
		if (obj == null) {
			output.WriteLine ("Level " + Application.loadedLevel + (Cursor.visible ? ", cursor shown" : ", cursor hidden"));
			foreach (var field in typeof (GameManager).GetFields ()) {
				output.WriteLine ("  " + field.Name + " " + field.GetValue (GameManager.Instance));
			}
			return;
		}
		var t = obj.transform;
		output.WriteLine (obj.name + ": active, position " + t.position + ", scale " + t.localScale + ", rotation " + t.eulerAngles);
		foreach (var component in obj.GetComponents<Component> ()) {
			if (component != t) {
				output.WriteLine ("  " + component.GetType ().Name + " " + component);
			}
		}
	}
}
