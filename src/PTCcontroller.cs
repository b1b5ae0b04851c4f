/*
 * Spawns a damage particle effect at a given position and attaches it to the current boss. Start
 * collects every descendant of the boss manager, including inactive ones, whose SpriteStudio parts
 * root is tagged "Boss". The spawn method then picks from that list by the scroll manager's
 * current boss number, so the list order must match that numbering.
 */
using UnityEngine;
using System.Collections.Generic;

public class PTCcontroller : MonoBehaviour {

	public List<ParticleSystem> damgePTCs;
	[SerializeField]
	public List<GameObject> bossBurstColliderObjs = new List<GameObject> ();

	public BossManager bossManager;

	ScrollManager scrollMng;

	string tag_Boss = "Boss";


	// Use this for initialization
	void Start () {
		
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;


		foreach (Script_SpriteStudio_PartsRoot child in bossManager.gameObject.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>(true)) {
			if (child.tag == tag_Boss) {
				bossBurstColliderObjs.Add (child.gameObject);
			}
		}
	}



	public void PlayDamegePTCWithPos (Vector2 vec) {

		ParticleSystem particle = Instantiate (damgePTCs [0], vec , Quaternion.identity);
		
		
		particle.transform.parent = bossBurstColliderObjs[scrollMng.currentBossNum].transform;
		// Keeps the spawn x and y relative to the boss but forces z to -11.
		particle.transform.localPosition = new Vector3 (particle.transform.localPosition.x, particle.transform.localPosition.y, -11f);
		particle.Play ();
		// Waits duration plus start lifetime, so the last emitted particles can finish before
		// removal.
		Destroy (particle.gameObject, particle.duration + particle.startLifetime);
		
	}

	// Update is called once per frame
	void Update () {
	
	}
}
