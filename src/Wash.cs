/*
 * Runs a sink-washing scene: loading resets the shared plate and glass flags in GameManager, sets
 * particle draw order and pulses a hint "Indicator". Methods with no caller here are reached by
 * name, as ShampooSplasha is through iTween's oncomplete. StartWashing fills the sink and slides
 * Plate1 in, GoAndCleanPlate carries and tilts the soap, and the end of that tilt calls
 * ShampooSplasha to spread foam for each set plate flag. Stop drains the sink only once Glass4 is
 * set, and Next clears the flags, may show an ad and loads the next level a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class Wash : MonoBehaviour {
	
	void Start () {
		// Set true for the life of the scene and cleared again in Next.
		GameManager.Instance.VectCheck = true;
		
		// With every flag cleared, ShampooSplasha foams no optional plate and Stop does nothing
		// until Plate1 or Glass4 is set.
		GameManager.Instance.Plate1 = false;
		GameManager.Instance.Plate2 = false;
		GameManager.Instance.Plate3 = false;
		GameManager.Instance.Plate4 = false;
		GameManager.Instance.Glass4 = false;
		
		// Order 10 draws these particles above sprites with lower orders, and Sparks at 20 draws
		// above them all.
		GameObject.Find("WaterPart").GetComponent<Renderer>().sortingOrder = 10;
		GameObject.Find("SoapDropParticles").GetComponent<Renderer>().sortingOrder = 10;
		GameObject.Find("BubblePart").GetComponent<Renderer>().sortingOrder = 10;
		GameObject.Find("Sparks").GetComponent<Renderer>().sortingOrder = 20;
		
		// The pingPong loop scales the indicator back and forth to 0.85 over one second, without
		// end.
		iTween.ScaleTo (GameObject.Find ("Indicator"),iTween.Hash(
			     "scale",new Vector3(0.85f,0.85f,0),
				"Delay",0f,
				"time",1f,
			       	"easetype",iTween.EaseType.linear,
				"looptype",iTween.LoopType.pingPong
			       ));
		
	}
	
	
	void StartWashing () {
		// The delays stagger the sequence: the stream grows from 0.5 s to 1.3 s, the sink fills
		// from 2.5 s to 5.5 s and the plate slides in from 3.5 s to 4.5 s.
		iTween.ScaleTo (GameObject.Find ("Water"),iTween.Hash(
			     "scale",new Vector3(1.5f,1.5f,0),
				"Delay",0.5f,
				"time",0.8f,
			       	"easetype",iTween.EaseType.linear
			       ));
		iTween.ScaleTo (GameObject.Find ("SinkWater"),iTween.Hash(
			     "scale",new Vector3(1f,1f,0),
				"Delay",2.5f,
				"time",3f,
			       	"easetype",iTween.EaseType.linear
			       ));
		// A zero time jumps the indicator to x 12, hiding it until it reappears at the plate at 4
		// s.
		iTween.MoveTo (GameObject.Find("Indicator"),iTween.Hash(
					"x",12f,
					"Delay",0f,
					"Time",0f,
					"easetype",iTween.EaseType.linear
					));
		
		iTween.MoveTo (GameObject.Find ("Plate1"),iTween.Hash(
				     "x",-3.97f,
					"Delay",3.5f,
					"Time",1f,
				       	"easetype",iTween.EaseType.linear,
					"oncomplete","PlateOne",
					"oncompletetarget", gameObject
				       ));
		iTween.MoveTo (GameObject.Find("Indicator"),iTween.Hash(
					"x",4.030536f,
					"y",2.115264f,
					"Delay",4f,
					"Time",0f,
					"easetype",iTween.EaseType.linear
					));
		
		// Removing the button component keeps the start button from running StartWashing a second
		// time.
		Destroy (GameObject.Find("StartButton").GetComponent<tk2dButton>());
		GameObject.Find ("TapSound").GetComponent<AudioSource>().Play();
		Debug.Log("WaterFall");
		
	}
	
	void PlateOne () {
		
	}


	void GoAndCleanPlate () {
		
		iTween.MoveTo (GameObject.Find ("LiquidSoap"),iTween.Hash(
					"x",-3f,
					"y",0.3412418f,
				       	"Delay",0f,
					"Time",1f,
					"easetype",iTween.EaseType.linear
					));
		
		// The tilt starts at 1 s, when the 1 s move has ended, so the soap tilts only after it
		// reaches the plate. When the tilt ends, ShampooSplasha runs.
		iTween.RotateTo (GameObject.Find ("LiquidSoap"),iTween.Hash(
				     "rotation", new Vector3(0, 0, 66.69999f),
				     "Delay",1f,
				     "time",0.5f,
				     "oncomplete","ShampooSplasha",
				     "oncompletetarget", gameObject
				       ));
		
		iTween.MoveTo (GameObject.Find ("Indicator"),iTween.Hash(
					"x",2.767056f,
					"y",1.472037f,
					"Delay",2f,
					"Time",0f,
					"easetype",iTween.EaseType.linear
					));
		
		// Set here, well before the tilt callback fires, so ShampooSplasha sees Plate1 as true.
		GameManager.Instance.Plate1 = true;
		GameObject.Find ("ClickSound").GetComponent<AudioSource>().Play();
	}
	
	
	void ShampooSplasha () {
		Debug.Log ("ShampooSplash");
		GameObject.Find ("SoapDropParticles").GetComponent<ParticleSystem>().Play();
		iTween.ScaleTo (GameObject.Find ("FoamSpread1"),iTween.Hash(
				     "scale",new Vector3(1f,1f,0),
				     "Delay",0f,
				     "time",1f,
				     "easetype",iTween.EaseType.linear
				       ));
		// Each set flag grows its own plate's foam, so several set flags foam several plates at
		// once.
		if (GameManager.Instance.Plate1)
			{
			Debug.Log ("1");
			iTween.ScaleTo (GameObject.Find ("FoamSpread1"),iTween.Hash(
					     "scale",new Vector3(1f,1f,0),
					     "Delay",0f,
					     "time",1f,
					     "easetype",iTween.EaseType.linear
					       ));
		}
		if (GameManager.Instance.Plate2)
		{
			Debug.Log ("2");
			iTween.ScaleTo (GameObject.Find ("FoamSpread2"),iTween.Hash(
					     "scale",new Vector3(1f,1f,0),
					     "Delay",0f,
					     "time",1f,
					     "easetype",iTween.EaseType.linear
					       ));
		}
		if (GameManager.Instance.Plate3)
		{
			Debug.Log ("3");
			iTween.ScaleTo (GameObject.Find ("FoamSpread3"),iTween.Hash(
					     "scale",new Vector3(1f,1f,0),
					     "Delay",0f,
					     "time",1f,
					     "easetype",iTween.EaseType.linear
					       ));
		}
		if (GameManager.Instance.Plate4)
		{
			Debug.Log ("4");
			iTween.ScaleTo (GameObject.Find ("FoamSpread4"),iTween.Hash(
					     "scale",new Vector3(1f,1f,0),
					     "Delay",0f,
					     "time",1f,
					     "easetype",iTween.EaseType.linear
					       ));
		}
		
		
		// The soap straightens at 1.5 s, after the foam has spread, then moves back aside from 2.5
		// s.
		iTween.RotateTo (GameObject.Find ("LiquidSoap"),iTween.Hash(
				     "rotation", new Vector3(0, 0, 0),
				     "Delay",1.5f,
				     "time",0.5f
				       ));
		iTween.MoveTo (GameObject.Find ("LiquidSoap"),iTween.Hash(
					"x",4.155121f,
					"y",0.2185106f,
				       	"Delay",2.5f,
					"Time",1f,
					"easetype",iTween.EaseType.linear
					));
		
		iTween.MoveTo (GameObject.Find ("Indicator"),iTween.Hash(
					"x",2.842f,
					"y",1.372f,
					"Delay",2.5f,
					"Time",0f,
					"easetype",iTween.EaseType.linear
					));
	}
	void PlateTwo () {
		
		
	}
	void Stop () {
		// Stop has no effect unless Glass4 is true.
		if (GameManager.Instance.Glass4)
		{
			
			iTween.MoveTo (GameObject.Find("Indicator"),iTween.Hash(
						"x",12f,
						"Delay",0f,
						"Time",0f,
						"easetype",iTween.EaseType.linear
						));
			
			
			// Reverses the StartWashing scales to zero, keeping the same delays and times.
			iTween.ScaleTo (GameObject.Find ("Water"),iTween.Hash(
					     "scale",new Vector3(0f,0f,0),
					     "Delay",0.5f,
					     "time",0.8f,
					     "easetype",iTween.EaseType.linear
					       ));
			iTween.ScaleTo (GameObject.Find ("SinkWater"),iTween.Hash(
					     "scale",new Vector3(0f,0f,0),
					     "Delay",2.5f,
					     "time",3f,
					     "easetype",iTween.EaseType.linear
					       ));
			
			// The next button pulses without end while sliding into view from 1 s.
			iTween.ScaleTo (GameObject.Find ("NextButton"),iTween.Hash(
					     "scale",new Vector3(1.1f,1.1f,0),
					     "Time",0.5f,
					     "easetype",iTween.EaseType.easeOutBounce,
					     "looptype",iTween.LoopType.pingPong
					       ));
			iTween.MoveTo (GameObject.Find ("NextButton"),iTween.Hash(
					     "x", 3.863771f,
					     "Delay",1f,
					     "time",1f,
					     "easetype",iTween.EaseType.spring
					       ));
			GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
			GameObject.Find ("TapSound").GetComponent<AudioSource>().Stop();
			GameObject.Find ("Sparks").GetComponent<ParticleEmitter>().Emit(10000);
			GameObject.Find("VeryGood").GetComponent<AudioSource>().Play();
		}
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Loads the scene one build index back.
			Application.LoadLevel(Application.loadedLevel-1);
		}
	}
	
	
	
	IEnumerator PlayNow()
	{
		// The one-second wait gives the click sound and any ad time to start before the scene
		// changes.
		yield return new WaitForSeconds(1f);
		Application.LoadLevel (Application.loadedLevel+1);
	}
	
	
	void Next () {
		// Started by name, so PlayNow loads the next build index one second later, whether or not
		// an ad shows.
		StartCoroutine ("PlayNow");
		GameObject.Find("SinkAnim").GetComponent<tk2dSpriteAnimator>().Stop();
		GameObject.Find("WaterAnimation").GetComponent<tk2dSpriteAnimator>().Stop();
		GameManager.Instance.VectCheck = false;
		
		GameManager.Instance.Plate1 = false;
		GameManager.Instance.Plate2 = false;
		GameManager.Instance.Plate3 = false;
		GameManager.Instance.Plate4 = false;
		GameManager.Instance.Glass4 = false;
		// If no ad is ready, none is shown and the level still loads.
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
			
			
		}
		GameObject.Find ("ClickSound").GetComponent<AudioSource>().Play();
	}
	
}
