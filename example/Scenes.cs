// The scene registry: each scene's builder holds what its scene file would.
using UnityEngine;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene("TitleScene", TitleScene);
		Host.RegisterScene("GameScene", GameScene);
		Host.RegisterScene("GodScene", GodScene);
	}
}
