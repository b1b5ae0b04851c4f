using UnityEngine;

public class ResetBtnScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Sets the disabled look immediately, with no transition.
		GetComponent<UIButton> ().SetState (UIButtonColor.State.Disabled, true);
		GetComponent<UIButton> ().isEnabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
