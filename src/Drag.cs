/*
 * Lets the player drag a scene object with the mouse and, on every drag frame, tests where it sits
 * against fixed world rectangles to drive the steps of a cleaning scene. OnMouseDown stores the
 * grab offset and hides the cursor, OnMouseDrag moves the object and then branches on its name
 * into bin drops, foot scrubbing, mopping, and plate and glass washing, and OnMouseUp shows the
 * cursor and may snap the object back. The steps share state through GameManager.Instance: the
 * SetRoomOne counter orders the foot and mop steps, the Plate flags chain the dishes, and
 * VectCheck with DefaultVect handles snap-back. A finished step removes this component so the
 * object can no longer be dragged.
 */
using System;
using UnityEngine;

/// <summary>
/// OnMouseDown, OnMouseDrag and OnMouseUp are only sent to objects with a collider, and Unity adds
/// a BoxCollider when this component is added without one.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour 
{
	/// <summary>
	/// Never assigned in this class, so its z stays 0 and the mouse position is always converted to
	/// world space at that screen depth.
	/// </summary>
	private Vector3 screenPoint;
	/// <summary>
	/// Gap from the mouse's world point to the object's position, taken at press time and re-added
	/// on every drag frame.
	/// </summary>
	private Vector3 offset;
	
	/// <summary>
	/// Raised on press before the game logic runs. The null checks below keep an object with no
	/// subscribers from throwing.
	/// </summary>
	public event Action ActionDownEvent;
	/// <summary>
	/// Raised on each drag frame, after the object has moved and before the zone checks.
	/// </summary>
	public event Action ActionMoveEvent;
	/// <summary>
	/// Raised on release, before the optional snap-back to DefaultVect.
	/// </summary>
	public event Action ActionUpEvent;
		
	/// <summary>
	/// Runs once per press on this object's collider. It must run before any drag frame, because it
	/// fills offset.
	/// </summary>
	void OnMouseDown()
	{
		// Keeping the offset means the object does not jump its pivot to the cursor. For example,
		// with the object at (1, 2) and the mouse mapping to (0.5, 1.5), the offset is (0.5, 0.5),
		// so a later mouse point of (3, 3) places the object at (3.5, 3.5). The z difference is
		// kept the same way.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
				
		// Hidden for the whole drag. It is shown again in OnMouseUp, or in OnDestroy when the
		// component is removed first.
		Cursor.visible = false;
		
		if(ActionDownEvent != null)
		{
			ActionDownEvent();
		}
		
		// DefaultVect is one shared slot on GameManager, so it holds the start position of
		// whichever object was pressed last. OnMouseUp reads it back to return that object.
		if(GameManager.Instance.VectCheck)
		{
			GameManager.Instance.DefaultVect = gameObject.transform.position;		
		}
	}
	
	/// <summary>
	/// Called every frame while the button is held after a press on this object. Every test below
	/// uses the position just written, so a check always sees the current frame's position.
	/// </summary>
	void OnMouseDrag()
	{
		var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		// Adding the stored offset keeps the grab point under the cursor.
		var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;

		if(ActionMoveEvent != null)
		{
			ActionMoveEvent();
		}
			// Each of these ten names counts as a bin item. The single | evaluates every
			// comparison, but the result matches || for plain bools.
			if(gameObject.transform.name == "FriesFull" | gameObject.transform.name == "Tissue" | gameObject.transform.name == "KetchupBotle"| gameObject.transform.name == "Pizza" | gameObject.transform.name == "Plate" | gameObject.transform.name == "Fries" | gameObject.transform.name == "TissuesRoll" | gameObject.transform.name == "Salad" | gameObject.transform.name == "KetchupSplash" | gameObject.transform.name == "Coackroach")
			{
				// These tweens run on every drag frame of any bin item, so the hint bucket and
				// hand indicator are sent to x 12 as soon as such an item moves.
				iTween.MoveTo(GameObject.Find("HintBucket"), iTween.Hash("x", 12f, "y", 1.3f, "Delay", 0f, "time", 0f, "easetype", iTween.EaseType.spring));
				iTween.MoveTo(GameObject.Find("HandIndicator"), iTween.Hash("x", 12f, "y", 0.3294748f, "Delay", 0f, "time", 0f, "easetype", iTween.EaseType.spring));
				// The bin rectangle is open on all sides, with x between -4.81 and -3.74 and y
				// between -3.13 and -2.08. For example, an item at (-4.2, -2.5) is inside, while
				// one at (-3.74, -2.5) is not, because the bounds are strict.
				if(gameObject.transform.position.x < -3.74f && gameObject.transform.position.x > -4.81f && gameObject.transform.position.y < -2.08f && gameObject.transform.position.y > -3.13f)
				{
					// Each name below runs the same four steps. Only the branch for this object's
					// own name can run.
					if(gameObject.transform.name == "FriesFull")
					{
						// Destroy takes effect at the end of the frame, so the rest of this
						// OnMouseDrag still runs. From the next frame on, no more drag calls reach
						// this item, so its counter increment happens once.
						Destroy(GameObject.Find("FriesFull").GetComponent<Drag>());
						// Each item that reaches the bin adds one to the shared counter that the
						// foam and mop steps below read.
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						// Snaps the item to a fixed point inside the bin rectangle, then shrinks
						// it to zero scale after 0.2 seconds over 0.5 seconds.
						iTween.MoveTo(GameObject.Find("FriesFull"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("FriesFull"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}
					
					if(gameObject.transform.name == "Tissue")
					{
						Destroy(GameObject.Find("Tissue").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("Tissue"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("Tissue"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}

					if(gameObject.transform.name == "KetchupBotle")
					{
						Destroy(GameObject.Find("KetchupBotle").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("KetchupBotle"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("KetchupBotle"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}

					if(gameObject.transform.name == "Pizza")
					{
						Destroy(GameObject.Find("Pizza").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("Pizza"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("Pizza"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}

					if(gameObject.transform.name == "Plate")
					{
						Destroy(GameObject.Find("Plate").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("Plate"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("Plate"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}

					if(gameObject.transform.name == "Fries")
					{
						Destroy(GameObject.Find("Fries").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("Fries"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("Fries"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}

					if(gameObject.transform.name == "TissuesRoll")
					{
						Destroy(GameObject.Find("TissuesRoll").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("TissuesRoll"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("TissuesRoll"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}

					if(gameObject.transform.name == "Salad")
					{
						Destroy(GameObject.Find("Salad").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("Salad"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("Salad"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}

					if(gameObject.transform.name == "KetchupSplash")
					{
						Destroy(GameObject.Find("KetchupSplash").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("KetchupSplash"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("KetchupSplash"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}

					if(gameObject.transform.name == "Coackroach")
					{
						Destroy(GameObject.Find("Coackroach").GetComponent<Drag>());
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						iTween.MoveTo(GameObject.Find("Coackroach"), iTween.Hash("x", -4.123029f, "y", -2.299579f, "Delay", 0f, "Time", 0f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo(GameObject.Find("Coackroach"), iTween.Hash("scale", new Vector3(0f, 0f, 0f), "Delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}
					// The click plays once, when the item lands in the bin.
					GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				}
			}

		
		// Right-foot step. It only acts while the counter is exactly 15, and finishing it moves
		// the counter to 16, which opens the left-foot step.
		if(gameObject.transform.name == "Foam")
		{
			// Scrub area for the right foot: x between 1.57 and 3.92, and y between -3.06 and
			// -2.13, all bounds strict.
			if(gameObject.transform.position.x < 3.92f && gameObject.transform.position.x > 1.57f && gameObject.transform.position.y < -2.13f && gameObject.transform.position.y > -3.06f)
			{
			
				// The alpha test stops the fade once the sprite is gone. The counter test keeps
				// this step from running before or after its turn.
				if(GameObject.Find("FootRight").GetComponent<tk2dSprite>().color.a > 0f && GameManager.Instance.SetRoomOne == 15)
				{
					GameObject.Find("SoapBubbles").GetComponent<ParticleSystem>().Play();
					// Writing a new colour forces RGB to white and lowers alpha by 0.005 per drag
					// frame inside the area. Starting from alpha 1, it takes about 200 such frames
					// to reach zero.
					GameObject.Find("FootRight").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("FootRight").GetComponent<tk2dSprite>().color.a - 0.005f);
					// The check uses <= 0 because repeated 0.005 steps in floats may stop just
					// under zero rather than exactly on it.
					if(GameObject.Find("FootRight").GetComponent<tk2dSprite>().color.a <= 0f)
					{
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						GameObject.Find("SoapBubbles").GetComponent<ParticleSystem>().Stop();
					}
				}
			}
		}
		
		// Left-foot step. It needs the counter at 16, so it can only follow the right foot. It
		// uses its own area: x between -1.8 and -0.67, and y between -3.29 and -2.56.
		if(gameObject.transform.name == "Foam")
		{
			if(gameObject.transform.position.x < -0.67f && gameObject.transform.position.x > -1.8f && gameObject.transform.position.y < -2.56f && gameObject.transform.position.y > -3.29f)
			{
				
				if(GameObject.Find("FootLeft").GetComponent<tk2dSprite>().color.a > 0f && GameManager.Instance.SetRoomOne == 16)
				{
					GameObject.Find("FootLeft").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("FootLeft").GetComponent<tk2dSprite>().color.a - 0.005f);
					GameObject.Find("SoapBubbles").GetComponent<ParticleSystem>().Play();
					if(GameObject.Find("FootLeft").GetComponent<tk2dSprite>().color.a <= 0f)
					{
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						// This is the last foam step, so the foam stops being draggable and is
						// sent to x 12 in the same frame that the counter reaches 17.
						Destroy(GameObject.Find("Foam").GetComponent<Drag>());
						iTween.MoveTo(GameObject.Find("Foam"), iTween.Hash("x", 12f, "Delay", 0f, "time", 0f, "easetype", iTween.EaseType.spring));
						GameObject.Find("SoapBubbles").GetComponent<ParticleSystem>().Stop();
					}
				}
			}
		}
		
		// First mop step. It runs at counter 17, fades SnetRight by 0.05 per frame (about 20
		// frames from alpha 1), and moves the counter to 18 when done.
		if(gameObject.transform.name == "Mop")
		{
			// Mop area on the right: x between 1.91 and 4.00, and y between 1 and 2.
			if(gameObject.transform.position.x < 4.00f && gameObject.transform.position.x > 1.91f && gameObject.transform.position.y < 2f && gameObject.transform.position.y > 1f)
			{
				
				if(GameObject.Find("SnetRight").GetComponent<tk2dSprite>().color.a > 0f && GameManager.Instance.SetRoomOne == 17)
				{
					GameObject.Find("MopSmoke").GetComponent<ParticleSystem>().Play();
					// Sorting order 0 is set on every mop frame in the area, not once.
					GameObject.Find("HandIndicator").GetComponent<Renderer>().sortingOrder = 0;
					GameObject.Find("SnetRight").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("SnetRight").GetComponent<tk2dSprite>().color.a - 0.05f);
					if(GameObject.Find("SnetRight").GetComponent<tk2dSprite>().color.a <= 0f)
					{
						GameObject.Find("MopSmoke").GetComponent<ParticleSystem>().Stop();
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
					}
				}
			}
		}
		
		// Second mop step, gated on counter 18. Its x range of -3.06 to 2.26 overlaps the right
		// step's range between 1.91 and 2.26, but the counter value decides which step acts.
		if(gameObject.transform.name == "Mop")
		{
			if(gameObject.transform.position.x < 2.26f && gameObject.transform.position.x > -3.06f && gameObject.transform.position.y < 2f && gameObject.transform.position.y > 1f)
			{
				
				if(GameObject.Find("SnetLeft").GetComponent<tk2dSprite>().color.a > 0f && GameManager.Instance.SetRoomOne == 18)
				{
					GameObject.Find("MopSmoke").GetComponent<ParticleSystem>().Play();
					GameObject.Find("HandIndicator").GetComponent<Renderer>().sortingOrder = 0;
					GameObject.Find("SnetLeft").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("SnetLeft").GetComponent<tk2dSprite>().color.a - 0.05f);
					if(GameObject.Find("SnetLeft").GetComponent<tk2dSprite>().color.a <= 0f)
					{
						GameObject.Find("MopSmoke").GetComponent<ParticleSystem>().Stop();
						GameManager.Instance.SetRoomOne = GameManager.Instance.SetRoomOne + 1;
						// Finishing the left side removes the mop's drag and sends it to x 12, and
						// the counter ends at 19.
						Destroy(GameObject.Find("Mop").GetComponent<Drag>());
						iTween.MoveTo(GameObject.Find("Mop"), iTween.Hash("x", 12f, "Delay", 0f, "time", 0f, "easetype", iTween.EaseType.spring));
					}
				}
			}
		}

		// Plate1 only reacts while the GameManager Plate1 flag is set. The flag is not cleared
		// here after the plate is done.
		if(gameObject.transform.name == "Plate1" && GameManager.Instance.Plate1)
		{
			// Wash area shared by every plate and glass: x between -2.32 and 2.30, and y between
			// -1.63 and 0.78. Water and bubble particles are restarted on each drag frame inside
			// it.
			if(gameObject.transform.position.x < 2.30f && gameObject.transform.position.x > -2.32f && gameObject.transform.position.y < 0.78f && gameObject.transform.position.y > -1.63f)
			{
					GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Play();
					GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Play();
					// Foam and oil fade separately by 0.005 per frame, each only while its alpha
					// is above zero.
					if(GameObject.Find("FoamSpread1").GetComponent<tk2dSprite>().color.a > 0f)
					{
						GameObject.Find("FoamSpread1").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("FoamSpread1").GetComponent<tk2dSprite>().color.a - 0.005f);
					}
					if(GameObject.Find("OilSpread1").GetComponent<tk2dSprite>().color.a > 0f)
					{
						GameObject.Find("OilSpread1").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("OilSpread1").GetComponent<tk2dSprite>().color.a - 0.005f);
					}
				}
			
			// Unlike the later plates, this test sits outside the wash-area check, so it runs on
			// any Plate1 drag frame. Completion depends only on the oil layer reaching zero.
			if(GameObject.Find("OilSpread1").GetComponent<tk2dSprite>().color.a <= 0f)
			{
				GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Stop();
				GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Stop();
				Destroy(GameObject.Find("Plate1").GetComponent<Drag>());
				// The finished plate springs out to x 7 after 0.5 seconds, and the next plate
				// slides in to x -3.97 after 1.5 seconds. The next plate's flag is set in the same
				// frame.
				iTween.MoveTo(GameObject.Find("Plate1"), iTween.Hash("x", 7f, "Delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.spring));
				iTween.MoveTo(GameObject.Find("Plate2"), iTween.Hash("x", -3.97f, "Delay", 1.5f, "Time", 1f, "easetype", iTween.EaseType.linear));
				GameManager.Instance.Plate2 = true;
				GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
			}
		}

		// Same wash cycle as Plate1, gated on the Plate2 flag that Plate1's completion sets. Here
		// the oil check sits inside the wash area.
		if(gameObject.transform.name == "Plate2" && GameManager.Instance.Plate2)
		{
			if(gameObject.transform.position.x < 2.30f && gameObject.transform.position.x > -2.32f && gameObject.transform.position.y < 0.78f && gameObject.transform.position.y > -1.63f)
			{
				GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Play();
				GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Play();
				if(GameObject.Find("FoamSpread2").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("FoamSpread2").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("FoamSpread2").GetComponent<tk2dSprite>().color.a - 0.005f);
				}
				if(GameObject.Find("OilSpread2").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("OilSpread2").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("OilSpread2").GetComponent<tk2dSprite>().color.a - 0.005f);
				}

				if(GameObject.Find("OilSpread2").GetComponent<tk2dSprite>().color.a <= 0f)
				{
					GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Stop();
					GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Stop();
					Destroy(GameObject.Find("Plate2").GetComponent<Drag>());
					iTween.MoveTo(GameObject.Find("Plate2"), iTween.Hash("x", 7f, "Delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.spring));
					iTween.MoveTo(GameObject.Find("Plate3"), iTween.Hash("x", -3.97f, "Delay", 1.5f, "Time", 1f, "easetype", iTween.EaseType.linear));
					GameManager.Instance.Plate3 = true;
					GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				}
			}
		}
		
		// Third plate in the chain. Its flag comes from Plate2's completion, and finishing it sets
		// Plate4.
		if(gameObject.transform.name == "Plate3" && GameManager.Instance.Plate3)
		{
			if(gameObject.transform.position.x < 2.30f && gameObject.transform.position.x > -2.32f && gameObject.transform.position.y < 0.78f && gameObject.transform.position.y > -1.63f)
			{
				GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Play();
				GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Play();
				if(GameObject.Find("FoamSpread3").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("FoamSpread3").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("FoamSpread3").GetComponent<tk2dSprite>().color.a - 0.005f);
				}
				if(GameObject.Find("OilSpread3").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("OilSpread3").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("OilSpread3").GetComponent<tk2dSprite>().color.a - 0.005f);
				}

				if(GameObject.Find("OilSpread3").GetComponent<tk2dSprite>().color.a <= 0f)
				{
					GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Stop();
					GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Stop();
					Destroy(GameObject.Find("Plate3").GetComponent<Drag>());
					iTween.MoveTo(GameObject.Find("Plate3"), iTween.Hash("x", 7f, "Delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.spring));
					iTween.MoveTo(GameObject.Find("Plate4"), iTween.Hash("x", -3.97f, "Delay", 1.5f, "Time", 1f, "easetype", iTween.EaseType.linear));
					GameManager.Instance.Plate4 = true;
					GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				}
			}
		}
		
		// Last plate in the chain. Finishing it brings Glass1 in rather than another plate, and
		// sets no further flag.
		if(gameObject.transform.name == "Plate4" && GameManager.Instance.Plate4)
		{
			if(gameObject.transform.position.x < 2.30f && gameObject.transform.position.x > -2.32f && gameObject.transform.position.y < 0.78f && gameObject.transform.position.y > -1.63f)
			{
				GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Play();
				GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Play();
				if(GameObject.Find("FoamSpread4").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("FoamSpread4").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("FoamSpread4").GetComponent<tk2dSprite>().color.a - 0.005f);
				}
				if(GameObject.Find("OilSpread4").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("OilSpread4").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("OilSpread4").GetComponent<tk2dSprite>().color.a - 0.005f);
				}
				
				if(GameObject.Find("OilSpread4").GetComponent<tk2dSprite>().color.a <= 0f)
				{
					GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Stop();
					GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Stop();
					Destroy(GameObject.Find("Plate4").GetComponent<Drag>());
					iTween.MoveTo(GameObject.Find("Plate4"), iTween.Hash("x", 7f, "Delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.spring));
					iTween.MoveTo(GameObject.Find("Glass1"), iTween.Hash("x", -3.97f, "Delay", 1.5f, "Time", 1f, "easetype", iTween.EaseType.linear));
					GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				}
			}
		}
		
		// The glasses have no GameManager flag gate, so Glass1 can be washed whenever it is
		// dragged into the wash area. Only the single GlassNN overlay is faded.
		if(gameObject.transform.name == "Glass1")
		{
			if(gameObject.transform.position.x < 2.3f && gameObject.transform.position.x > -2.32f && gameObject.transform.position.y < 0.78f && gameObject.transform.position.y > -1.63f)
			{
				GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Play();
				GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Play();
				if(GameObject.Find("Glass11").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("Glass11").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("Glass11").GetComponent<tk2dSprite>().color.a - 0.005f);
				}
				
				// Completion follows the plate pattern: stop the particles, remove the drag, send
				// this glass out, and bring the next one in.
				if(GameObject.Find("Glass11").GetComponent<tk2dSprite>().color.a <= 0f)
				{
					GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Stop();
					GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Stop();
					Destroy(GameObject.Find("Glass1").GetComponent<Drag>());
					iTween.MoveTo(GameObject.Find("Glass1"), iTween.Hash("x", 7f, "Delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.spring));
					iTween.MoveTo(GameObject.Find("Glass2"), iTween.Hash("x", -3.97f, "Delay", 1.5f, "Time", 1f, "easetype", iTween.EaseType.linear));
					GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				}
			}
		}

		// Second glass, cleared the same way through the Glass22 overlay. Finishing it brings
		// Glass3 in.
		if(gameObject.transform.name == "Glass2")
		{
			if(gameObject.transform.position.x < 2.3f && gameObject.transform.position.x > -2.32f && gameObject.transform.position.y < 0.78f && gameObject.transform.position.y > -1.63f)
			{
				GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Play();
				GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Play();
				if(GameObject.Find("Glass22").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("Glass22").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("Glass22").GetComponent<tk2dSprite>().color.a - 0.005f);
				}
				
				if(GameObject.Find("Glass22").GetComponent<tk2dSprite>().color.a <= 0f)
				{
					GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Stop();
					GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Stop();
					Destroy(GameObject.Find("Glass2").GetComponent<Drag>());
					iTween.MoveTo(GameObject.Find("Glass2"), iTween.Hash("x", 7f, "Delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.spring));
					iTween.MoveTo(GameObject.Find("Glass3"), iTween.Hash("x", -3.97f, "Delay", 1.5f, "Time", 1f, "easetype", iTween.EaseType.linear));
					GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				}
			}
		}
		
		// Third glass, cleared the same way through the Glass33 overlay. Finishing it brings
		// Glass4 in.
		if(gameObject.transform.name == "Glass3")
		{
			if(gameObject.transform.position.x < 2.3f && gameObject.transform.position.x > -2.32f && gameObject.transform.position.y < 0.78f && gameObject.transform.position.y > -1.63f)
			{
				GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Play();
				GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Play();
				if(GameObject.Find("Glass33").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("Glass33").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("Glass33").GetComponent<tk2dSprite>().color.a - 0.005f);
				}
				
				if(GameObject.Find("Glass33").GetComponent<tk2dSprite>().color.a <= 0f)
				{
					GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Stop();
					GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Stop();
					Destroy(GameObject.Find("Glass3").GetComponent<Drag>());
					iTween.MoveTo(GameObject.Find("Glass3"), iTween.Hash("x", 7f, "Delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.spring));
					iTween.MoveTo(GameObject.Find("Glass4"), iTween.Hash("x", -3.97f, "Delay", 1.5f, "Time", 1f, "easetype", iTween.EaseType.linear));
					GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				}
			}
		}
		
		// Final glass. Its completion also shows and places Indicator and sets the GameManager
		// Glass4 flag.
		if(gameObject.transform.name == "Glass4")
		{
			if(gameObject.transform.position.x < 2.3f && gameObject.transform.position.x > -2.32f && gameObject.transform.position.y < 0.78f && gameObject.transform.position.y > -1.63f)
			{
				GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Play();
				GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Play();
				if(GameObject.Find("Glass44").GetComponent<tk2dSprite>().color.a > 0f)
				{
					GameObject.Find("Glass44").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, GameObject.Find("Glass44").GetComponent<tk2dSprite>().color.a - 0.005f);
				}
				
				if(GameObject.Find("Glass44").GetComponent<tk2dSprite>().color.a <= 0f)
				{
					// Sorting order 10 brings Indicator forward before it moves to its new spot.
					GameObject.Find("Indicator").GetComponent<Renderer>().sortingOrder = 10;
					GameObject.Find("WaterPart").GetComponent<ParticleSystem>().Stop();
					GameObject.Find("BubblePart").GetComponent<ParticleSystem>().Stop();
					Destroy(GameObject.Find("Glass4").GetComponent<Drag>());
					iTween.MoveTo(GameObject.Find("Glass4"), iTween.Hash("x", 7f, "Delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.spring));
					iTween.MoveTo(GameObject.Find("Indicator"), iTween.Hash("x", -1.32f, "y", 1.381983f, "Delay", 2f, "Time", 0f, "easetype", iTween.EaseType.linear));
					GameManager.Instance.Glass4 = true;
					
					GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
				}
			}
		}
		
		// The sponge drives the foam animations on whichever plates have their flags set. Because
		// the flags are not cleared, several FoamSpread animators can be started or stopped in the
		// same frame.
		if(gameObject.transform.name == "SpongWash")
		{
			// Sent on every sponge drag frame, whether or not the sponge is over the sink area.
			iTween.MoveTo(GameObject.Find("Indicator"), iTween.Hash("x", 12f, "y", 1.381983f, "Delay", 2f, "Time", 0f, "easetype", iTween.EaseType.linear));
			// Sponge area: x between -4.63 and -2.98, and y between -1.6 and 0.07. Inside it the
			// animators play, and outside it they stop, so foam only animates while the sponge is
			// held over the area.
			if(gameObject.transform.position.x < -2.98f && gameObject.transform.position.x > -4.63f && gameObject.transform.position.y < 0.07f && gameObject.transform.position.y > -1.6f)
			{

				if(GameManager.Instance.Plate1)
				{
					// Only the Plate1 branch lowers Indicator's sorting order.
					GameObject.Find("Indicator").GetComponent<Renderer>().sortingOrder = 0;
					Debug.Log("FoamSpread111");
					GameObject.Find("FoamSpread1").GetComponent<tk2dSpriteAnimator>().Play();
					
				}

				if(GameManager.Instance.Plate2)
				{
					GameObject.Find("FoamSpread2").GetComponent<tk2dSpriteAnimator>().Play();
				}

				if(GameManager.Instance.Plate3)
				{
					GameObject.Find("FoamSpread3").GetComponent<tk2dSpriteAnimator>().Play();
				}

				if(GameManager.Instance.Plate4)
				{
					GameObject.Find("FoamSpread4").GetComponent<tk2dSpriteAnimator>().Play();	
				}				
			}
			else
			{
				if(GameManager.Instance.Plate1)
				{
					Debug.Log("FoamSpread1");
					GameObject.Find("FoamSpread1").GetComponent<tk2dSpriteAnimator>().Stop();
				}

				if(GameManager.Instance.Plate2)
				{

					GameObject.Find("FoamSpread2").GetComponent<tk2dSpriteAnimator>().Stop();
				}
				
				if(GameManager.Instance.Plate3)
				{
					GameObject.Find("FoamSpread3").GetComponent<tk2dSpriteAnimator>().Stop();
				}
				
				if(GameManager.Instance.Plate4)
				{
					GameObject.Find("FoamSpread4").GetComponent<tk2dSpriteAnimator>().Stop();	
				}		
			}
		}
	}
	
	/// <summary>
	/// Runs on release after a press on this object. If the component was destroyed mid-drag, this
	/// is not called.
	/// </summary>
	void OnMouseUp()
	{
		Cursor.visible = true;
	
		// Subscribers run before the snap-back, so they still see the dropped position.
		if(ActionUpEvent != null)
		{
			ActionUpEvent();
		}
		

		if(GameManager.Instance.VectCheck)
		{
			// When VectCheck is on, every drag ends with the object back where it was pressed.
			// This relies on OnMouseDown having stored DefaultVect for this same object.
			gameObject.transform.position = GameManager.Instance.DefaultVect;
		}
	}
	
	void OnDestroy()
	{
		// A finished task takes this component off while the button is still held, so OnMouseUp
		// never comes and the cursor is shown again here.
		Cursor.visible = true;
	}
}
