/*
 * Holds the text that shows the score needed for a score goal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTargetScore : MonoBehaviour {
	public Text Label;
}
