/*
 * Builds each scene's objects from scratch, running no frames: Program calls Menu or Game right
 * after a scene load has emptied the engine, and the first frame comes with the next input line.
 * Each scene starts with a "Prefabs" root made inactive, so Engine.All, Frame and
 * FindGameObjectWithTag skip the templates under it. The templates themselves stay active, so
 * Instantiate's clones, which copy activeSelf, run once placed under an active parent. The rest
 * wires the view scripts' public fields by hand.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using garlavio.crossads;

/// <summary>
/// Builds the menu and the game scene as their scene files would hold them. Prefabs sit under an
/// inactive holder, as prefab assets stay out of the running scene. Art is blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Cells of a level page; the tests expect 3 × 4 = 12 levels a page, with level 13 of map 1 on
	/// the second page.
	/// </summary>
	public const int Rows = 3;
	public const int Columns = 4;

	static GameObject Obj(string name, GameObject parent)
	{
		GameObject obj = new GameObject(name);
		// A null parent leaves the object a root, which Engine.Roots prints; the local position is
		// kept either way.
		obj.transform.SetParent(parent?.transform, false);
		return obj;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static Sprite Art(string name)
	{
		// A sprite carries only its name, which Describe prints in brackets, so tests tell sprites
		// apart by it.
		return new Sprite { name = name };
	}

	// Three star images, dark until lit.
	static Image[] Stars(GameObject parent, Sprite dark)
	{
		Image[] stars = { Add<Image>("Star1", parent), Add<Image>("Star2", parent), Add<Image>("Star3", parent) };
		foreach (Image star in stars) star.sprite = dark;
		return stars;
	}

	public static void Menu()
	{
		GameObject prefabs = Obj("Prefabs", null);
		prefabs.SetActive(false);
		LevelItem item = Add<LevelItem>("Level", prefabs);
		// The background image sits on the Level object itself, so Describe adds " grey" to the
		// Level's own line.
		item.Background = item.gameObject.AddComponent<Image>();
		item.LevelLabel = Add<Text>("Label", item.gameObject);
		// DarkStar must be set before Stars reads it, or the three stars would start with no
		// sprite.
		item.DarkStar = Art("DarkStar");
		Image[] stars = Stars(item.gameObject, item.DarkStar);
		item.Star1 = stars[0];
		item.Star2 = stars[1];
		item.Star3 = stars[2];
		item.Lock = Add<Image>("Lock", item.gameObject);
		item.Lock.sprite = Art("Lock");
		item.LightStar = Art("LightStar");
		PageView page = Add<PageView>("Page", prefabs);
		page.gameObject.AddComponent<GridLayoutGroup>();
		// Instantiate redirects only references into the object it copies; the item lies outside
		// the page, so each cloned page still points at this template.
		page.LevelItemPrefab = item.gameObject;
		GameObject indicator = Add<Toggle>("Indicator", prefabs).gameObject;

		MenuView view = Add<MenuView>("Menu", null);
		view.HomeScreen = Obj("Home", view.gameObject);
		view.HomeButton = Obj("HomeButton", view.HomeScreen);
		view.iconAd = Add<IconAdView>("IconAd", view.HomeScreen);
		view.MapScreen = Obj("Maps", view.gameObject);
		view.LevelsScreen = Obj("Levels", view.gameObject);
		// One panel per map, Map1 to Map8; MapIndex is one-based, as Map.LevelCount reads
		// LevelCounts[MapIndex - 1].
		view.DetailMaps = new GameObject[Map.LevelCounts.Length];
		for (int i = 0; i < view.DetailMaps.Length; ++i)
		{
			view.DetailMaps[i] = Obj("Map" + (i + 1), view.LevelsScreen);
			LevelsPagers pager = Add<LevelsPagers>("Pager", view.DetailMaps[i]);
			pager.MapIndex = i + 1;
			pager.RowPageSize = Rows;
			pager.ColumnPageSize = Columns;
			pager.PagePrefab = page.gameObject;
			pager.IndicatorPrefab = indicator;
			pager.IndicatorContainer = Obj("Indicators", view.DetailMaps[i]);
		}
	}

	public static void Game()
	{
		GameObject prefabs = Obj("Prefabs", null);
		prefabs.SetActive(false);
		ItemIconLabel goal = Add<ItemIconLabel>("Goal", prefabs);
		goal.Icon = Add<Image>("Icon", goal.gameObject);
		goal.Label = Add<Text>("Label", goal.gameObject);
		goal.Tick = Add<Image>("Tick", goal.gameObject);
		goal.Tick.sprite = Art("Tick");
		// Show skips inactive objects, so a goal slot prints without its tick until the tick is
		// turned on.
		goal.Tick.gameObject.SetActive(false);
		ItemTargetScore targetScore = Add<ItemTargetScore>("TargetScore", prefabs);
		targetScore.Label = Add<Text>("Label", targetScore.gameObject);

		// One goal of each kind, so that every part of the HUD shows.
		GameManager gm = Add<GameManager>("GameManager", null);
		// FindGameObjectWithTag returns only active objects, so the tagged board stays a root
		// outside the Prefabs holder.
		gm.gameObject.tag = Tags.GameManager;
		gm.NumOfActiveType = 5;
		gm.pieceTypes = new[] { new PieceType { skin = new Sprite[gm.NumOfActiveType] } };
		// matchCount must be at least as long as numToGet, since collectedAll reads matched[i] for
		// each target index.
		gm.matchCount = new int[gm.NumOfActiveType];
		// On the same object as GameManager, because collectedAll gets the counts with
		// GetComponent<GameManager>().
		WinningConditions wc = gm.gameObject.AddComponent<WinningConditions>();
		wc.isMaxMovesGame = wc.isTimerGame = wc.isClearShadedGame = wc.isGetTypesGame = wc.isScoreGame = wc.isTreasureGame = true;
		wc.scoreRequiredWin = wc.shadesRequiredWin = wc.typesRequiredWin = wc.treasureRequiredWin = true;
		wc.allowedMoves = 25;
		wc.TimeGiven = 120;
		wc.shadesLeft = 6;
		// Only types 1 and 3 have targets; the tests expect goal slots for those two alone, as
		// Candy1 and Candy3.
		wc.numToGet = new[] { 10, 0, 8, 0, 0 };
		wc.scoreToReach = 1000;
		wc.scoreMilestone2 = 2000;
		wc.scoreMilestone3 = 3000;
		wc.numOfTreasures = 2;
		wc.checkSpeed = 0.5f;

		GameView view = Add<GameView>("HUD", null);
		GameObject hud = view.gameObject;
		view.LevelLabel = Add<Text>("Level", hud);
		view.ScoreLabel = Add<Text>("Score", hud);
		view.ScoreMileStoneSlider = Add<Slider>("ScoreBar", hud);
		view.Star1Slider = Add<Slider>("Star1Mark", hud);
		view.Star2Slider = Add<Slider>("Star2Mark", hud);
		view.Star3Slider = Add<Slider>("Star3Mark", hud);
		Sprite dark = Art("DarkStar");
		Image[] stars = Stars(hud, dark);
		view.Star1Image = stars[0];
		view.Star2Image = stars[1];
		view.Star3Image = stars[2];
		view.LightStarSprite = Art("LightStar");
		view.MovesBox = Obj("Moves", hud);
		view.MovesLabel = Add<Text>("Label", view.MovesBox);
		view.TimeBox = Obj("Time", hud);
		view.TimeLabel = Add<Text>("Label", view.TimeBox);
		view.ShadedSprite = Art("Shaded");
		view.TreasureSprite = Art("Treasure");
		// Candy1 to Candy5, one per active type, so type index 0 prints as Candy1.
		view.BaseSkinCandy = Enumerable.Range(1, gm.NumOfActiveType).Select(i => Art("Candy" + i)).ToArray();
		view.ItemIconLabelPrefab = goal.gameObject;
		view.TargetScoreItemPrefab = targetScore.gameObject;
		view.TargetBox = Obj("Goals", hud);
		view.Combo1Prefab = Obj("Combo1", prefabs);
		view.Combo2Prefab = Obj("Combo2", prefabs);
		view.Combo3Prefab = Obj("Combo3", prefabs);
		view.Combo4Prefab = Obj("Combo4", prefabs);
		view.ComboContainer = Obj("Combos", hud);

		view.PauseGamePopup = Add<PauseGamePopup>("PausePopup", hud);
		view.GameOverPopup = Add<GameOverPopup>("GameOverPopup", hud);
		view.GameOverPopup.LevelLabel = Add<Text>("Level", view.GameOverPopup.gameObject);
		CompletePopup complete = view.CompletePopup = Add<CompletePopup>("CompletePopup", hud);
		complete.LevelLabel = Add<Text>("Level", complete.gameObject);
		stars = Stars(complete.gameObject, dark);
		complete.Star1 = stars[0];
		complete.Star2 = stars[1];
		complete.Star3 = stars[2];
		complete.LightStar = view.LightStarSprite;
		complete.DarkStar = dark;
		// Hidden popups get no Awake, Start or Update, since Frame only visits active objects,
		// until their Show activates them.
		view.PauseGamePopup.gameObject.SetActive(false);
		view.GameOverPopup.gameObject.SetActive(false);
		complete.gameObject.SetActive(false);
	}
}
