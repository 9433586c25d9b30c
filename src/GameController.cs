using UnityEngine;

/// <summary>
/// The player's progress across scene loads: the level picked in the menu and each game's result.
/// </summary>
public class GameController {
	public static readonly GameController Instance = new GameController();

	public Level PickedLevel { get; private set; }

	public void Intialize() {
		// A first run opens level 1 of map 1; what the player has won stays as it is.
		new Level(1, 1).IsUnlocked = true;
	}

	public void PickLevel(Level level) {
		PickedLevel = level;
	}

	public Level CompleteGame(bool win, int stars, int score) {
		// A loss changes nothing. A win keeps the better stars and score and opens the next level,
		// or the next map's first level after a map's last.
		if(win)
		{
			PickedLevel.GainStars = Mathf.Max(PickedLevel.GainStars, stars);
			PickedLevel.Score = Mathf.Max(PickedLevel.Score, score);
			Map map = new Map(PickedLevel.MapIndex);
			if(PickedLevel.LevelIndex < map.LevelCount)
			{
				new Level(map.MapIndex, PickedLevel.LevelIndex + 1).IsUnlocked = true;
			}
			else if(map.MapIndex < Map.LevelCounts.Length)
			{
				new Level(map.MapIndex + 1, 1).IsUnlocked = true;
			}
		}
		return PickedLevel;
	}
}
