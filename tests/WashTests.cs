/*
 * Checks the dish-washing level by scripting input through Play command strings such as "load",
 * "tap", "drag", "wait" and "key". After each script it asserts on transforms, component state,
 * Game flags and logged output. Every test loads level 2. The longer tests follow start, soap,
 * wash every dish, stop, then next, and each assertion depends on the earlier steps of the same
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WashTests : Playing {
	/// <summary>
	/// Wash goes through these in array order, and the tests expect each flag only after the dish
	/// before it is washed.
	/// </summary>
	static readonly string[] dishes = { "Plate1", "Plate2", "Plate3", "Plate4", "Glass1", "Glass2", "Glass3", "Glass4" };

	/// <summary>
	/// Each dish gets one drag with the arguments 0 0 210 and then a 3-unit wait, so it can leave
	/// before the next drag.
	/// </summary>
	void Wash (params string[] washed) {
		foreach (var dish in washed) {
			Play ("drag " + dish + " 0 0 210", "wait 3");
		}
	}

	[Fact]
	public void StartRunsTheWaterAndBringsPlate1 () {
		Play ("load 2", "tap StartButton", "wait 6");
		Assert.Equal (new Vector3 (1.5f, 1.5f, 0f), At ("Water").localScale);
		Assert.Equal (new Vector3 (1f, 1f, 0f), At ("SinkWater").localScale);
		Assert.Equal (-3.97f, At ("Plate1").position.x);
		Assert.Equal (new Vector3 (4.030536f, 2.115264f, 0f), At ("Indicator").position);
		Assert.Null (Part<tk2dButton> ("StartButton"));
	}

	[Fact]
	public void SoapFoamsFlaggedPlatesAndTheSpongePlaysTheirFoam () {
		Play ("load 2", "tap LiquidSoap", "wait 2.5");
		Assert.True (Game.Plate1);
		Assert.True (Part<ParticleSystem> ("SoapDropParticles").isPlaying);
		Assert.Equal (new Vector3 (1f, 1f, 0f), At ("FoamSpread1").localScale);
		Assert.Equal (0f, At ("FoamSpread2").localScale.x);
		Play ("drag SpongWash -3.5 -0.5");
		Assert.True (Part<tk2dSpriteAnimator> ("FoamSpread1").Playing);
		Assert.False (Part<tk2dSpriteAnimator> ("FoamSpread2").Playing);
	}

	[Fact]
	public void EachDishWashedLeavesAndTheNextArrives () {
		Play ("load 2", "tap StartButton", "wait 6", "tap LiquidSoap");
		Wash ("Plate1");
		Assert.True (Alpha ("OilSpread1") <= 0f && Alpha ("FoamSpread1") <= 0f);
		Assert.True (Game.Plate2);
		Assert.Equal (7f, At ("Plate1").position.x);
		Assert.Equal (-3.97f, At ("Plate2").position.x);
		// Skip(1) leaves out Plate1, which was washed above, so the other seven dishes follow in
		// order.
		Wash (dishes.Skip (1).ToArray ());
		Assert.True (Game.Plate4 && Game.Glass4);
		Assert.All (dishes, dish => Assert.Equal (7f, At (dish).position.x));
	}

	[Fact]
	public void StopAfterTheLastGlassDrainsTheSinkAndNextMovesOn () {
		Play ("load 1", "load 2", "tap StartButton", "wait 6", "tap LiquidSoap");
		Wash (dishes);
		Play ("tap StopButton", "wait 5.6");
		Assert.Equal (0f, At ("Water").localScale.x);
		Assert.Equal (0f, At ("SinkWater").localScale.x);
		Assert.Equal (3.863771f, At ("NextButton").position.x);
		Assert.Equal (10000, Part<ParticleEmitter> ("Sparks").particlesEmitted);
		Assert.Equal (1, Part<AudioSource> ("VeryGood").timesPlayed);
		Play ("tap NextButton");
		Assert.False (Part<tk2dSpriteAnimator> ("SinkAnim").Playing || Part<tk2dSpriteAnimator> ("WaterAnimation").Playing);
		Assert.False (Game.Plate1 || Game.Glass4);
		// The ad message is checked straight after the tap, but the level-load message only after
		// a further wait, so the ad comes first.
		Assert.Contains ("Unity Ads: an ad would show here", output.ToString ());
		Play ("wait 1");
		Assert.Contains ("Level 3 is not in the build", output.ToString ());
		Play ("key Escape 30");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void Plate2BeforeItsFlagDoesNothing () {
		// Plate2 is dragged before Game.Plate2 is set, so its oil keeps full alpha and no water
		// particles start.
		Play ("load 2", "drag Plate2 0 0 10");
		Assert.Equal (1f, Alpha ("OilSpread2"));
		Assert.False (Part<ParticleSystem> ("WaterPart").isPlaying);
	}

	[Fact]
	public void SpongeOutsideItsZoneStopsTheFoam () {
		Play ("load 2", "tap LiquidSoap", "wait 2.5", "drag SpongWash -3.5 -0.5", "drag SpongWash 0 0");
		Assert.False (Part<tk2dSpriteAnimator> ("FoamSpread1").Playing);
	}

	[Fact]
	public void StopBeforeGlass4DoesNothing () {
		// Stop is tapped with no dish washed, so NextButton stays at x 12 and no sparks are
		// emitted.
		Play ("load 2", "tap StopButton", "wait 2");
		Assert.Equal (12f, At ("NextButton").position.x);
		Assert.Equal (0, Part<ParticleEmitter> ("Sparks").particlesEmitted);
	}

	[Fact]
	public void NextWithNoAdReadyStillLoadsTheNextLevel () {
		// Nothing is washed before Next, so no ad text appears, but the next level is still
		// requested.
		Play ("load 2", "tap NextButton", "wait 1");
		Assert.Contains ("Level 3 is not in the build", output.ToString ());
		Assert.DoesNotContain ("Unity Ads", output.ToString ());
	}
}
