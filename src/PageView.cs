/*
 * Fills one page's grid with a button for each level from FromLevel to ToLevel inclusive, and
 * scales each button up from zero as it appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageView : MonoBehaviour {
	public int ColumnCount;
	public int MapIndex;
	public int FromLevel;
	public int ToLevel;
	public GameObject LevelItemPrefab;
	public string LevelScene;
	// Use this for initialization
	void Start () {
		GridLayoutGroup glg = this.GetComponent<GridLayoutGroup>();
		// Fixes the grid to the column count given by LevelsPagers.
		glg.constraintCount = ColumnCount;
		// Creates no buttons when FromLevel is greater than ToLevel.
		for(int i=FromLevel;i<=ToLevel;++i)
		{
			GameObject obj = GameObject.Instantiate(LevelItemPrefab);
			LevelItem item = obj.GetComponent<LevelItem>();
			Level level = new Level(MapIndex, i);
			// Set before the button's own Start, which reads Level.
			item.Level = level;
			obj.transform.SetParent(this.transform);
			obj.transform.localScale = Vector3.zero;
			LeanTween.scale(obj, Vector3.one, .5f);
		}
	}
}
