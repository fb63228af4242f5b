using UnityEngine;

// The state that lives across levels: made on first use and kept while levels load.
public class GameManager {
	static GameManager instance;

	public static GameManager Instance {
		get {
			if (instance == null) {
				instance = new GameManager ();
			}
			return instance;
		}
	}

	// Drag records DefaultVect at a press and returns the object there on release while VectCheck is set.
	public bool VectCheck;
	public Vector3 DefaultVect;

	// The room's progress: SetRoomOne counts what is tidied, settleChair1 the chairs set upright.
	public int SetRoomOne;
	public int settleChair1;

	// The sink's flags: a plate can be washed once its flag is set; Glass4 unlocks the stop button.
	public bool Plate1;
	public bool Plate2;
	public bool Plate3;
	public bool Plate4;
	public bool Glass4;
}
