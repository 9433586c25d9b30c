using UnityEngine;

/// <summary>
/// One level of a map. Its progress is kept in PlayerPrefs by map and level, so a Level made fresh
/// reads what was recorded before.
/// </summary>
public class Level {
	public int MapIndex;
	public int LevelIndex;

	public Level(int mapIndex, int levelIndex) {
		MapIndex = mapIndex;
		LevelIndex = levelIndex;
	}

	string Key { get { return "Map" + MapIndex + "Level" + LevelIndex; } }

	public bool IsUnlocked {
		get { return PlayerPrefs.GetInt(Key + "Unlocked") == 1; }
		set { PlayerPrefs.SetInt(Key + "Unlocked", value ? 1 : 0); }
	}

	public int GainStars {
		get { return PlayerPrefs.GetInt(Key + "Stars"); }
		set { PlayerPrefs.SetInt(Key + "Stars", value); }
	}

	public int Score {
		get { return PlayerPrefs.GetInt(Key + "Score"); }
		set { PlayerPrefs.SetInt(Key + "Score", value); }
	}
}
