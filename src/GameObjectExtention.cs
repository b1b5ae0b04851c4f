/*
 * Duplicate clones a GameObject and places the copy beside it, with the same parent, local
 * transform and name.
 */
using UnityEngine;

namespace GameObjectExtention
{
	public static class GameObjectExtention
	{
		/// <summary>
		/// 元のオブジェクトの隣に複製を作る（同じ親、ローカル座標・回転・スケール、名前）
		/// </summary>
		public static GameObject Duplicate (this GameObject go)
		{
			GameObject copy = Object.Instantiate (go);
			Transform src = go.transform;
			Transform dst = copy.transform;

			dst.parent = src.parent;
			dst.localPosition = src.localPosition;
			dst.localRotation = src.localRotation;
			dst.localScale = src.localScale;
			// Instantiate adds "(Clone)" to the name, and this restores the original name.
			copy.name = go.name;

			return copy;
		}
	}
}
