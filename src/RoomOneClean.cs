/*
 * Runs the first room-cleaning scene, where the player taps objects in a fixed order and a shared
 * progress counter, GameManager.Instance.SetRoomOne, records each step. Start resets that counter
 * and its helper flags, and each tap handler checks its own precondition, then adds one to the
 * counter, removes the object's tk2dButton and plays the click sound. Update reads the counter
 * every frame to move the hand pointer and hint panels to the next target. At 19 it brings in the
 * next button, whose finished slide calls PlayParticles, and Next loads the following scene after
 * a one second wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class RoomOneClean : MonoBehaviour {

	// Use this for initialization

	void Awake () {
			if(Advertisement.isSupported){ // If the platform the app is runing on is suported
						Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false); // Initialize Unity Ads for your app, NOTE: When testing the application, set this value to true because unity ads will not have been configured properly.
				
		} else {
				Debug.Log("Platform not supported");
		}
	}

	/// <summary>
	/// Resets the shared state when the scene starts, because GameManager.Instance is a single
	/// shared object and keeps its values from earlier scenes.
	/// </summary>
	void Start () {
		GameManager.Instance.SetRoomOne = 0;	
		GameManager.Instance.settleChair1 = 0;	
		GameManager.Instance.VectCheck = true;
		// Higher sorting orders draw on top, so the sparks at 20 appear over the bubbles and smoke
		// at 10.
		GameObject.Find ("SoapBubbles").GetComponent<Renderer>().sortingOrder = 10;
		GameObject.Find ("MopSmoke").GetComponent<Renderer>().sortingOrder = 10;
		GameObject.Find ("Sparks").GetComponent<Renderer>().sortingOrder = 20;

		// Pulses the pointer between its current scale and 0.7, back and forth without stopping,
		// with a bounce ease.
		iTween.ScaleTo(GameObject.Find ("HandIndicator"),iTween.Hash("scale", new Vector3 (0.7f, 0.7f, 0f), "Time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "looptype",iTween.LoopType.pingPong));
		// A time of 0 places the pointer at once over the first target.
		iTween.MoveTo(GameObject.Find("HandIndicator"),iTween.Hash("x",1.239666f,"y",-2.165563f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
	}



	void SetChair1 () {
		Debug.Log ("Chair1");
		// Chair1 acts only while settleChair1 is 0, and Chair2 only when it is 1, so the chairs
		// must be set in that order. For example, Chair1 makes both counters 1, and Chair2 then
		// makes settleChair1 2 and SetRoomOne 2, after which neither chair handler passes its
		// check again.
		if (GameManager.Instance.settleChair1 == 0) {
			iTween.RotateTo (GameObject.Find ("Chair1"), iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 1f, "Delay", 0f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(GameObject.Find("HandIndicator"),iTween.Hash("x",12f,"y",-1.885878f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
			GameManager.Instance.settleChair1 = GameManager.Instance.settleChair1 + 1;
			GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
			// Removing the button component keeps the chair from being tapped again after it is
			// set.
			Destroy (GameObject.Find ("Chair1").GetComponent<tk2dButton> ());
			GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
		}
	}

	void SetChair2 () {
		Debug.Log ("Chair2");
		if (GameManager.Instance.settleChair1 == 1) {
			Destroy (GameObject.Find ("Chair2").GetComponent<tk2dButton> ());
			iTween.RotateTo (GameObject.Find ("Chair2"), iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(GameObject.Find("HintBucket"),iTween.Hash("x",0f,"y",1.3f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
			iTween.MoveTo(GameObject.Find("HandIndicator"),iTween.Hash("x",-0.8305795f,"y",0.3294748f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
			// Turns the pointer by -93.96 degrees so that it points at its new spot near the
			// bucket hint.
			iTween.RotateTo (GameObject.Find ("HandIndicator"), iTween.Hash ("rotation", new Vector3 (0, 0, -93.96f), "time", 0f));
			GameManager.Instance.settleChair1 = GameManager.Instance.settleChair1 + 1;
			GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
			GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;

		}
	}

	/// <summary>
	/// Has no precondition, so each call adds one to SetRoomOne no matter how far the room has
	/// come.
	/// </summary>
	void KillFly()
	{
		GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
		Destroy (GameObject.Find ("Fly").GetComponent<tk2dButton>());
		iTween.MoveTo(GameObject.Find("Fly"),iTween.Hash("x",12f,"y",0f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
		GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
	}

	void KillRoaches()
	{
		GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
		Destroy (GameObject.Find ("Coackroach").GetComponent<tk2dButton>());
		// Replaces the roach's button with a Drag component and swaps its sprite to
		// "Coackroach-1", so after the tap the roach is handled by Drag instead of by a tap.
		GameObject.Find ("Coackroach").AddComponent<Drag>();
		iTween.MoveTo(GameObject.Find("Coackroach"),iTween.Hash("x",1.360906f,"y",-2.89133f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
		GameObject.Find("Coackroach").GetComponent<tk2dSprite>().SetSprite(GameObject.Find ("Coackroach").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("Coackroach-1"));
		GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
	}

	void SetFrame()
	{
		// Acts only at exactly 14 and moves the counter to 15, which moves Update to its next
		// hint. A tap at any other value does nothing.
		if (GameManager.Instance.SetRoomOne == 14) {
			GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
			Destroy (GameObject.Find ("Frame").GetComponent<tk2dButton>());
			iTween.RotateTo(GameObject.Find("Frame"),iTween.Hash("rotation",new Vector3(0,0,0),"time",0f));
			Destroy (GameObject.Find ("Frame").GetComponent<tk2dButton>());
			GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
		}

	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {		// if the back button
			// Goes back to the scene with the previous build index.
			Application.LoadLevel(Application.loadedLevel - 1);
		}

		Debug.Log(GameManager.Instance.SetRoomOne);
		// Update runs every frame, so each block below up to 18 reapplies its positions for as
		// long as SetRoomOne holds that value. These blocks only move objects and never change
		// the counter.
		if (GameManager.Instance.SetRoomOne == 14) {
			iTween.RotateTo(GameObject.Find("HandIndicator"),iTween.Hash("rotation",new Vector3(0,0,0),"time",0f));
			iTween.MoveTo(GameObject.Find("HandIndicator"),iTween.Hash("x",2.234181f,"y",0.2040482f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
		}

		if (GameManager.Instance.SetRoomOne == 15) {
			iTween.MoveTo(GameObject.Find("HintSpong"),iTween.Hash("x",0f,"y",1.3f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
			iTween.MoveTo(GameObject.Find("HandIndicator"),iTween.Hash("x",1.733916f,"y",-2.836025f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
		}

		if (GameManager.Instance.SetRoomOne == 16) {
			iTween.MoveTo(GameObject.Find("HintSpong"),iTween.Hash("x",12f,"y",1.3f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
			iTween.MoveTo(GameObject.Find("HandIndicator"),iTween.Hash("x",12f,"y",-2.836025f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
		}

		if (GameManager.Instance.SetRoomOne == 17) {
			iTween.MoveTo(GameObject.Find("HintMop"),iTween.Hash("x",0f,"y",1.3f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
			iTween.MoveTo(GameObject.Find("HandIndicator"),iTween.Hash("x",1.433981f,"y",1.673797f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
		}
		

		if (GameManager.Instance.SetRoomOne == 18) {
			iTween.MoveTo(GameObject.Find("HintMop"),iTween.Hash("x",12f,"y",1.3f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
			iTween.MoveTo(GameObject.Find("HandIndicator"),iTween.Hash("x",12f,"y",-2.836025f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
		}

    	// At 19 the room is clean. The bucket is moved aside, VectCheck is cleared after Start set
    	// it true, and the next button slides in. VectCheck is still set only on the first frame at
    	// 19, so the button's move and its particles are asked for once.
    	if (GameManager.Instance.SetRoomOne == 19 && GameManager.Instance.VectCheck) {
			iTween.MoveTo(GameObject.Find("Bucket"),iTween.Hash("x",-12f,"Delay",0f,"time",0f,"easetype",iTween.EaseType.spring));
			GameManager.Instance.VectCheck = false;
			iTween.ScaleTo(GameObject.Find("NextButton"),iTween.Hash("scale", new Vector3 (1.1f, 1.1f, 0f), "Time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "looptype",iTween.LoopType.pingPong));
			// Waits 1 second, then slides in over 1 second. When the slide ends, iTween sends
			// PlayParticles to this object.
			iTween.MoveTo(GameObject.Find ("NextButton"), iTween.Hash ("x", 3.863771f,"Delay",1f, "time", 1f, "easetype", iTween.EaseType.spring, "oncomplete", 
		                                                            	"PlayParticles","oncompletetarget",gameObject));

		}

	}

	/// <summary>
	/// Run as a coroutine from Next, so the one second wait lets the click sound start before the
	/// next scene, the one with build index plus one, is loaded.
	/// </summary>
	IEnumerator PlayNow () {
		yield return new WaitForSeconds(1f);
		Application.LoadLevel (Application.loadedLevel + 1);
		AdsHandler.Instance.ShowAdmobInterstitial();
	}


	void PlayParticles () {
		// Sends out 50 particles at once from the Sparks emitter, together with the praise sound.
		GameObject.Find ("Sparks").GetComponent<ParticleEmitter> ().Emit (50);
		GameObject.Find ("ThatsGood").GetComponent<AudioSource> ().Play ();

	}
		

	/// <summary>
	/// Starts PlayNow by its name as a string, so renaming that method also needs this string
	/// changed.
	/// </summary>
	void Next () {
		StartCoroutine("PlayNow");
		GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
	}
}
