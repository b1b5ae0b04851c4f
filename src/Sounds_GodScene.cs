/*
 * Holds the god scene's sound effect and BGM clips, set in the inspector, for other scripts to
 * play.
 */
using UnityEngine;

public class Sounds_GodScene : MonoBehaviour {

	
	[Header("効果音")]
	[SerializeField]
	public AudioClip timerSe;
	public AudioClip growup;
	public AudioClip finishGrowth_N;
	public AudioClip finishGrowth_W;
	public AudioClip pushGrowBtn;
	public AudioClip objAppear;
	public AudioClip engelChance;


	[SerializeField]
	[Header("BGM")]
	public AudioClip godSceneBGM_normal;
}
