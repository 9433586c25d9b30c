using UnityEngine;

/// <summary>
/// Popup shown while the game is paused; hidden until shown.
/// </summary>
public class PauseGamePopup : MonoBehaviour {
	public void Show() {
		gameObject.SetActive(true);
	}
}
