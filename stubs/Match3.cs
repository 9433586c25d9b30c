// Stand-in for the match-3 board framework: it holds the board's state and the level's goals that
// GameView reads; the host (the example, the tests) plays the board's part by setting them.
using System;
using UnityEngine;

public enum GameState { Playing, GameOver }

public class PieceType
{
	public Sprite[] skin;
}

public class GameManager : MonoBehaviour
{
	public GameState gameState;
	public int score;
	public int moves;
	public int NumOfActiveType;
	public PieceType[] pieceTypes;
	public int[] matchCount;
}

public class WinningConditions : MonoBehaviour
{
	public bool isMaxMovesGame, isTimerGame, isClearShadedGame, isGetTypesGame, isScoreGame, isTreasureGame;
	public bool scoreRequiredWin, shadesRequiredWin, typesRequiredWin, treasureRequiredWin;
	public int allowedMoves, scoreToReach, scoreMilestone2, scoreMilestone3, numOfTreasures, treasuresCollected, shadesLeft;
	public int[] numToGet;
	public float TimeGiven, timeKeeper, checkSpeed;

	// True when every type with a positive target has been matched that many times.
	public bool collectedAll
	{
		get
		{
			int[] matched = GetComponent<GameManager>().matchCount;
			for (int i = 0; i < numToGet.Length; ++i)
				if (matched[i] < numToGet[i]) return false;
			return true;
		}
	}
}

public static class JMFRelay
{
	public static Action<int> OnEndComboListener;
}
