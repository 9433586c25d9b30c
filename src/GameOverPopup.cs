using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup shown when a game is lost, with the level's number; hidden until shown.
/// </summary>
public class GameOverPopup : MonoBehaviour {
	public Text LevelLabel;

	public void Show(Level level) {
		LevelLabel.text = level.LevelIndex.ToString();
		gameObject.SetActive(true);
	}
}
