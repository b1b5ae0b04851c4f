/*
 * Each frame, keeps this UI object over a world object. It offsets the world position, maps it to
 * viewport space with the game camera and back to world space with the UI camera.
 */
using UnityEngine;

public class UIobjToWorldPos : MonoBehaviour {

	ScrollManager scrollMng;
	public GameObject worldObj;
	public Vector2 offset;


	void ObjectPosUpdate () {

		// The offset is in world units on x and y, and z is kept as it is.
		Vector3 bossPosInWorld = new Vector3 (worldObj.transform.position.x + offset.x, worldObj.transform.position.y + offset.y, worldObj.transform.position.z);
		Vector2 uiCameraPos = scrollMng.gameCamera.WorldToViewportPoint (bossPosInWorld);
		Vector2 bossHpBarScenePos = scrollMng.uiCamera2d.ViewportToWorldPoint (uiCameraPos);
		
		
		gameObject.transform.position = bossHpBarScenePos;
	}

	// Use this for initialization
	void Start () {

		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
	}
	
	void Update () {


		ObjectPosUpdate ();
			

	}
}
