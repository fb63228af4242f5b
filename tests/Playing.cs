// Each test starts a new run of the example and plays its levels through the game's scripts, as a
// player would. The engine's state is shared, so tests run one at a time.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Playing {
	protected readonly StringWriter output = new StringWriter ();
	readonly Player player;

	protected Playing () {
		player = new Player (output);
	}

	protected void Play (params string[] commands) {
		foreach (var command in commands) {
			player.Run (command);
		}
	}

	protected static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	protected static Transform At (string name) {
		return Find (name).transform;
	}

	protected static T Part<T> (string name) {
		return Find (name).GetComponent<T> ();
	}

	protected static float Alpha (string name) {
		return Part<tk2dSprite> (name).color.a;
	}

	protected static GameManager Game {
		get { return GameManager.Instance; }
	}
}
