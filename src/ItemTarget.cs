/*
 * Holds the icon, label and number parts of one target entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTarget : MonoBehaviour {
    public Image Icon;
    public Text Label;
    public Text Number;
}
