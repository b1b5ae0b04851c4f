/*
 * Shadow that follows the hero's local x at its starting offset and fades as the hero rises above
 * its starting y.
 */
using UnityEngine;

public class HeroShadowScript : MonoBehaviour {
	public GameObject heroPosObject;

	private float xOffset;
	private float heroDefaultYpos;
	private float shadowAlpha;
	public float alphanum;


	void Start () {
		xOffset = transform.localPosition.x - heroPosObject.transform.localPosition.x;
		heroDefaultYpos = heroPosObject.transform.localPosition.y;
	}

	void Update () {
		transform.localPosition = new Vector3 (heroPosObject.transform.localPosition.x + xOffset,
			transform.localPosition.y,
			transform.localPosition.z);

		if (gameObject.activeSelf) {
			// Alpha is 1 minus the rise times alphanum, so with alphanum 0.02 a rise of 25 gives
			// 0.5. Below 0 the object deactivates, and Update no longer runs to bring it back.
			shadowAlpha =  1 - (heroPosObject.transform.localPosition.y - heroDefaultYpos) * alphanum;
			if (shadowAlpha < 0) {
				shadowAlpha = 0;
				gameObject.SetActive (false);
			} else {
				gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, shadowAlpha);
			}
		}
	}
}
