/*
 * Holds the title scene's sound effect clips, set in the inspector, for other scripts to play.
 */
using UnityEngine;

public class Sounds_TitleScene : MonoBehaviour {

	
	[Header("効果音")]
	[SerializeField]
	public AudioClip zakoBreak;
	public AudioClip startBtnPush;			//スタートボタンを押したとき
	
}
