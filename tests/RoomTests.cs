/*
 * Plays the room level in its required order: the chairs, fly and roach, then the litter dragged
 * to the bin, the frame, the footprints with Foam, the stains with Mop, then Next. Game.SetRoomOne
 * counts each step, reaching 14 after the litter and 19 at the end. Steps taken out of order leave
 * the count and the positions as they were.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoomTests : Playing {
	/// <summary>
	/// Ten items, each worth one count once it is in the bin. Coackroach is among them because a
	/// tap makes it draggable.
	/// </summary>
	static readonly string[] litter = { "FriesFull", "Tissue", "KetchupBotle", "Pizza", "Plate", "Fries", "TissuesRoll", "Salad", "KetchupSplash", "Coackroach" };
	/// <summary>
	/// Drag objects are made at the origin, and a drop outside the bin brings them back there.
	/// </summary>
	static readonly Vector3 origin = new Vector3 (0f, 0f, 0f);

	/// <summary>
	/// Four taps and ten one-frame drags make 4 + 10 = 14.
	/// </summary>
	void TidyToFourteen () {
		Play ("load 1", "tap Chair1", "tap Chair2", "tap Fly", "tap Coackroach");
		foreach (var item in litter) {
			Play ("drag " + item + " -4.3 -2.6");
		}
	}

	[Fact]
	public void TappingChairsFlyAndRoachCountsEach () {
		// The wait of one second, 60 frames, lets the rotations run out before the angles are
		// read.
		Play ("load 1", "tap Chair1", "tap Chair2", "wait 1", "tap Fly", "tap Coackroach");
		Assert.Equal (4, Game.SetRoomOne);
		Assert.Equal (0f, At ("Chair1").eulerAngles.z);
		Assert.Equal (0f, At ("Chair2").eulerAngles.z);
		Assert.Equal (12f, At ("Fly").position.x);
		// Id 1 is the second name that Levels gives this sprite.
		Assert.Equal (1, Part<tk2dSprite> ("Coackroach").spriteId);
		Assert.NotNull (Part<Drag> ("Coackroach"));
		Assert.Equal (new Vector3 (0f, 1.3f, 0f), At ("HintBucket").position);
		Assert.Equal (new Vector3 (-0.8305795f, 0.3294748f, 0f), At ("HandIndicator").position);
	}

	[Fact]
	public void LitterInTheBinCountsOnceAndShrinks () {
		TidyToFourteen ();
		// Pizza is dragged again once it is already in the bin. The count stays at 14, and Pizza
		// keeps the bin point that the loop below checks.
		Play ("drag Pizza 1 1", "wait 1");
		Assert.Equal (14, Game.SetRoomOne);
		foreach (var item in litter) {
			// Every item ends at the same fixed point, not where it was dropped.
			Assert.Equal (new Vector3 (-4.123029f, -2.299579f, 0f), At (item).position);
			Assert.Equal (origin, At (item).localScale);
		}
		Assert.Equal (12f, At ("HintBucket").position.x);
		Assert.True (Cursor.visible);
	}

	[Fact]
	public void FrameThenFootprintsThenStains () {
		TidyToFourteen ();
		Play ("tap Frame");
		Assert.Equal (15, Game.SetRoomOne);
		Assert.Equal (0f, At ("Frame").eulerAngles.z);
		// The foam is held for 210 frames, 3.5 seconds, on the right footprint.
		Play ("drag Foam 2.5 -2.5 210");
		Assert.Equal (16, Game.SetRoomOne);
		Assert.True (Alpha ("FootRight") <= 0f);
		Play ("drag Foam -1.2 -2.9 210");
		Assert.Equal (17, Game.SetRoomOne);
		Assert.True (Alpha ("FootLeft") <= 0f);
		Assert.Equal (12f, At ("Foam").position.x);
		// The mop needs only 25 frames on a stain.
		Play ("drag Mop 3 1.5 25");
		Assert.Equal (18, Game.SetRoomOne);
		Assert.True (Alpha ("SnetRight") <= 0f);
		Play ("drag Mop 0 1.5 25");
		Assert.Equal (19, Game.SetRoomOne);
		Assert.True (Alpha ("SnetLeft") <= 0f);
		Assert.Equal (12f, At ("Mop").position.x);
	}

	[Fact]
	public void CleanRoomBringsNextWhichLoadsTheSinkAndAnAd () {
		TidyToFourteen ();
		Play ("tap Frame", "drag Foam 2.5 -2.5 210", "drag Foam -1.2 -2.9 210", "drag Mop 3 1.5 25", "drag Mop 0 1.5 25", "wait 2");
		Assert.Equal (-12f, At ("Bucket").position.x);
		Assert.Equal (3.863771f, At ("NextButton").position.x);
		Assert.Equal (50, Part<ParticleEmitter> ("Sparks").particlesEmitted);
		Assert.Equal (1, Part<AudioSource> ("ThatsGood").timesPlayed);
		// Four more seconds emit nothing more, so the sparks burst only once.
		Play ("wait 4");
		Assert.Equal (50, Part<ParticleEmitter> ("Sparks").particlesEmitted);
		// The tap takes two frames and the wait 54 more, and the sink is not loaded yet. One more
		// tenth of a second, 6 frames, loads it.
		Play ("tap NextButton", "wait 0.9");
		Assert.Equal (1, Application.loadedLevel);
		Play ("wait 0.1");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Contains ("AdMob: an interstitial would show here", output.ToString ());
		// Escape is down for one frame, and the load it asks for runs at that frame's end.
		Play ("load 1", "key Escape");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void Chair2BeforeChair1DoesNothing () {
		Play ("load 1", "tap Chair2", "wait 1");
		Assert.Equal (0, Game.SetRoomOne);
		Assert.Equal (-25f, At ("Chair2").eulerAngles.z);
	}

	[Fact]
	public void FrameBefore14DoesNothing () {
		Play ("load 1", "tap Chair1", "tap Frame");
		Assert.Equal (1, Game.SetRoomOne);
		Assert.NotEqual (0f, At ("Frame").eulerAngles.z);
	}

	[Fact]
	public void LitterDroppedOutsideTheBinGoesBackUncounted () {
		Play ("load 1", "drag Pizza 1 1");
		Assert.Equal (0, Game.SetRoomOne);
		Assert.Equal (origin, At ("Pizza").position);
	}

	[Fact]
	public void FootLeftWaitsForFootRight () {
		TidyToFourteen ();
		// With FootRight still showing, 20 frames on FootLeft leave its alpha at 1 and the count
		// at 15.
		Play ("tap Frame", "drag Foam -1.2 -2.9 20");
		Assert.Equal (1f, Alpha ("FootLeft"));
		Assert.Equal (15, Game.SetRoomOne);
	}

	[Fact]
	public void DraggedObjectFollowsTheMouseAndReturnsOnRelease () {
		Play ("load 1");
		var seen = new List<string> ();
		var drag = Part<Drag> ("Mop");
		drag.ActionDownEvent += () => seen.Add ("down");
		drag.ActionMoveEvent += () => seen.Add ("move to " + At ("Mop").position + (Cursor.visible ? ", cursor shown" : ", cursor hidden"));
		drag.ActionUpEvent += () => seen.Add ("up");
		// Two held frames give two move events. The camera maps the mouse one to one, so Mop sits
		// at exactly (-2, -1, 0), and the cursor is hidden while it is dragged.
		Play ("drag Mop -2 -1 2");
		Assert.Equal (new[] { "down", "move to (-2, -1, 0), cursor hidden", "move to (-2, -1, 0), cursor hidden", "up" }, seen);
		Assert.Equal (origin, At ("Mop").position);
		Assert.True (Cursor.visible);
	}
}
