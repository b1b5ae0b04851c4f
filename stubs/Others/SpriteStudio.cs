// Stand-in for SpriteStudio's Script_SpriteStudio_PartsRoot (the boss sprite animation plug-in).
// Written from what src/BossManager.cs and src/test.cs call. It draws nothing: it records what is asked
// to play (public fields, for the host and tests) and logs it.
using UnityEngine;

public class Script_SpriteStudio_PartsRoot : MonoBehaviour
{
	public enum PlayStyle
	{
		NO_CHANGE,
		NORMAL,
		PINGPONG,
	}

	public int playCount;			// how many times AnimationPlay has started an animation
	public int lastAnimeId = -1;
	public int lastUnitId = -1;
	public int lastLoopNumber;
	public float lastSpeedRatio = 1f;
	public PlayStyle lastStyle = PlayStyle.NO_CHANGE;
	public string lastCommand = "";
	public int lastStartRate = int.MinValue;
	public string lastStartLabel = "";
	public int lastEndRate = int.MaxValue;
	public bool isPlaying;

	/// <summary>
	/// Starts animation `animeId` of unit `unitId`. Returns false (and plays nothing) for a negative id.
	/// The command "Stop" stops, "Pause" pauses; anything else plays.
	/// </summary>
	public bool AnimationPlay(int animeId, int unitId, int loopNumber, float speedRatio, PlayStyle style,
		string command, int startRate, string startLabel, int endRate)
	{
		if (animeId < 0 || unitId < 0) {
			Debug.LogWarning("SpriteStudio: " + name + " has no animation " + animeId + " / unit " + unitId);
			return false;
		}
		lastAnimeId = animeId;
		lastUnitId = unitId;
		lastLoopNumber = loopNumber;
		lastSpeedRatio = speedRatio;
		lastStyle = style;
		lastCommand = command ?? "";
		lastStartRate = startRate;
		lastStartLabel = startLabel ?? "";
		lastEndRate = endRate;
		isPlaying = lastCommand != "Stop" && lastCommand != "Pause";
		if (isPlaying) playCount++;
		Debug.Log("SpriteStudio: " + name + " plays animation " + animeId + " (unit " + unitId + ", loops "
			+ loopNumber + ", speed " + speedRatio + ", " + style
			+ (lastCommand.Length > 0 ? ", command " + lastCommand : "") + ")");
		return true;
	}
}
