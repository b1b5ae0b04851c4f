/*
 * Holds a public SetPos vector; its Start and Update are empty.
 */
using UnityEngine;

public class GhostScript : MonoBehaviour {
	public Vector2 SetPos;
	void Start () {
	
	}

	void Update () {
	
	}
}
