/*
 * Switches the menu between the home, map list and level screens by turning their root objects on
 * and off. Setting Screen triggers the switch. Because the current screen and the opened map are
 * static, they outlast this component, and a new menu instance reopens whatever was showing last.
 * Map buttons other than the first open only when their Map reports being unlocked, and Escape on
 * the home screen ends the process outside the editor.
 */
using UnityEngine;
using System.Diagnostics;
public enum ScreenType
{
	Home,
	Maps,
	Levels,
}
public class MenuView : MonoBehaviour {
	[Header("Screens")]
	public GameObject HomeScreen;
	public GameObject MapScreen;
	public GameObject LevelsScreen;
	[Header("Maps")]
	public GameObject[] DetailMaps;
    public GameObject HomeButton;
    /// <summary>
    /// Static, so the value outlasts this component and Start restores it on a later menu instance.
    /// </summary>
    static ScreenType _Screen;
	/// <summary>
	/// A 1-based map number that matches the OpenMap methods.
	/// </summary>
	static int OpendedMap = 1;
    public garlavio.crossads.IconAdView iconAd;

	ScreenType Screen
	{
		get{return _Screen;}
		set{
			_Screen = value;
			// Any assignment, even to the screen already shown, reruns the screen setup.
			OnScreenChanged(value);
		}
	}
	
	// Use this for initialization
	void Start () {
        LeanTween.scale(HomeButton, new Vector3(1.3f, 1.3f, 1.3f), 3).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad);
        GameController.Instance.Intialize();
		// Start calls OnScreenChanged directly because no assignment to Screen happens here.
		OnScreenChanged(Screen);

	}
	void Update () {
		if(Screen == ScreenType.Home)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(!Application.isEditor)
				{
					// Kills the process outright instead of shutting the app down normally.
					Process.GetCurrentProcess().Kill();	
				}
			}
		}
	}

	void OnScreenChanged(ScreenType screen)
	{
		HomeScreen.SetActive(screen == ScreenType.Home);
		MapScreen.SetActive(screen == ScreenType.Maps);
		LevelsScreen.SetActive(screen == ScreenType.Levels);
		if(screen == ScreenType.Levels)	
		{
			// Shows the opened map's detail panel alone.
			for(int i=1;i<=DetailMaps.Length;++i)
			{
				// Map numbers start at 1, so map i uses DetailMaps[i-1].
				DetailMaps[i-1].SetActive(OpendedMap == i);
			}
		}
        if (screen == ScreenType.Home)
        {
            // The icon ad is shown only when ShowOrRefresh returns true, and it is hidden
            // otherwise.
            bool isShow = iconAd.ShowOrRefresh();
            iconAd.gameObject.SetActive(isShow);
        }
	}
	public void OnClickedPlay()
	{
		Screen = ScreenType.Maps;
	}
	public void OnClickedBackToHome()
	{
		Screen = ScreenType.Home;
	}
	public void OnClickedBackToMap()
	{
		Screen = ScreenType.Maps;
	}
	/// <summary>
	/// The first map has no unlock check, unlike maps 2 to 8.
	/// </summary>
	public void OpenMap1()
	{
		OpendedMap = 1;
		Screen = ScreenType.Levels;
	}
	
	public void OpenMap2()
	{
		Map map = new Map(2);
		if(!map.IsUnlocked) return;
		OpendedMap = 2;
		Screen = ScreenType.Levels;
	}
	public void OpenMap3()
	{
		Map map = new Map(3);
		if(!map.IsUnlocked) return;
		OpendedMap = 3;
		Screen = ScreenType.Levels;
	}
	public void OpenMap4()
	{
		Map map = new Map(4);
		if(!map.IsUnlocked) return;
		OpendedMap = 4;
		Screen = ScreenType.Levels;
	}
	public void OpenMap5()
	{
		Map map = new Map(5);
		if(!map.IsUnlocked) return;
		OpendedMap = 5;
		Screen = ScreenType.Levels;
	}
	public void OpenMap6()
	{
		Map map = new Map(6);
		if(!map.IsUnlocked) return;
		OpendedMap = 6;
		Screen = ScreenType.Levels;
	}
	public void OpenMap7()
	{
		Map map = new Map(7);
		if(!map.IsUnlocked) return;
		OpendedMap = 7;
		Screen = ScreenType.Levels;
	}	
	public void OpenMap8()
	{
		Map map = new Map(8);
		if(!map.IsUnlocked) return;
		OpendedMap = 8;
		Screen = ScreenType.Levels;
	}
}
