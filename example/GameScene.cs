// GameScene: the falling game's objects and inspector wiring, as its scene file would hold them.
using UnityEngine;

public static partial class Scenes
{
	static void GameScene()
	{
		Build.PersistentManagers();
	}
}
