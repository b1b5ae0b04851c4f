// Stand-in for NGUI's UIEventTrigger: only onClick, run by the host through UICamera.Click.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
}
