/// <summary>
/// A map of levels: map 1 is always open, another once its first level is unlocked.
/// </summary>
public class Map {
	// How many levels maps 1 to 8 hold.
	public static readonly int[] LevelCounts = { 20, 20, 24, 24, 28, 28, 32, 32 };

	public int MapIndex;

	public Map(int mapIndex) {
		MapIndex = mapIndex;
	}

	public int LevelCount { get { return LevelCounts[MapIndex - 1]; } }

	public bool IsUnlocked { get { return MapIndex == 1 || new Level(MapIndex, 1).IsUnlocked; } }

	// The highest unlocked level, 0 when none is.
	public int LastUnlockedLevelIndex {
		get {
			int last = 0;
			for(int i=1;i<=LevelCount;++i)
			{
				if(new Level(MapIndex, i).IsUnlocked) last = i;
			}
			return last;
		}
	}
}
