/*
 * Splits one map's levels into pages of RowPageSize by ColumnPageSize. It creates one PageView and
 * one indicator toggle per page, with pages laid out 1000 units apart. Paging moves this container
 * by -1000 times the page index and marks the matching indicator, and the map opens on the page
 * that holds its last unlocked level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsPagers : MonoBehaviour {
	public int MapIndex;
	public int RowPageSize;
	public int ColumnPageSize;
	public GameObject PagePrefab;
	public GameObject IndicatorContainer;
	public GameObject IndicatorPrefab;
	

	Toggle[] Indicators;
	int LevelsPerPage;
	int PageCount;
	int CurrentPage;
	// Use this for initialization
	void Start () {
		Map map = new Map(MapIndex);
		LevelsPerPage = RowPageSize * ColumnPageSize;
		// Rounds up: 25 levels with 12 per page gives 2 full pages plus 1 more, so 3 pages.
		PageCount = (map.LevelCount/LevelsPerPage) + ((map.LevelCount%LevelsPerPage == 0)? 0 : 1);
		for(int i=0;i<PageCount;++i)
		{
			GameObject obj = GameObject.Instantiate(PagePrefab);
			obj.transform.SetParent(this.transform);
			obj.transform.localPosition = new Vector3(i*1000, 0, 0);
			obj.transform.localScale = Vector3.one;
			PageView pageview = obj.GetComponent<PageView>();
			pageview.MapIndex = MapIndex;
			pageview.ColumnCount = ColumnPageSize;
			// Level numbers start at 1. In the 25-level example, page 3 covers 25 to 25, because
			// the last page ends at LevelCount instead of a full page.
			pageview.FromLevel = (i * LevelsPerPage) + 1;
			pageview.ToLevel = i<PageCount-1 ? pageview.FromLevel + LevelsPerPage - 1 : map.LevelCount;
		}

		Indicators = new Toggle[PageCount];
		for(int i=0;i<PageCount;++i)
		{
			GameObject obj = GameObject.Instantiate(IndicatorPrefab);
			obj.transform.SetParent(IndicatorContainer.transform);
			obj.transform.localScale =  Vector3.one;
			Toggle toggle = obj.GetComponent<Toggle>();
			Indicators[i] = toggle;
		}
		// A ceiling division minus one: with 12 per page, index 12 gives page 0 and index 13 gives
		// page 1.
		CurrentPage = map.LastUnlockedLevelIndex / LevelsPerPage + ((map.LastUnlockedLevelIndex%LevelsPerPage == 0)? 0 : 1) - 1;
		UpdateIndicators();
		LeanTween.moveLocalX(this.gameObject, CurrentPage*-1000, .1f);
	}

	/// <summary>
	/// Bounds checks keep CurrentPage within 0 to PageCount-1, so the indicator array is never
	/// indexed out of range.
	/// </summary>
	public void NextPage()
	{
		if(CurrentPage < PageCount-1)
		{
			CurrentPage++;
			UpdateIndicators();
			LeanTween.moveLocalX(this.gameObject, CurrentPage*-1000, .5f);
		}
	}
	public void BackPage()
	{
		if(CurrentPage > 0)
		{
			CurrentPage--;
			UpdateIndicators();
			LeanTween.moveLocalX(this.gameObject, CurrentPage*-1000, .5f);
		}
	}

	void UpdateIndicators()
	{
		for(int i=0;i<PageCount;++i)
		{
			Indicators[i].isOn = (CurrentPage == i);
		}
	}
}
