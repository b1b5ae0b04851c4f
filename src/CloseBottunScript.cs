/*
 * On Start, adds two click handlers to this button's UIEventTrigger. Both are resolved by method
 * name: DisappearPopUI on the parent's PopUpUIScript, then HeroResume on ScrollManager.
 */
using UnityEngine;

public class CloseBottunScript : MonoBehaviour {
	
	void Start () {
		EventDelegate ed_onClick = new EventDelegate();
		ed_onClick.target = gameObject.transform.parent.GetComponent<PopUpUIScript>();
		ed_onClick.methodName = "DisappearPopUI";
		gameObject.GetComponent<UIEventTrigger>().onClick.Add(ed_onClick);
		
		EventDelegate ed_onClick2 = new EventDelegate();
		ed_onClick2.target = SingletonMonoBehaviour<ScrollManager>.Instance;
		ed_onClick2.methodName = "HeroResume";
		gameObject.GetComponent<UIEventTrigger>().onClick.Add(ed_onClick2);
		}

	
	void Update () {
	
		}
}
