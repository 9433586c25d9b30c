using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup shown when a game is won, with the level's number and the stars gained; hidden until shown.
/// </summary>
public class CompletePopup : MonoBehaviour {
	public Text LevelLabel;
	public Image Star1;
	public Image Star2;
	public Image Star3;
	public Sprite LightStar;
	public Sprite DarkStar;

	public void Show(Level level, int stars) {
		LevelLabel.text = level.LevelIndex.ToString();
		Star1.sprite = stars>0 ? LightStar : DarkStar;
		Star2.sprite = stars>1 ? LightStar : DarkStar;
		Star3.sprite = stars>2 ? LightStar : DarkStar;
		gameObject.SetActive(true);
	}
}
