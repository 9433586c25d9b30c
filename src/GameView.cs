/*
 * Drives the in-game HUD: it reads the rules from WinningConditions and the live state from
 * GameManager, and builds one target entry for each goal the level enables. It then refreshes
 * moves, time, score, stars and goal counters on a timed coroutine until the game state becomes
 * GameOver. After that it works out the stars and win or loss, reports them to GameController and
 * opens the matching popup. Combo banners come in separately through a static relay callback,
 * which this view registers while it exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using garlavio.ad;

public class GameView : MonoBehaviour
{
    /// <summary>
    /// Found through the object tagged GameManager in Awake, so both references are ready before
    /// Start builds the HUD.
    /// </summary>
    GameManager GM;
    WinningConditions WC;
    public Text ScoreLabel;
    public Text LevelLabel;
    public Slider ScoreMileStoneSlider;
    public Slider Star1Slider;
    public Slider Star2Slider;
    public Slider Star3Slider;
    public Image Star1Image;
    public Image Star2Image;
    public Image Star3Image;
    public Sprite LightStarSprite;
    bool ReachStar1;
    bool ReachStar2;
    bool ReachStar3;
    public GameObject MovesBox;
    public Text MovesLabel;
    public GameObject TimeBox;
    public Text TimeLabel;
    ItemIconLabel TreasureItem;
    public Sprite ShadedSprite;
    ItemIconLabel ShadedItem;
    public Sprite TreasureSprite;
    public GameObject ItemIconLabelPrefab;
    public GameObject TargetScoreItemPrefab;
    public GameObject TargetBox;
    public Sprite[] BaseSkinCandy;
    /// <summary>
    /// These three dictionaries are keyed by piece-type index and hold entries only for the types
    /// the level asks the player to collect.
    /// </summary>
    Dictionary<int, Image> CollectIconCandy = new Dictionary<int, Image>();
    Dictionary<int, Text> CollectNumberCandy = new Dictionary<int, Text>();
    /// <summary>
    /// Keeps each collection tick from being shown and animated more than once.
    /// </summary>
    Dictionary<int, bool> IsCompeletedCollectionCandy = new Dictionary<int, bool>();
    public PauseGamePopup PauseGamePopup;
    public GameOverPopup GameOverPopup;
    public CompletePopup CompletePopup;
    public GameObject Combo1Prefab;
    public GameObject Combo2Prefab;
    public GameObject Combo3Prefab;
    public GameObject Combo4Prefab;
    public GameObject ComboContainer;


    /// <summary>
    /// Runs before Start, so the relay callback is in place before any combo can end.
    /// </summary>
    void Awake()
    {
        GM = GameObject.FindGameObjectWithTag(Tags.GameManager).GetComponent<GameManager>();
        WC = GM.gameObject.GetComponent<WinningConditions>();
        JMFRelay.OnEndComboListener = onEndComboListener;
    }

    void OnDestroy()
    {
        // Clears the static relay so it no longer calls into a destroyed view.
        JMFRelay.OnEndComboListener = null;
    }

    /// <summary>
    /// Maps the combo length to a banner, checking the largest first: 3 gives Combo1, 4 or 5 gives
    /// Combo2, 6 or 7 gives Combo3, and 8 or more gives Combo4. A combo of 2 or less shows nothing.
    /// </summary>
    private void onEndComboListener(int combo)
    {
        if(combo > 7)
        {
            MakeCombo(Combo4Prefab);
        }
        else if(combo > 5)
        {
            MakeCombo(Combo3Prefab);
        }
        else if(combo > 3)
        {
            MakeCombo(Combo2Prefab);
        }
        else if(combo > 2)
        {
            MakeCombo(Combo1Prefab);
        }
    }

    void MakeCombo(GameObject prefab)
    {
        GameObject instance = GameObject.Instantiate(prefab);
        // Passing false keeps the prefab's own layout values instead of keeping its world position
        // under the container.
        instance.transform.SetParent(ComboContainer.transform, false);
    }

    void Start()
    {
        AdsMaster.ShowBanner(null);
        // Must run before the coroutine starts, because UpdateStatus reads the target items and
        // dictionaries created here.
        IntializeData();
        StartCoroutine(UpdateStatus());
    }


    void IntializeData()
    {

        MovesBox.SetActive(WC.isMaxMovesGame);
        TimeBox.SetActive(WC.isTimerGame);


        if (WC.isClearShadedGame)
        {
            GameObject item = GameObject.Instantiate(ItemIconLabelPrefab);
            item.transform.SetParent(TargetBox.transform, false);
            ShadedItem = item.GetComponent<ItemIconLabel>();
            ShadedItem.Icon.sprite = ShadedSprite;
        }
        LevelLabel.text = GameController.Instance.PickedLevel.LevelIndex.ToString();
        // The third star sits at 0.9 of the bar and the other stars are scaled against it. With
        // milestones of 1000, 2000 and 3000, star 1 sits at 0.3 and star 2 at 0.6.
        Star3Slider.value = 0.9f;
        Star2Slider.value = WC.scoreMilestone2 / (WC.scoreMilestone3 / Star3Slider.value);
        Star1Slider.value = WC.scoreToReach / (WC.scoreMilestone3 / Star3Slider.value);

        if (WC.isGetTypesGame)
        {
            // BaseSkinCandy needs a sprite for every index this loop can reach.
            for (int idx = 0; idx < GM.pieceTypes[0].skin.Length && idx < GM.NumOfActiveType; ++idx)
            {
                if (WC.numToGet[idx] > 0)
                {
                    GameObject item = GameObject.Instantiate(ItemIconLabelPrefab);
                    item.transform.SetParent(TargetBox.transform, false);
                    ItemIconLabel iil = item.GetComponent<ItemIconLabel>();
                    CollectIconCandy.Add(idx, iil.Icon);
                    CollectNumberCandy.Add(idx, iil.Label);
                    CollectIconCandy[idx].sprite = BaseSkinCandy[idx];
                    IsCompeletedCollectionCandy[idx] = false;
                }
            }
        }
        if (WC.isScoreGame)
        {
            if (WC.scoreRequiredWin)
            {
                GameObject item = GameObject.Instantiate(TargetScoreItemPrefab);
                item.transform.SetParent(TargetBox.transform, false);
                ItemTargetScore ITS = item.GetComponent<ItemTargetScore>();
                ITS.Label.text = WC.scoreToReach.ToString();
            }
        }
        if (WC.isTreasureGame)
        {
            GameObject item = GameObject.Instantiate(ItemIconLabelPrefab);
            item.transform.SetParent(TargetBox.transform, false);
            TreasureItem = item.GetComponent<ItemIconLabel>();
            TreasureItem.Icon.sprite = TreasureSprite;
        }
    }


    /// <summary>
    /// Polls every WC.checkSpeed seconds rather than every frame, and calls OnGameOver once after
    /// the loop ends.
    /// </summary>
    IEnumerator UpdateStatus()
    {
        while (GM.gameState != GameState.GameOver)
        {
            if (WC.isMaxMovesGame)
            {
                int movesLeft = Mathf.Max(0, WC.allowedMoves - GM.moves);
                MovesLabel.text = movesLeft.ToString();
            }
            if (WC.isTreasureGame)
            {
                int treasuresLeft = Mathf.Max(0, WC.numOfTreasures-WC.treasuresCollected);
                TreasureItem.Label.text = treasuresLeft.ToString();
                // Checking activeSelf makes the tick swap and its animation happen only once, on
                // the first poll that sees zero treasures left.
                if (treasuresLeft == 0 && TreasureItem.Label.gameObject.activeSelf)
                {
                    TreasureItem.Label.gameObject.SetActive(false);
                    TreasureItem.Tick.gameObject.SetActive(true);
                    LeanTween.scale(TreasureItem.Tick.gameObject, new Vector3(1.5f, 1.5f, 1.5f), .5f)
                    .setEase(LeanTweenType.easeOutElastic)
                    .setLoopPingPong().setLoopCount(2);
                }
            }

            if (WC.isTimerGame)
            {
                // Negative time clamps to zero. Minutes get a leading zero below 600 seconds, so
                // 125 shows "02:05" and 605 shows "10:05".
                float secondsLeft = (WC.TimeGiven - WC.timeKeeper) > 0 ? (WC.TimeGiven - WC.timeKeeper) : 0;
                // The seconds shown are the whole seconds left: 59.6 shows "00:59".
                TimeLabel.text = (secondsLeft >= 600 ? string.Empty : "0") + ((int)secondsLeft / 60).ToString("n0") + ":" + (secondsLeft % 60 < 10 ? "0" : string.Empty) + ((int)secondsLeft % 60).ToString();
            }

            if (WC.isClearShadedGame)
            {
                ShadedItem.Label.text = WC.shadesLeft.ToString();
                if (WC.shadesLeft == 0 && ShadedItem.Label.gameObject.activeSelf)
                {
                    ShadedItem.Label.gameObject.SetActive(false);
                    ShadedItem.Tick.gameObject.SetActive(true);
                    LeanTween.scale(ShadedItem.Tick.gameObject, new Vector3(1.5f, 1.5f, 1.5f), .5f)
                    .setEase(LeanTweenType.easeOutElastic).setLoopPingPong().setLoopCount(2);
                }
            }

            ScoreLabel.text = GM.score.ToString();
            // Uses the same 0.9 scale as the star markers, so the fill reaches the third star
            // exactly when the score equals scoreMilestone3.
            ScoreMileStoneSlider.value = (GM.score * Star3Slider.value) / WC.scoreMilestone3;

            // Each ReachStar flag makes its star light up and animate only once, even though the
            // score is checked on every poll.
            if (!ReachStar1 && GM.score >= WC.scoreToReach)
            {
                Star1Image.sprite = LightStarSprite;
                LeanTween.scale(Star1Image.gameObject, new Vector3(2f, 2f, 2f), .5f)
                .setEase(LeanTweenType.easeOutElastic)
                .setLoopPingPong().setLoopCount(2);
                ReachStar1 = true;
            }

            if (!ReachStar2 && GM.score >= WC.scoreMilestone2)
            {
                Star2Image.sprite = LightStarSprite;
                LeanTween.scale(Star2Image.gameObject, new Vector3(2, 2, 2), .5f)
                .setEase(LeanTweenType.easeOutElastic)
                .setLoopPingPong().setLoopCount(2);
                ReachStar2 = true;
            }

            if (!ReachStar3 && GM.score >= WC.scoreMilestone3)
            {
                Star3Image.sprite = LightStarSprite;
                LeanTween.scale(Star3Image.gameObject, new Vector3(2f, 2f, 2f), .5f)
                .setEase(LeanTweenType.easeOutElastic)
                .setLoopPingPong().setLoopCount(2);
                ReachStar3 = true;
            }

            if (WC.isGetTypesGame)
            {
                // Uses the same bounds and numToGet test as IntializeData, so every index looked
                // up in the dictionaries here has an entry.
                for (int idx = 0; idx < GM.pieceTypes[0].skin.Length && idx < GM.NumOfActiveType; ++idx)
                {
                    if (WC.numToGet[idx] > 0)
                    {
                        // The counter shown never goes below zero, even after more pieces are
                        // matched than the level asks for.
                        int piecesLeft = Mathf.Max(0, WC.numToGet[idx] - GM.matchCount[idx]);
                        CollectNumberCandy[idx].text = piecesLeft.ToString();
                        if (!IsCompeletedCollectionCandy[idx])
                        {
                            if (GM.matchCount[idx] >= WC.numToGet[idx])
                            {
                                CollectNumberCandy[idx].gameObject.SetActive(false);
                                // Gets the tick through the label's parent, so the label must be a
                                // direct child of the object that holds ItemIconLabel.
                                Image tick = CollectNumberCandy[idx].transform.parent.GetComponent<ItemIconLabel>().Tick;
                                tick.gameObject.SetActive(true);
                                IsCompeletedCollectionCandy[idx] = true;
                                CollectNumberCandy[idx].color = new Color32(178, 255, 0, 255);
                                LeanTween.scale(tick.gameObject, new Vector3(1.5f, 1.5f, 1.5f), .5f)
                                    .setEase(LeanTweenType.easeOutElastic)
                                    .setLoopPingPong().setLoopCount(2);
                            }
                        }
                    }
                }
            }

            yield return new WaitForSeconds(WC.checkSpeed);
        }
        OnGameOver();
    }


    /// <summary>
    /// Stars are counted from the highest threshold down. Win starts as true and is cleared by any
    /// enabled goal that is both required and not met. A required score goal fails only when no
    /// star was earned.
    /// </summary>
    void OnGameOver()
    {
        int gainStar = 0;
        bool win = true;
        if (GM.score >= WC.scoreMilestone3)
        { 
            gainStar = 3;
        }
        else if(GM.score >= WC.scoreMilestone2)
        {
            gainStar = 2;
        }
        else if(GM.score >= WC.scoreToReach)
        {
            gainStar = 1;
        }
        if (WC.isScoreGame && WC.scoreRequiredWin && gainStar == 0)
        {
            win = false;
        }
        if (WC.isClearShadedGame && WC.shadesRequiredWin && WC.shadesLeft > 0)
        {
            win = false;
        }
        if (WC.isGetTypesGame && WC.typesRequiredWin && !WC.collectedAll)
        {
            win = false;
        }
        if (WC.isTreasureGame && WC.treasureRequiredWin && WC.numOfTreasures > WC.treasuresCollected)
        {
            win = false;
        }

        // The Level that CompleteGame returns is what both popups display.
        Level level = GameController.Instance.CompleteGame(win, gainStar, GM.score);
        if (win)
        {
            CompletePopup.Show(level, gainStar);
        }
        else
        {
            GameOverPopup.Show(level);
        }
    }


    public void OnClickedPauseGame()
    {
        PauseGamePopup.Show();
    }
}
