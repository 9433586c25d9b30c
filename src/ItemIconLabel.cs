/*
 * Holds the icon, count label and tick parts of one goal entry in the HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemIconLabel : MonoBehaviour {
    public Image Icon;
    public Text Label;
    public Image Tick;
}
