// Stand-in for 2D Toolkit (tk2d): sprites and their collections, buttons and sprite animators, with
// the members that src/ calls. Nothing is drawn: a sprite keeps its colour, sorting order and sprite.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData {
	public string[] spriteNames = new string[0];

	public int GetSpriteIdByName (string name) {
		return Array.IndexOf (spriteNames, name);
	}
}

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color (1f, 1f, 1f, 1f);
	public int SortingOrder;
	public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData ();
	public int spriteId;

	public void SetSprite (int newSpriteId) {
		spriteId = newSpriteId;
	}

	public string spriteName {
		get { return spriteId >= 0 && spriteId < Collection.spriteNames.Length ? Collection.spriteNames[spriteId] : name; }
	}

	public override string ToString () {
		return spriteName + ", alpha " + color.a.ToString ("0.###") + ", sorting order " + SortingOrder;
	}
}

// A press sends the ActionDown message to targetObject.
public class tk2dButton : MonoBehaviour {
	public GameObject targetObject;
	public string ActionDown;

	void OnMouseDown () {
		if (targetObject != null) {
			targetObject.SendMessage (ActionDown);
		}
	}

	public override string ToString () {
		return "sends " + ActionDown;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public bool Playing;

	public void Play () {
		Playing = true;
	}

	public void Stop () {
		Playing = false;
	}

	public override string ToString () {
		return Playing ? "playing" : "stopped";
	}
}
