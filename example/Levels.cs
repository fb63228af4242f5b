// The build's three levels, in place of Unity's scenes: each builder makes the named objects that
// the scripts look up, with the components that they read, and wires the buttons to the scripts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Levels {
	/// <summary>
	/// Start points: each level's NextButton sits at x 12, the sink's plates and glasses at x −12.
	/// </summary>
	static readonly Vector3 offScreenLeft = new Vector3 (-12f, 0f, 0f);
	static readonly Vector3 offScreenRight = new Vector3 (12f, 0f, 0f);

	/// <summary>
	/// Keys are the build indices that Application.LoadLevel asks for. Engine.Reset clears this
	/// table, so Player calls this after Reset, and a repeated index replaces its builder.
	/// </summary>
	public static void Register () {
		Engine.AddLevel (0, Menu);
		Engine.AddLevel (1, Room);
		Engine.AddLevel (2, Sink);
	}

	/// <summary>
	/// The constructor adds the object to Engine.objects, so it belongs to the level being built.
	/// Each AddComponent sends Awake at once, in the order given, while Start waits for the next
	/// frame.
	/// </summary>
	static GameObject Make (string name, params Type[] components) {
		var obj = new GameObject (name);
		foreach (var type in components) {
			obj.AddComponent (type);
		}
		return obj;
	}

	static GameObject[] MakeEach (string[] names, params Type[] components) {
		// ToArray makes every object now, even where the caller drops the result; a lazy Select
		// alone would make none.
		return names.Select (name => Make (name, components)).ToArray ();
	}

	// Wired as Policy.Start wires its own button: a press sends method to target.
	static GameObject Button (string name, GameObject target, string method, params Type[] components) {
		var obj = Make (name, components);
		// A tap sends OnMouseDown to every component of the object, and this one passes method on
		// to target.
		var button = obj.AddComponent<tk2dButton> ();
		button.targetObject = target;
		button.ActionDown = method;
		return obj;
	}

	static void Menu () {
		Make ("PrivacyPolicy", typeof (tk2dSprite), typeof (Policy));
		// The panel parents both buttons, and Find sees only objects active along with their
		// parents, so the buttons are found only while the panel is active.
		var prompt = Make ("RatePrompt");
		var panel = Make ("RatePanel");
		Button ("RateButton", prompt, "Rate").transform.parent = panel.transform;
		// RateScript's Awake runs inside AddComponent before Pannle is set, so Start, on the next
		// frame, is the first message that sees the panel.
		Button ("NoThanksButton", prompt, "NoThanks").transform.parent = panel.transform;
		// Set as Unity's loader sets a serialized field.
		typeof (RateScript).GetField ("Pannle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (prompt.AddComponent<RateScript> (), panel);
	}

	static void Room () {
		var room = Make ("RoomOneClean", typeof (RoomOneClean));
		MakeEach (new[] { "SoapBubbles", "MopSmoke" }, typeof (Renderer), typeof (ParticleSystem));
		Make ("Sparks", typeof (Renderer), typeof (ParticleEmitter));
		Make ("HandIndicator", typeof (Renderer));
		MakeEach (new[] { "ClickSound", "ThatsGood" }, typeof (AudioSource));
		MakeEach (new[] { "HintBucket", "HintSpong", "HintMop", "Bucket" });
		// Chair1, Chair2 and Frame start tilted about z; the room tests expect their set messages
		// to bring z back to 0.
		Button ("Chair1", room, "SetChair1").transform.eulerAngles = new Vector3 (0f, 0f, 30f);
		Button ("Chair2", room, "SetChair2").transform.eulerAngles = new Vector3 (0f, 0f, -25f);
		Button ("Frame", room, "SetFrame").transform.eulerAngles = new Vector3 (0f, 0f, 15f);
		Button ("Fly", room, "KillFly");
		// The sprite is added before the button, and its own collection names ids 0 and 1, so the
		// id 1 that the tests expect after a tap reads as Coackroach-1.
		Button ("Coackroach", room, "KillRoaches", typeof (tk2dSprite)).GetComponent<tk2dSprite> ().Collection.spriteNames = new[] { "Coackroach", "Coackroach-1" };
		// Coackroach is not made draggable here; the tests find a Drag on it only after it is
		// tapped.
		MakeEach (new[] { "FriesFull", "Tissue", "KetchupBotle", "Pizza", "Plate", "Fries", "TissuesRoll", "Salad", "KetchupSplash", "Foam", "Mop" }, typeof (Drag));
		MakeEach (new[] { "FootRight", "FootLeft", "SnetRight", "SnetLeft" }, typeof (tk2dSprite));
		Button ("NextButton", room, "Next").transform.position = offScreenRight;
	}

	static void Sink () {
		var sink = Make ("Wash", typeof (Wash));
		MakeEach (new[] { "WaterPart", "SoapDropParticles", "BubblePart" }, typeof (Renderer), typeof (ParticleSystem));
		Make ("Sparks", typeof (Renderer), typeof (ParticleEmitter));
		Make ("Indicator", typeof (Renderer));
		MakeEach (new[] { "TapSound", "ClickSound", "VeryGood" }, typeof (AudioSource));
		foreach (var animator in MakeEach (new[] { "SinkAnim", "WaterAnimation" }, typeof (tk2dSpriteAnimator))) {
			animator.GetComponent<tk2dSpriteAnimator> ().Play ();
		}
		// All six start at scale zero, so a ScaleTo on them grows from nothing, because iTween
		// reads its from value when its delay ends.
		var grown = MakeEach (new[] { "Water", "SinkWater" }).Concat (MakeEach (new[] { "FoamSpread1", "FoamSpread2", "FoamSpread3", "FoamSpread4" }, typeof (tk2dSprite), typeof (tk2dSpriteAnimator)));
		foreach (var obj in grown) {
			obj.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		MakeEach (new[] { "OilSpread1", "OilSpread2", "OilSpread3", "OilSpread4", "Glass11", "Glass22", "Glass33", "Glass44" }, typeof (tk2dSprite));
		foreach (var dish in MakeEach (new[] { "Plate1", "Plate2", "Plate3", "Plate4", "Glass1", "Glass2", "Glass3", "Glass4" }, typeof (Drag))) {
			dish.transform.position = offScreenLeft;
		}
		Make ("SpongWash", typeof (Drag));
		Button ("StartButton", sink, "StartWashing");
		Button ("LiquidSoap", sink, "GoAndCleanPlate").transform.position = new Vector3 (4.155121f, 0.2185106f, 0f);
		Button ("StopButton", sink, "Stop");
		Button ("NextButton", sink, "Next").transform.position = offScreenRight;
	}
}
