/*
 * Drives the world map. A drag pans the map inside fixed bounds, world buttons give press feedback
 * on touch-down and act on release, and a world's tiles are shown through LevelSelectionWindow. A
 * world whose max unlocked level is below 1 opens through UnityCallSDK.Instance.VideoUnlockMap,
 * whose callback first saves the unlock to PlayerPrefs. levelSelectionOpened splits touch handling
 * in two: while the list is open, only its close button is handled here and the window handles its
 * own taps. After the zoom animation, a player coming back from a game is returned to the list of
 * the world last played.
 */
using TMPro;
using UnityEngine;

public class MapScene : BaseScene
{
    public LevelSelectionWindow levelSelectionWindow;
    public GameObject worldsLayer;
    public WorldTextButton mountains;
    public WorldTextButton docks;
    public WorldTextButton city;
    public WorldTextButton forest;
    public WorldTextButton snowland;
    public WorldTextButton hardcore;
    public WorldTextButton bonus;
    public WorldTextButton premium;
    public TextMeshPro mountainsText;
    public TextMeshPro docksText;
    public TextMeshPro cityText;
    public TextMeshPro forestText;
    public TextMeshPro snowlandText;
    public TextMeshPro hardcoreText;
    public TextMeshPro bonusText;
    public TextMeshPro premiumText;
    public TextMeshPro bonusInfoText;
    public GameObject popup;

    public GameObject backButton;
    public GameObject moreLevels;

    GameManager gameManager;
    Vector3 lastPosition;

    /// <summary>
    /// True while the level or bonus list is shown; it selects which branch of handleTouch runs and
    /// what Back does.
    /// </summary>
    bool levelSelectionOpened;
    /// <summary>
    /// Converts screen pixels to world units when dragging: a 100-pixel drag moves the map 1 unit.
    /// </summary>
    float mouseSensitivity = 0.01f;

    float xCameraOffset;

    uint timer;


    void Awake()
    {
        gameManager = GameManager.getInstance;
        // Narrower screens get a wider x range. A half width of 5.4 gives 1, so LateUpdate lets x
        // run from -1 to 8.6; at 6.4 the range is 0 to 7.6.
        xCameraOffset = 6.4f - GameManager.getInstance.screenHalfWidth;
        initText();
        adjustBackButton();
        UnityCallSDK.Instance.CloseBanner();
    }


    public override void onUpdate()
    {
        handleTouch();
    }

    /// <summary>
    /// Runs after the drag in handleTouch has moved the object, so each frame ends inside the x
    /// range above and with y between 0 and 3, whatever the drag did.
    /// </summary>
    void LateUpdate()
    {
        Vector3 position = transform.position;
        position.x = Mathf.Clamp(position.x, -xCameraOffset, 7.6f + xCameraOffset);
        position.y = Mathf.Clamp(position.y, 0, 3);
        transform.position = position;
    }

    /// <summary>
    /// Back closes the innermost open layer first: the popup, then the list, and only then does it
    /// return to scene 0.
    /// </summary>
    public override void onBackButtonPressed()
    {
        if (popup.activeSelf)
        {
            popup.SetActive(false);
        }
        else if (levelSelectionOpened)
        {
            hideLevelSelectionWindow();
        }
        else
        {
            SceneAnimator.loadLevel(0, 0.5f, 0.5f, Color.black);
        }
    }

    public override void onStart()
    {
        UnityCallSDK.U3dCallSDKGameProgress("Game_Map");
        UnityCallSDK.Instance.SpsIconAd1();

        // Both listeners are removed in OnDestroy. OpenMap closes the list, and OpenBuyLevelPage
        // is broadcast by the buynextlevel tap in LevelSelectionWindow.
        Messager.AddListener(GameEvent.OpenMap, hideLevelSelectionWindow);
        Messager.AddListener(GameEvent.OpenBuyLevelPage, displayGoldSkip);
        OnLineBoxController.Instance.ShowOnLineBox();
    }

    private void OnDestroy()
    {
        Messager.RemoveListener(GameEvent.OpenMap, hideLevelSelectionWindow);
        Messager.RemoveListener(GameEvent.OpenBuyLevelPage, displayGoldSkip);
    }

    /// <summary>
    /// Reopens the world of gameManager.worldID, with its button pressed, only when
    /// UnityCallSDK.backFromGame is set. World 6 goes through the premium check, and worlds outside
    /// 1..7 do nothing.
    /// </summary>
    void ShowLevel()
    {
        if (UnityCallSDK.backFromGame)
        {
            // The button matches the world number: 4 is snowland, 5 forest, 6 premium and 7
            // hardcore.
            switch (gameManager.worldID)
            {
                case 1:
                    mountains.onFingerPressed();
                    displayLevelSelectionWindow(gameManager.world1MaxUnlockedLevel, 1);
                    break;
                case 2:
                    docks.onFingerPressed();
                    displayLevelSelectionWindow(gameManager.world2MaxUnlockedLevel, 2);
                    break;
                case 3:
                    city.onFingerPressed();
                    displayLevelSelectionWindow(gameManager.world3MaxUnlockedLevel, 3);
                    break;
                case 4:
                    snowland.onFingerPressed();
                    displayLevelSelectionWindow(gameManager.world4MaxUnlockedLevel, 4);
                    break;
                case 5:
                    forest.onFingerPressed();
                    displayLevelSelectionWindow(gameManager.world5MaxUnlockedLevel, 5);
                    break;
                case 6:
                    premium.onFingerPressed();
                    handlePremiumPressed();
                    break;
                case 7:
                    hardcore.onFingerPressed();
                    displayLevelSelectionWindow(gameManager.world7MaxUnlockedLevel, 7);
                    break;
            }
        }
    }

    public void purchasePremium()
    {
     
        // Opens world 6 without the premiumUnlocked check that handlePremiumPressed makes.
        displayLevelSelectionWindow(gameManager.world6MaxUnlockedLevel, 6);
                Debug.Log("premium unlocked!");
    }

    void handlePremiumPressed()
    {
        // Without premium the list stays closed and IAPManager.Instance.buyPremium is called
        // instead.
        if (gameManager.premiumUnlocked)
        {
            displayLevelSelectionWindow(gameManager.world6MaxUnlockedLevel, 6);
        }
        else
        {
            IAPManager.Instance.buyPremium();
        }
    }

    void adjustBackButton()
    {
        Vector3 localPos = backButton.transform.localPosition;
        // Puts the button's right edge 0.25 units inside the half screen width: with half width
        // 6.4 and a sprite half width of 0.5, x is 5.65.
        localPos.x = gameManager.screenHalfWidth - backButton.GetComponent<SpriteRenderer>().bounds.extents.x - 0.25f;
        backButton.transform.localPosition = localPos;
    }

    public void initText()
    {
        // en keeps the fonts set up in the scene. tl switches to the secondary font and bolds the
        // labels; sp, de, tr and po only switch fonts; ru switches fonts and shrinks the bonus
        // info to size 5. Any other code keeps the scene fonts.
        if (gameManager.SETTING_LANGUAGE != "en")
        {
            if (gameManager.SETTING_LANGUAGE == "tl")
            {
                TMP_FontAsset secondaryFont = gameManager.secondaryFont;
                mountainsText.font = secondaryFont;
                docksText.font = secondaryFont;
                cityText.font = secondaryFont;
                snowlandText.font = secondaryFont;
                forestText.font = secondaryFont;
                bonusText.font = secondaryFont;
                hardcoreText.font = secondaryFont;
                bonusInfoText.font = secondaryFont;
                premiumText.font = secondaryFont;


                mountainsText.fontStyle = FontStyles.Bold;
                docksText.fontStyle = FontStyles.Bold;
                cityText.fontStyle = FontStyles.Bold;
                snowlandText.fontStyle = FontStyles.Bold;
                forestText.fontStyle = FontStyles.Bold;
                hardcoreText.fontStyle = FontStyles.Bold;
                bonusText.fontStyle = FontStyles.Bold;
                bonusInfoText.fontStyle = FontStyles.Bold;
            }
            else if (gameManager.SETTING_LANGUAGE == "sp" || gameManager.SETTING_LANGUAGE == "de" || gameManager.SETTING_LANGUAGE == "tr" || gameManager.SETTING_LANGUAGE == "po")
            {

                TMP_FontAsset secondaryFont = gameManager.secondaryFont;
                mountainsText.font = secondaryFont;
                docksText.font = secondaryFont;
                cityText.font = secondaryFont;
                snowlandText.font = secondaryFont;
                forestText.font = secondaryFont;
                hardcoreText.font = secondaryFont;
                bonusText.font = secondaryFont;
                bonusInfoText.font = secondaryFont;
                premiumText.font = secondaryFont;
            }
            else if (gameManager.SETTING_LANGUAGE == "ru")
            {
                TMP_FontAsset secondaryFont = gameManager.secondaryFont;
                mountainsText.font = secondaryFont;
                docksText.font = secondaryFont;
                cityText.font = secondaryFont;
                snowlandText.font = secondaryFont;
                forestText.font = secondaryFont;
                bonusText.font = secondaryFont;
                hardcoreText.font = secondaryFont;
                bonusInfoText.font = secondaryFont;
                premiumText.font = secondaryFont;
                bonusInfoText.fontSize = 5f;
            }

            // The texts are replaced for every language other than en, including those whose font
            // is kept.
            TextLoader textLoader = gameManager.getTextLoader();
            mountainsText.text = textLoader.WORLD_MOUNTAINS;
            docksText.text = textLoader.WORLD_DOCKS;
            cityText.text = textLoader.WORLD_CITY;
            snowlandText.text = textLoader.WORLD_SNOWLAND;
            forestText.text = textLoader.WORLD_FOREST;
            hardcoreText.text = textLoader.WORLD_HARDCORE;
            bonusText.text = textLoader.WORLD_BONUS;
            premiumText.text = textLoader.WORLD_PREMIUM;
            bonusInfoText.text = textLoader.INFO_BONUS;
        }
    }

    /// <summary>
    /// Called at the end of the zoom animation. The Animator is removed and the camera size is
    /// fixed at 3.6 before ShowLevel may reopen a world.
    /// </summary>
    public void onZoomAnimationFinished()
    {
        Destroy(GetComponent<Animator>());
        Camera.main.orthographicSize = 3.6f;
        ShowLevel();
    }

    void displayLevelSelectionWindow(int maxEnabledLevel, int worldID)
    {
        // Filling the window before activating it means it appears with this world's tiles.
        // levelSelectionOpened then moves touch handling to the window branch.
        backButton.SetActive(false);
        worldsLayer.SetActive(false);

        // displayLevels also reports the world-opened event and closes the banner.
        levelSelectionWindow.displayLevels(maxEnabledLevel, worldID);
        levelSelectionWindow.gameObject.SetActive(true);

        levelSelectionOpened = true;
        // The SDK is told each time a world's list is opened from the map.
        UnityCallSDK.Instance.OpenSelectLevelPanel();
    }

    void displayCityResource()
    {
        // Unlike the other display methods, this leaves levelSelectionOpened unchanged, so the map
        // touch branch stays active.
        backButton.SetActive(false);
        worldsLayer.SetActive(false);

        // The resources page comes from CityResPageController; only hideLevelSelectionWindow
        // brings the back button and world layer back.
        CityResPageController.Instance.OpenResPage();
    }

    void displayGoldSkip()
    {
        // Also closes the list and clears the flag. The back button and world layer come back
        // through hideLevelSelectionWindow, for example on an OpenMap message.
        backButton.SetActive(false);
        worldsLayer.SetActive(false);
        levelSelectionWindow.gameObject.SetActive(false);
        levelSelectionOpened = false;

        GoldSkipController.Instance.ShowSkipBase();
    }

    void displayBonusWindow()
    {
        // Shows the same window with its bonus layer; unlike displayLevelSelectionWindow, it makes
        // no OpenSelectLevelPanel call.
        backButton.SetActive(false);
        worldsLayer.SetActive(false);

        levelSelectionWindow.displayBonus();
        levelSelectionWindow.gameObject.SetActive(true);

        levelSelectionOpened = true;
    }

    public void hideLevelSelectionWindow()
    {
        // Undoes what the display methods hid and returns touch handling to the map branch.
        backButton.SetActive(true);
        worldsLayer.SetActive(true);
        levelSelectionWindow.gameObject.SetActive(false);
        levelSelectionOpened = false;
    }

    void handleTouch()
    {
        // While bShowMask is set, no press, drag or release is seen, so the world buttons keep
        // whatever state they had.
        if (UnityCallSDK.bShowMask)
        {
            return;
        }

        if (!levelSelectionOpened)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // lastPosition is the start of the drag measured in the hold block below.
                lastPosition = Input.mousePosition;

                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 fingerPos = new Vector2(point.x, point.y);

                Vector2 direction = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(fingerPos, direction);

                if (hit.collider != null)
                {
                    // Touch-down only gives press feedback and a click; the action waits for the
                    // release. A world whose max unlocked level is below 1 gets no feedback, while
                    // mountains and bonus always do.
                    switch (hit.collider.name)
                    {
                        case "mountains":
                            mountains.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "docks":
                            // The docks, forest, city, snowland, hard and premium checks each read
                            // the matching world's max unlocked level; hard is world 7 and premium
                            // is world 6.
                            if (GameManager.getInstance.world2MaxUnlockedLevel < 1)
                            {
                                break;
                            }
                            docks.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "forest":
                            if (GameManager.getInstance.world5MaxUnlockedLevel < 1)
                            {
                                break;
                            }
                            forest.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "city":
                            if (GameManager.getInstance.world3MaxUnlockedLevel < 1)
                            {
                                break;
                            }
                            city.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "snowland":
                            if (GameManager.getInstance.world4MaxUnlockedLevel < 1)
                            {
                                break;
                            }
                            snowland.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "bonus":
                            bonus.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        case "hard":
                            if (GameManager.getInstance.world7MaxUnlockedLevel < 1)
                            {
                                break;
                            }
                            hardcore.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                        // close hides the list at once on touch-down, with no release needed.
                        case "close":
                            gameManager.playButtonClickSound();
                            hideLevelSelectionWindow();
                            break;
                        case "premium":
                            if (GameManager.getInstance.world6MaxUnlockedLevel < 1)
                            {
                                break;
                            }
                            premium.onFingerPressed();
                            gameManager.playButtonClickSound();
                            break;
                    }
                }
            }

            // A held touch tells every world button that the finger moved; they keep their pressed
            // look until the release.
            if (Input.GetMouseButton(0))
            {
                mountains.onFingerMoved();
                forest.onFingerMoved();
                docks.onFingerMoved();
                city.onFingerMoved();
                snowland.onFingerMoved();
                bonus.onFingerMoved();
                hardcore.onFingerMoved();
                premium.onFingerMoved();

                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 fingerPos = new Vector2(point.x, point.y);

                Vector2 direction = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(fingerPos, direction);

                // The map pans only while the finger is over empty space. Over a collider,
                // lastPosition is not updated, so moving off it later counts the whole distance
                // since the last pan.
                if (hit.collider == null)
                {
                    Vector3 movementVector = Input.mousePosition - lastPosition;

                    // Moving against the finger makes the map follow it. x per frame is capped at
                    // 5 units, and y is left to the LateUpdate clamp; a 200-pixel move right gives
                    // x -2.
                    float xPosition = Mathf.Clamp(movementVector.x * mouseSensitivity * -1, -5f, 5f);
                    transform.Translate(xPosition, movementVector.y * mouseSensitivity * -1, 0);

                    lastPosition = Input.mousePosition;
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                // With the popup shown, the release is dropped and the world buttons are not
                // released in this frame.
                if (popup.activeSelf)
                {
                    return;
                }

                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 fingerPos = new Vector2(point.x, point.y);

                Vector2 direction = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(fingerPos, direction);

                if (hit.collider != null)
                {
                    switch (hit.collider.name)
                    {
                        case "mountains":
                            displayLevelSelectionWindow(gameManager.world1MaxUnlockedLevel, 1);
                            break;
                        case "docks":
                            // An unlocked world opens with its max unlocked level as the count of
                            // enabled tiles; 5 in docks enables tiles 25 to 29.
                            if (GameManager.getInstance.world2MaxUnlockedLevel >= 1)
                            {
                                displayLevelSelectionWindow(gameManager.world2MaxUnlockedLevel, 2);
                            }
                            else
                            {
                                // The callback stores 1 under the world's key, reads it back into
                                // GameManager and opens the list, so only the first tile is
                                // enabled.
                                UnityCallSDK.Instance.VideoUnlockMap(() =>
                                {
                                    PlayerPrefs.SetInt("prefsWorld2", 1);
                                    gameManager.world2MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld2");
                                    displayLevelSelectionWindow(gameManager.world2MaxUnlockedLevel, 2);
                                });
                            }
                            break;
                        case "city":
                            if (GameManager.getInstance.world3MaxUnlockedLevel >= 1)
                            {
                                displayLevelSelectionWindow(gameManager.world3MaxUnlockedLevel, 3);
                            }
                            else
                            {
                                UnityCallSDK.Instance.VideoUnlockMap(() =>
                                {
                                    PlayerPrefs.SetInt("prefsWorld3", 1);
                                    gameManager.world3MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld3");
                                    displayLevelSelectionWindow(gameManager.world3MaxUnlockedLevel, 3);
                                });
                            }
                            break;
                        case "snowland":
                            if (GameManager.getInstance.world4MaxUnlockedLevel >= 1)
                            {
                                displayLevelSelectionWindow(gameManager.world4MaxUnlockedLevel, 4);
                            }
                            else
                            {
                                UnityCallSDK.Instance.VideoUnlockMap(() =>
                                {
                                    PlayerPrefs.SetInt("prefsWorld4", 1);
                                    gameManager.world4MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld4");
                                    displayLevelSelectionWindow(gameManager.world4MaxUnlockedLevel, 4);
                                });
                            }
                            break;
                        case "forest":
                            if (GameManager.getInstance.world5MaxUnlockedLevel >= 1)
                            {
                                displayLevelSelectionWindow(gameManager.world5MaxUnlockedLevel, 5);
                            }
                            else
                            {
                                UnityCallSDK.Instance.VideoUnlockMap(() =>
                                {
                                    PlayerPrefs.SetInt("prefsWorld5", 1);
                                    gameManager.world5MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld5");
                                    displayLevelSelectionWindow(gameManager.world5MaxUnlockedLevel, 5);
                                });
                            }
                            break;
                        case "hard":
                            if (GameManager.getInstance.world7MaxUnlockedLevel >= 1)
                            {
                                displayLevelSelectionWindow(gameManager.world7MaxUnlockedLevel, 7);
                            }
                            else
                            {
                                UnityCallSDK.Instance.VideoUnlockMap(() =>
                                {
                                    PlayerPrefs.SetInt("prefsWorld7", 1);
                                    gameManager.world7MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld7");
                                    displayLevelSelectionWindow(gameManager.world7MaxUnlockedLevel, 7);
                                });
                            }
                            break;
                        case "premium":
                            if (GameManager.getInstance.world6MaxUnlockedLevel >= 1)
                            {
                                // world6MaxUnlockedLevel decides whether the unlock callback is
                                // needed, but opening the list still needs premiumUnlocked.
                                handlePremiumPressed();
                            }
                            else
                            {
                                UnityCallSDK.Instance.VideoUnlockMap(() =>
                                {
                                    PlayerPrefs.SetInt("prefsWorld6", 1);
                                    gameManager.world6MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld6");
                                    handlePremiumPressed();
                                });
                            }
                            break;
                        // bonus needs no unlock check and opens the bonus layer.
                        case "bonus":
                            displayBonusWindow();
                            break;
                        case "back":
                            gameManager.playButtonClickSound();
                            // The back collider returns to scene 0 with half-second fades, as
                            // onBackButtonPressed does.
                            SceneAnimator.loadLevel(0, 0.5f, 0.5f, Color.black);
                            break;
                        case "CityResources":
                            Debug.Log("my专属测试log-------------城市资讯");
                            displayCityResource();
                            break;
                        // BuyNextLevel leads to the same gold-skip page that the OpenBuyLevelPage
                        // message opens.
                        case "BuyNextLevel":
                            displayGoldSkip();
                            break;
                        default:
                            break;
                    }
                }

                // Apart from the popup return above, each release, hit or not, ends the pressed
                // look of all eight world buttons.
                mountains.onFingerReleased();
                forest.onFingerReleased();
                docks.onFingerReleased();
                city.onFingerReleased();
                snowland.onFingerReleased();
                hardcore.onFingerReleased();
                bonus.onFingerReleased();
                premium.onFingerReleased();
            }
        }
        else
        {
            // While the list is open, touch-down here only watches for close with no popup shown;
            // LevelSelectionWindow handles the level taps on release.
            if (Input.GetMouseButtonDown(0))
            {
                lastPosition = Input.mousePosition;

                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 fingerPos = new Vector2(point.x, point.y);

                Vector2 direction = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(fingerPos, direction);

                if (hit.collider != null)
                {
                    if (!popup.activeSelf)
                    {
                        if (hit.collider.name == "close")
                        {
                            gameManager.playButtonClickSound();
                            hideLevelSelectionWindow();
                            return;
                        }
                    }
                }
            }
        }
    }
}
