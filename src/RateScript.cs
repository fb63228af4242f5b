/*
 * Counts scene starts under the PlayerPrefs key RateCall to decide when to show the rating panel,
 * and Rate or NoThanks then set the count that later starts continue from.
 */
using UnityEngine;

public class RateScript : MonoBehaviour {
  [SerializeField]
  private GameObject Pannle;

  // Use this for initialization
  void Start () {
    Pannle.SetActive (false);

    // Example: a fresh count of 0 becomes 1, and the next start raises 1 to 2, which shows the
    // panel and resets the count to 0, so the panel appears on alternate starts.
    if (PlayerPrefs.GetInt ("RateCall") >= 1) {
      PlayerPrefs.SetInt ("RateCall", PlayerPrefs.GetInt ("RateCall") + 1);
    }
    if (PlayerPrefs.GetInt ("RateCall") < 1) {
      PlayerPrefs.SetInt ("RateCall", 1);
    }
    if (PlayerPrefs.GetInt ("RateCall") == 2) {
      Pannle.SetActive (true);
      PlayerPrefs.SetInt ("RateCall", 0);
    }
  }

  public void Rate(){
    Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavio.cakepops.maker");
    Pannle.SetActive (false);
    // At 5 the count only climbs on later starts, so it does not reach 2 again.
    PlayerPrefs.SetInt("RateCall",5);
  }

  public void NoThanks(){
    Pannle.SetActive (false);
    PlayerPrefs.SetInt ("RateCall", 0);
  }
	// Update is called once per frame
	void Update () {
		
	}
}
