using UnityEngine;

public class Policy : MonoBehaviour {
  // Use this for initialization
  void Start () {
    gameObject.AddComponent<tk2dButton>();
    gameObject.GetComponent<tk2dButton>().targetObject = gameObject;
    // The button calls PrivacyPolicy by name on targetObject, so renaming that method breaks the
    // tap.
    gameObject.GetComponent<tk2dButton>().ActionDown = "PrivacyPolicy";
    gameObject.GetComponent<tk2dSprite>().SortingOrder = 1000;
  }

  // Update is called once per frame
  void Update () {
		
	}

  void PrivacyPolicy(){
    Application.OpenURL ("http://www.studio-site.example/privacy-policy");
  }
}
