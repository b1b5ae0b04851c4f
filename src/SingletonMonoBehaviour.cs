using UnityEngine;

/// <summary>
/// シングルトンの基底クラス。Instance はシーン上で生きている T を返す。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	// 見つけたインスタンスをキャッシュ（破棄済みなら null 扱い）
	static T instance;

	public static T Instance {
		get {
			// Unity の == では破棄済みのオブジェクトも null になる
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}
}
