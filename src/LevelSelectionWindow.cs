/*
 * Runs the level list inside one world. displayLevels fills 24 tiles from a world's unlock count,
 * and displayBonus swaps in three bonus tiles. Every frame, handleTouch turns a released tap into
 * a level start, a bonus unlock, a try of the next level or a request for the buy page. MapScene
 * fills and opens the window, and while it is enabled an UpdatePanel message redraws it. m_wordID
 * remembers the world last shown so the unlocklevel tap and TryNextLevel know which world they
 * belong to.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class LevelSelectionWindow : MonoBehaviour
{
    public List<GameObject> levelIconObjects;
    public TextMeshPro closeText;

    public GameObject layerLevels;
    public GameObject layerBonus;
    public GameObject bonusPopup;

    public GameObject popup;

    public BonusLevelIcon bonus1;
    public BonusLevelIcon bonus2;
    public BonusLevelIcon bonus3;

    GameManager gameManager;
    List<LevelIcon> levelIcons;
    BonusLevelIcon clickedBonus;

    public GameObject m_UnlockBtn;
    public GameObject m_UnlockNNextLevel;
    int m_wordID = 0;

    void Awake()
    {
        gameManager = GameManager.getInstance;
        levelIcons = new List<LevelIcon>();
        foreach (var icon in levelIconObjects)
        {
            // Each entry of levelIconObjects must carry a LevelIcon, and displayLevels reads the
            // first 24, so the list needs at least 24 entries.
            levelIcons.Add(icon.GetComponent<LevelIcon>());
        }

        initText();
    }
    void OnEnable()
    {
        // The listener lives only while the window is enabled; OnDisable removes it.
        Messager.AddListener<int>(GameEvent.UpdatePanel, UpdateThisWindow);
    }

    void UpdateThisWindow(int worldID)
    {
        // Passing 24 enables every tile of the world.
        displayLevels(24, worldID);
    }
    void OnDisable()
    {
        Messager.RemoveListener<int>(GameEvent.UpdatePanel, UpdateThisWindow);
    }

    void Start()
    {
        // The window starts hidden; MapScene activates it after filling it.
        gameObject.SetActive(false);
        bonusPopup.SetActive(false);
    }

    void Update()
    {
        handleTouch();
    }

    void initText()
    {
        if (gameManager.SETTING_LANGUAGE == "tl" || gameManager.SETTING_LANGUAGE == "sp" || gameManager.SETTING_LANGUAGE == "de" || gameManager.SETTING_LANGUAGE == "ru" || gameManager.SETTING_LANGUAGE == "tr" || gameManager.SETTING_LANGUAGE == "po")
        {
            closeText.font = gameManager.secondaryFont;
            closeText.fontStyle = FontStyles.Bold;
        }
    }
    /// <summary>
    /// maxEnabledLevel counts the enabled tiles from the first; reportProgress controls whether the
    /// world-opened progress event is sent.
    /// </summary>
    public void displayLevels(int maxEnabledLevel, int worldID, bool reportProgress = true)
    {
        m_wordID = worldID;
        layerLevels.SetActive(true);
        layerBonus.SetActive(false);

        // Level numbers run on across worlds, 24 per world: for world 3 the first tile is 24 * 2 +
        // 1 = 49, so the tiles read 49, 50 and so on.
        int levelID = 1;
        if (worldID > 1)
        {
            levelID = ((24 * (worldID - 1)) + levelID);
        }
        for (int i = 0; i <= 23; i++)
        {
            // Tiles before maxEnabledLevel get consecutive numbers and the rest are locked. With
            // maxEnabledLevel 0 every tile is locked, and any value above 24 has no further
            // effect.
            if (i < maxEnabledLevel)
            {
                levelIcons[i].setup(levelID, worldID);
                levelID = levelID + 1;
            }
            else
            {
                levelIcons[i].setLocked();
            }
        }
        // The unlock button shows while any tile is locked. The buy-next-level object shows only
        // up to 22 enabled tiles, so it is already hidden at 23.
        if (maxEnabledLevel >= 24)
        {
            m_UnlockBtn.SetActive(false);
        }
        else
        {
            m_UnlockBtn.SetActive(true);
        }
        if (maxEnabledLevel > 22)
        {
            m_UnlockNNextLevel.SetActive(false);
        }
        else
        {
            m_UnlockNNextLevel.SetActive(true);
        }
        
        string eventPrefix = "打开章节：章节-";
        string worldName = "";
        // The title is only set when reportProgress is true, so a call with false keeps the
        // previous title.
        if (reportProgress)
        {
            switch (m_wordID)
            {
                case 1:
                    worldName = "群山之间";
                    closeText.text = "群山之间";
                    break;
                case 2:
                    worldName = "传奇码头";
                    closeText.text = "传奇码头";
                    break;
                case 3:
                    worldName = "城市中心";
                    closeText.text = "城市中心";
                    break;
                case 4:
                    worldName = "雪域高原";
                    closeText.text = "雪域高原";
                    break;
                case 5:
                    worldName = "神秘森林";
                    closeText.text = "神秘森林";
                    break;
                case 6:
                    worldName = "隐藏关卡";
                    closeText.text = "隐藏关卡";
                    break;
                case 7:
                    worldName = "超级硬核";
                    closeText.text = "超级硬核";
                    break;
            }
            // A world outside 1..7 leaves worldName empty, so the event ends in the world number
            // and a dash.
            string eventName = $"{eventPrefix}{worldID}-{worldName}";
            Debug.Log(eventName);
            UnityCallSDK.U3dCallSDKGameProgress("Game_Word", eventName);
        }

        UnityCallSDK.Instance.CloseBanner();
    }

    /// <summary>
    /// UnityCallSDK.Instance.TryNextLevel calls this back after the unlocklevel tap. It picks the
    /// level right after the highest unlocked one of the current world, sets bTryMode and loads
    /// scene 2. For a world outside 1..7 the level stays 0.
    /// </summary>
    void TryNextLevel()
    {
        Debug.LogError("my专属测试log-----" + gameManager.world1MaxUnlockedLevel);
        int curUnlockLevel = 0;
        switch (m_wordID)
        {
            case 1:
                curUnlockLevel = gameManager.world1MaxUnlockedLevel + 1;
                break;
            case 2:
                curUnlockLevel = gameManager.world2MaxUnlockedLevel + 1;
                break;
            case 3:
                curUnlockLevel = gameManager.world3MaxUnlockedLevel + 1;
                break;
            case 4:
                curUnlockLevel = gameManager.world4MaxUnlockedLevel + 1;
                break;
            case 5:
                curUnlockLevel = gameManager.world5MaxUnlockedLevel + 1;
                break;
            case 6:
                curUnlockLevel = gameManager.world6MaxUnlockedLevel + 1;
                break;
            case 7:
                curUnlockLevel = gameManager.world7MaxUnlockedLevel + 1;
                break;
        }
        // With world 2 at 5 unlocked levels, GameManager gets level 6 of world 2.
        gameManager.setLevelWorldID(curUnlockLevel, m_wordID);
        UnityCallSDK.bTryMode = true;
        SceneAnimator.loadLevel(2, 0.6f, 0.6f, Color.black);
    }

    public void displayBonus()
    {
        layerLevels.SetActive(false);
        layerBonus.SetActive(true);
        bonus1.setup(gameManager.bonusLevel1Unlocked);
        bonus2.setup(gameManager.bonusLevel2Unlocked);
        bonus3.setup(gameManager.bonusLevel3Unlocked);

        string eventName = $"打开章节：特殊奖励";
        Debug.Log(eventName);
        closeText.text = "特殊奖励";
        UnityCallSDK.U3dCallSDKGameProgress("Game_Word", eventName);

        UnityCallSDK.Instance.CloseBanner();
    }

    /// <summary>
    /// Acts on the release of a tap; a ray with zero direction only tests what lies under the touch
    /// point. While popup is hidden, the collider's tag picks the action. While it is shown, only
    /// the colliders named back and ok respond.
    /// </summary>
    void handleTouch()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 fingerPos = new Vector2(point.x, point.y);

            Vector2 direction = Vector2.zero;
            RaycastHit2D hit = Physics2D.Raycast(fingerPos, direction);

            if (hit.collider != null)
            {
                if (!popup.activeSelf)
                {
                    if (hit.collider.CompareTag("level"))
                    {
                        gameManager.playButtonClickSound();
                        // LevelIcon.onPressed stores its level and world in GameManager and clears
                        // bTryMode before the game scene is loaded.
                        hit.collider.gameObject.GetComponent<LevelIcon>().onPressed(gameManager);
                        gameManager.menuMusic.Stop();
                        SceneAnimator.loadLevel(2, 0.6f, 0.6f, Color.black);
                    }
                    else if (hit.collider.CompareTag("bonus"))
                    {
                        gameManager.playButtonClickSound();
                        // The tapped tile is kept so the popup's ok button can later finish the
                        // unlock on it.
                        clickedBonus = hit.collider.gameObject.GetComponent<BonusLevelIcon>();
                        clickedBonus.onPressed(gameManager);
                    }
                    else if (hit.collider.CompareTag("unlocklevel"))
                    {
                        // The world is saved to PlayerPrefs before the SDK call, and TryNextLevel
                        // runs only when the SDK calls back.
                        PlayerPrefs.SetInt(PlayerPrefsIDS.CurrentWordID, m_wordID);
                        UnityCallSDK.Instance.TryNextLevel(() => { TryNextLevel(); });
                    }
                    else if (hit.collider.CompareTag("buynextlevel"))
                    {
                        // MapScene listens for this message and answers with displayGoldSkip,
                        // which hides this window.
                        Messager.Broadcast(GameEvent.OpenBuyLevelPage);
                    }
                }
                else
                {
                    if (hit.collider.name == "back")
                    {
                        gameManager.playButtonClickSound();
                        popup.SetActive(false);
                    }
                    else if (hit.collider.name == "ok")
                    {
                        // clickedBonus is the tile from the last bonus tap; onContinuePressed runs
                        // only once the SDK calls back.
                        UnityCallSDK.Instance.UnLockBonusLevel(() =>
                        {
                            gameManager.playButtonClickSound();
                            clickedBonus.onContinuePressed();
                        });
                    }
                }
            }
        }
    }
}
