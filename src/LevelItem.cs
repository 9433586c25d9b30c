/*
 * Shows one level button in a map page, with its number and lit or dark stars when unlocked, or a
 * lock and a grey background when locked. Clicking an unlocked button picks the level and loads
 * the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour {
	public Image Background;
	public Text LevelLabel;
	public Image Star1;
	public Image Star2;
	public Image Star3;
	public Image Lock;
	public Sprite LightStar;
	public Sprite DarkStar;

	/// <summary>
	/// Must be set before Start runs, because Start reads it to build the button.
	/// </summary>
	[HideInInspector] public Level Level;

	// Use this for initialization
	void Start () {
		LevelLabel.text = Level.LevelIndex.ToString();
		LevelLabel.gameObject.SetActive(Level.IsUnlocked);
		Star1.gameObject.SetActive(Level.IsUnlocked);
		Star2.gameObject.SetActive(Level.IsUnlocked);
		Star3.gameObject.SetActive(Level.IsUnlocked);
		Lock.gameObject.SetActive(!Level.IsUnlocked);
		if(Level.IsUnlocked)
		{
			// Lights as many stars as GainStars, from the left: a value of 2 lights the first two.
			Star1.sprite = Level.GainStars>0 ? LightStar : DarkStar;
			Star2.sprite = Level.GainStars>1 ? LightStar : DarkStar;
			Star3.sprite = Level.GainStars>2 ? LightStar : DarkStar;
		}
		Background.color = Level.IsUnlocked ? new Color32(255,255,255,255) : new Color32(103,103,103,255);
	}

	public void OnClickedButton()
	{
		// Clicks on locked levels do nothing.
		if(!Level.IsUnlocked) return;
		GameController.Instance.PickLevel(Level);
		Application.LoadLevel("LoadingScreen");
	}
}
