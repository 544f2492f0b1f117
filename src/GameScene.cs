/*
 * Runs one level of the game: Awake builds the camera, the touch controllers and the objectives
 * manager, then parses the level XML into terrain, vehicles, objects and objectives, and finally
 * activates vehicle 0. Each frame, onUpdate turns touches into calls on controller objects, and
 * those controllers call back into the public handle methods, which forward to the current
 * vehicle. Objective elements in the XML refer to vehicles, objects, bricks, fires and tarmac by
 * their position in lists filled by earlier elements, so element order in the file matters. A
 * skip-level countdown is started and stopped through static Messager events; those listeners are
 * added in onStart and removed in OnDestroy.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using com.zenmevio.constructioncity2;
using Random = System.Random;

public class GameScene : BaseScene
{

    public TextMeshPro pauseText;
    public TextMeshPro objectivesText;
    public TextMeshProUGUI countdownText;

    public GameObject leftRightContainer;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject upDownContainer;
    public GameObject upButton;
    public GameObject downButton;

    public GameObject padBase;
    public GameObject padStick;

    public GameObject switchButton;
    public GameObject catchButton;
    public GameObject destroyButton;
    public GameObject helpButton;
    public GameObject pauseButton;

    public GameObject menuWindow;

    public GameObject guiLayer;
    public GlobalGameAudioManager globalGameAudioManager;

    public ProgressClock progressClock;
    public Sprite catchNotPressed;
    public Sprite catchPressed;
    public Sprite statusSprite;
    public SpriteRenderer catchSpriteRenderer;
    public TipWindow tipWindow;
    public ObjectivesWindow objectivesWindow;
    public VehicleTargetSensor targetSensor;
    public VehicleTargetPointer targetPointer;

    [HideInInspector]
    public int currentVehicleID = 0;
    [HideInInspector]
    public List<int> hookedObjects = new List<int>();



    /// <summary>
    /// These lists are filled in XML document order, and objective elements name their entries by
    /// zero-based position, so "0;2" means the first and third entry created so far.
    /// </summary>
    private List<BaseVehicle> vehicles = new List<BaseVehicle>();
    private List<Brick> bricks = new List<Brick>();
    private List<FireSensor> fires = new List<FireSensor>();
    private List<TarmacRock> tarmac = new List<TarmacRock>();
    private List<BaseObject> objects = new List<BaseObject>();

    private DigitalController digitalController;
    private UpDownController upDownController;
    private LeftRightController leftRightController;
    private SwitchController switchController;
    private CatchController catchController;
    private DestroyController destroyController;
    private HelpController helpController;
    private PauseController pauseController;
    private MenuController menuController;

    private BaseVehicle currentVehicle;
    private BaseTrailer trailer;

    /// <summary>
    /// Counts the vehicles still in the list. createVehicle uses it as the next vehicle ID and
    /// handleDeleteVehicle lowers it; IDs already handed out are not renumbered.
    /// </summary>
    private int vehiclesCount;
    /// <summary>
    /// Set by loadLevel: 0 for the "temp" level, otherwise the parsed level name. Values above 1000
    /// mark a bonus level.
    /// </summary>
    private int currentLevelID;

    private CementSensor cementSensor;
    private HoleFillSensor holeFillSensor;

    private bool needLeftRightController;
    private bool needDigitalController;
    private bool needLineController;
    private bool needCatchController;
    /// <summary>
    /// Set by level complete, level failed or exit. Once set it stops objective updates, ignores
    /// the back button and keeps handleDeleteVehicle from reselecting a vehicle.
    /// </summary>
    private bool levelFinished = false;
    private bool levelPaused = false;
    /// <summary>
    /// Set only when a "tip" element is parsed. It decides whether the tip window survives
    /// loadLevel and whether setLevelPaused toggles it.
    /// </summary>
    private bool tipWindowNeeded = false;
    private bool bonusLevel = false;

    private GameManager gameManager;
    private SmoothCamera2D smoothCamera2D;
    private ObjectivesManager objectivesManager;

    public GameObject m_TraficWindow;
    public enum GameState
    {
        LEVEL_PLAYING, LEVEL_FAILED, LEVEL_COMPLETE
    }

    /// <summary>
    /// Read by handleBackButton, so the back button means "next level" only after a completion.
    /// </summary>
    private GameState gameState;

    /// <summary>
    /// The call order matters. The camera must exist before loadLevel because the info element
    /// calls SetBounds. The objectives manager must exist before loadLevel because pobj and
    /// objective elements register with it. The scene must be registered with GameReferencesManager
    /// before a roller is created. setFirstVehicle needs vehicles[0], so it must come after
    /// loading.
    /// </summary>
    void Awake()
    {
        gameManager = GameManager.getInstance;

        initText();

        createCamera();
        createControllers();
        createReferencesManager();
        createObjectivesManager();

        loadLevel();

        objectivesManager.start();
        // true snaps the camera onto the first vehicle instead of letting it glide there from its
        // start position.
        setFirstVehicle(true);

        gameManager.gameMode = true;
    }

    /// <summary>
    /// Listeners added here are static Messager subscriptions, and OnDestroy removes each one.
    /// SkipThisLevel gets two handlers: one performs the skip and, below 1000, one also cancels the
    /// countdown.
    /// </summary>
    public override void onStart()
    {
        smoothCamera2D.OnStart();
        menuController.hide();

        UnityCallSDK.Instance.ReOpenBanner();
        
        Messager.AddListener(GameEvent.SkipThisLevel, handleSkipLevel);
        UnityCallSDK.Instance.SpsIconAd2();

        // Levels are compared by the ID that loadLevel gave them, so "temp" counts as 0.
        if (currentLevelID >= 3)
        {
            UnityCallSDK.Instance.StartADsTimer();
            Debug.Log("打开插屏");
        }     
        // Levels with IDs of 1000 and up get no skip countdown. For the others the countdown
        // starts now, restarts whenever SkipClose fires, and is cancelled by a skip or FinishGame.
        if (currentLevelID < 1000)
        {
            Messager.AddListener(GameEvent.SkipThisLevel, RemoveTipsTimer);
            Messager.AddListener(GameEvent.SkipClose, CalculateTimer);
            Messager.AddListener(GameEvent.FinishGame, RemoveTipsTimer);
            CalculateTimer();
        }
    }

    /// <summary>
    /// Removes the same handlers that onStart adds, so a reloaded scene does not get callbacks
    /// twice through the static Messager, and the skip countdown, so it does not fire after the
    /// level is left.
    /// </summary>
    private void OnDestroy()
    {
        Messager.RemoveListener(GameEvent.SkipThisLevel, RemoveTipsTimer);
        Messager.RemoveListener(GameEvent.SkipClose, CalculateTimer);
        Messager.RemoveListener(GameEvent.FinishGame, RemoveTipsTimer);
        Messager.RemoveListener(GameEvent.SkipThisLevel, handleSkipLevel);
        TimerScheduler.RemoveTimer(m_SkipTimer);
    }

    /// <summary>
    /// Handle returned by TimerScheduler.AddTimer. 0 means no countdown is pending, which
    /// CalculateTimer checks before starting a new one.
    /// </summary>
    private uint m_SkipTimer;

    /// <summary>
    /// Shared by the skip and finish events, level completion and restart. It closes the skip page,
    /// cancels the countdown and clears the handle so a later CalculateTimer does not remove a
    /// stale timer.
    /// </summary>
    private void RemoveTipsTimer()
    {
        Debug.Log("my专属log-----------移除计时器");
        SkipPagManager.Instance.Close();
        TimerScheduler.RemoveTimer(m_SkipTimer);
        m_SkipTimer = 0;
    }

    /// <summary>
    /// Any pending countdown is cancelled first, so repeated SkipClose events never leave two
    /// running. Levels above 16 get the 90000 delay and the rest get 40000; for example, level 17
    /// takes 90000 and level 16 takes 40000.
    /// </summary>
    private void CalculateTimer()
    {
        Debug.Log("开启计时");
        if (m_SkipTimer != 0)
        {
            TimerScheduler.RemoveTimer(m_SkipTimer);
            m_SkipTimer = 0;
        }
        if (currentLevelID > 16)
        {
            m_SkipTimer = TimerScheduler.AddTimer(90000, 0, ShowTipsPage);
            return;
        }
        m_SkipTimer = TimerScheduler.AddTimer(40000, 0, ShowTipsPage);
    }

    /// <summary>
    /// The handle is removed and zeroed before the page opens, so the page comes up once per
    /// countdown until CalculateTimer starts another.
    /// </summary>
    private void ShowTipsPage()
    {
        Debug.Log("ShowTipsPage");
        TimerScheduler.RemoveTimer(m_SkipTimer);
        m_SkipTimer = 0;
        SkipPagManager.Instance.ShowSkipPage();
    }

    /// <summary>
    /// Touches are handled and the camera is moved every frame, even after the level ends, so the
    /// end-screen buttons keep working; objective checks stop once levelFinished is set.
    /// </summary>
    public override void onUpdate()
    {
        handleInput();
        smoothCamera2D.OnUpdate();

        if (!levelFinished)
        {
            objectivesManager.onUpdate();
        }

    }

    public override void onBackButtonPressed()
    {

        // The back button is ignored while a scene fade runs or after the level has ended, so it
        // cannot reopen the menu over an end screen.
        if (!SceneAnimator.isFading && !levelFinished)
        {

            menuController.onBackButtonPressed();

        }

    }

    /// <summary>
    /// Time.timeScale is global and carries into the next scene, so it is put back to 1 before
    /// leaving, as restartLevel and handleExitButton also do. The next level is unlocked before
    /// loadNextLevel changes levelToLoad.
    /// </summary>
    private void SkipLevel() {
        Time.timeScale = 1;
        gameManager.unlockNextLevel(currentLevelID);
        gameManager.saveSkipLevelCount(-1);
        loadNextLevel();
    }
    /// <summary>
    /// The first skip is free. PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh
    /// install p is 0: the skip happens and 1 is stored. On the next skip p is 1, so the skip runs
    /// only through UnityCallSDK.UnlockNextLevel with SkipLevel as its callback.
    /// </summary>
    private void handleSkipLevel()
    {
        var p = PlayerPrefs.GetInt(PlayerPrefsIDS.FreeSkipLevelNum);
        if (p < 1)
        {
            SkipLevel();
            p = p + 1;
            PlayerPrefs.SetInt(PlayerPrefsIDS.FreeSkipLevelNum, p);
            return;
        }
        UnityCallSDK.Instance.UnlockNextLevel(() => SkipLevel());
    }


    private void handleSkipLevelPurchase()
    {
        IAPManager.Instance.buySkip10();
    }

    /// <summary>
    /// Chooses fonts and sizes by language code. Codes listed here with secondaryFont switch all
    /// three texts to it; "fr", "pl" and "it" change only a size; any other code keeps the fonts
    /// and sizes set on the components.
    /// </summary>
    private void initText() { //initializing texts
        if (gameManager.SETTING_LANGUAGE == "tl") //tagalog
        {
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
            pauseText.fontSize = 8f;
        } else if (gameManager.SETTING_LANGUAGE == "sp" || gameManager.SETTING_LANGUAGE == "de") //spanish || german
        {
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
            objectivesText.fontSize = 5f;
        } else if (gameManager.SETTING_LANGUAGE == "tr") //Turkish
        {
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
            pauseText.fontSize = 8f;
        }
        else if (gameManager.SETTING_LANGUAGE == "ru") //Russian
        {
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
            objectivesText.fontSize = 4f;
            pauseText.fontSize = 6f;
        }
        else if (gameManager.SETTING_LANGUAGE == "po") //Portugal
        {
            objectivesText.fontSize = 5f;
            pauseText.font = gameManager.secondaryFont;
            objectivesText.font = gameManager.secondaryFont;
            countdownText.font = gameManager.secondaryFont;
        }
        else if (gameManager.SETTING_LANGUAGE == "fr") //French
        {
            objectivesText.fontSize = 5f;
        }
        else if (gameManager.SETTING_LANGUAGE == "pl" || gameManager.SETTING_LANGUAGE == "it") //polish || italian
        {
            pauseText.fontSize = 9f;
        }
    }

    /// <summary>
    /// Only x changes: x = screenHalfWidth*cameraDirectionX - extents.x*boundsDirectionX +
    /// alignOffsetX. With a half width of 6.4 and an extent of 1, the arguments (+1, +1, -0.3) give
    /// 5.1, which puts the object's right edge 0.3 inside the right side. The arguments (-1, -1,
    /// +0.3) give -5.1, the mirror on the left.
    /// </summary>
    private void adjustToScreenWidth(GameObject o, Bounds b, int boundsDirectionX, int cameraDirectionX, float alignOffsetX)
    {
        var pos = o.transform.position;
        pos.x = gameManager.screenHalfWidth * cameraDirectionX - b.extents.x * boundsDirectionX + alignOffsetX;
        o.transform.position = pos;
    }

    /// <summary>
    /// Each controller wraps its GameObject and calls back into this scene. With custom controllers
    /// the saved layout is applied; otherwise the pad and catch button hug the right edge, and the
    /// other controls hug the left edge. The pads are measured by their Collider2D and the buttons
    /// by their SpriteRenderer.
    /// </summary>
    private void createControllers()
    {
        digitalController = new DigitalController(padBase, padStick, this);
        leftRightController = new LeftRightController(leftRightContainer, leftButton, rightButton, this);
        upDownController = new UpDownController(upDownContainer, upButton, downButton, this);
        switchController = new SwitchController(switchButton, this);
        catchController = new CatchController(this, catchSpriteRenderer);
        destroyController = new DestroyController(destroyButton, this);
        helpController = new HelpController(helpButton, this);
        pauseController = new PauseController(pauseButton, this);
        menuController = new MenuController(menuWindow, guiLayer, this);

        // Inset from the screen edge. It is added to the button offsets so pause, help, switch and
        // destroy end up at 0.2, 1.1, 2.0 and 2.9, which spaces them 0.9 apart.
        var controllerOffsetX = .3f;
        if (gameManager.SETTINGS_CUTOM_CONTROLLERS)
        {
            adjustControllerPosAndScale(padBase, gameManager.digitalControllerData);
            adjustControllerPosAndScale(leftRightContainer, gameManager.leftRightData);
            adjustControllerPosAndScale(upDownContainer, gameManager.upDownData);
            adjustControllerPosAndScale(catchButton, gameManager.catchButtonData);
            adjustControllerPosAndScale(pauseButton, gameManager.pauseButtonData);
            adjustControllerPosAndScale(helpButton, gameManager.helpButtonData);
            adjustControllerPosAndScale(switchButton, gameManager.switchButtonData);
            adjustControllerPosAndScale(destroyButton, gameManager.deleteButtonData);
        }

        else
        {
            adjustToScreenWidth(padBase, padBase.GetComponent<Collider2D>().bounds, +1, +1, -controllerOffsetX);
            adjustToScreenWidth(leftRightContainer, leftRightContainer.GetComponent<Collider2D>().bounds, -1, -1, +controllerOffsetX);
            adjustToScreenWidth(upDownContainer, upDownContainer.GetComponent<Collider2D>().bounds, -1, -1, +controllerOffsetX);
            adjustToScreenWidth(catchButton, catchButton.GetComponent<Collider2D>().bounds, +1, +1, -controllerOffsetX);

            adjustToScreenWidth(pauseButton, pauseButton.GetComponent<SpriteRenderer>().bounds, -1, -1, +0.2f);
            adjustToScreenWidth(helpButton, helpButton.GetComponent<SpriteRenderer>().bounds, -1, -1, +(0.8f + controllerOffsetX));
            adjustToScreenWidth(switchButton, switchButton.GetComponent<SpriteRenderer>().bounds, -1, -1, +(1.7f + controllerOffsetX));
            adjustToScreenWidth(destroyButton, destroyButton.GetComponent<SpriteRenderer>().bounds, -1, -1, +(2.6f + controllerOffsetX));
        }
    }

    /// <summary>
    /// Lets other components reach this scene through the singleton. createVehicle stores the
    /// roller there, and createTarmacRollingObjective reads it back.
    /// </summary>
    private void createReferencesManager()
    {
        GameReferencesManager.getInstance.setGameScene(this);
    }

    private void createObjectivesManager()
    {
        objectivesManager = new ObjectivesManager(this, objectivesWindow, targetSensor, targetPointer, progressClock);
    }

    /// <summary>
    /// For each touch, a zero-length raycast at the touch's world point finds the collider under
    /// the finger. On Began the hit object's name picks the action, and the controller remembers
    /// touch.fingerId. Later Moved, Stationary, Ended and Canceled phases of that same finger then
    /// reach the same controller, even if it slides off the control.
    /// </summary>
    private void handleInput()
    {

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.GetTouch(i);

            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
            Vector2 rayPosition = new Vector2(touchPosition.x, touchPosition.y);
            Vector2 beamDirection = Vector2.zero;

            RaycastHit2D hit = Physics2D.Raycast(rayPosition, beamDirection);
            if (touch.phase == TouchPhase.Began)
            {
                // Taps do nothing while UnityCallSDK.bShowMask is set. A hit also needs a second
                // raycast from the hit object's position along its forward vector to hit
                // something.
                if (!UnityCallSDK.bShowMask && hit.transform != null && Physics2D.Raycast(hit.transform.position, hit.transform.forward))
                {
                    switch (hit.transform.gameObject.name)
                    {
                        case "switchButton":

                            switchController.onGetMouseButtonDown();
                            switchController.setFingerID(touch.fingerId);

                            {
                                Debug.LogError("3_1");
                                // Advances the tutorial to step "3_2" only on a switch press while
                                // message "3_1_1" is showing, and saves a flag so this happens
                                // once per install.
                                if (TutorialManager.Instance.message == "3_1_1" && PlayerPrefs.GetInt("Finish3_1_1", 0) == 0)
                                {
                                    Debug.LogError("3_1_1");
                                    PlayerPrefs.SetInt("Finish3_1_1", 1);
                                    TutorialManager.Instance.ShowTutorial(
                                        TutorialStep.AdjustRight, "", "3_2");
                                }
                            }


                            break;

                        case "catchButton":
                            catchController.onGetMouseButtonDown();
                            catchController.setFingerID(touch.fingerId);
                            break;

                        case "helpButton":
                            helpController.onGetMouseButtonDown();
                            helpController.setFingerID(touch.fingerId);
                            TutorialManager.Instance.HideTutorial(true);
                            UnityCallSDK.Instance.TipsAd();
                            // continue skips the objectives-window touch below for this tap, so
                            // pressing help or pause does not also count as a touch on the scene.
                            continue;

                        case "pauseButton":
                            pauseController.onGetMouseButtonDown();
                            pauseController.setFingerID(touch.fingerId);
                            TutorialManager.Instance.HideTutorial(true);
                            continue;

                        case "destroyButton":
                            destroyController.onGetMouseButtonDown();
                            destroyController.setFingerID(touch.fingerId);
                            break;

                        case "padbase":
                            digitalController.onGetMouseButtonDown();
                            digitalController.setFingerID(touch.fingerId);
                            break;

                        case "leftRightController":
                            leftRightController.onGetMouseButtonDown();
                            leftRightController.setFingerID(touch.fingerId);
                            break;

                        case "upDownController":
                            upDownController.onGetMouseButtonDown();
                            upDownController.setFingerID(touch.fingerId);
                            break;

                        //end game screen--------------
                        case "back":
                            // The end-screen buttons share this dispatch. "back" leads to
                            // handleBackButton, which goes to the next level after a win and
                            // otherwise closes the menu.
                            handleBackButton();

                            break;

                        case "restart":
                            restartLevel();

                            break;

                        case "exit":
                            handleExitButton();

                            break;

                        case "tip":
                            UnityCallSDK.Instance.HelpAd();
                            tipWindow.handleShow();
                            break;

                        case "tipClose":
                            tipWindow.close();
                            break;
                        case "skip":
                            handleSkipLevel();

                            break;

                        case "double":
                            // The lambda runs as the SDK's callback and hides the double-reward
                            // button on the menu window.
                            UnityCallSDK.Instance.VideoDoubleCoin(()=> {
                                menuWindow.GetComponent<MenuWindow>().HideDouble();
                            }) ;


                            break;
                        case "continue":
                            // Counterpart of handleLevelComplete for levels below 8: it closes the
                            // traffic window shown there and opens the normal level-complete menu.
                            TraficController.Instance.HideTraficWindow();
                            menuController.displayLevelComplete(currentLevelID);
                            break;
                    }

                }

                if (!levelPaused)
                {
                    objectivesWindow.handleOnSceneTouch();
                }



            }
            // The else-if chain releases at most one controller per finger. Its ID is reset to -1
            // before onGetMouseButtonUp, so a later touch with the same finger ID does not match
            // it.
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {

                if (switchController.getFingerID() == touch.fingerId)
                {                  
                    switchController.setFingerID(-1);
                    switchController.onGetMouseButtonUp();
                }
                else if (destroyController.getFingerID() == touch.fingerId)
                {
                    destroyController.setFingerID(-1);
                    destroyController.onGetMouseButtonUp();
                }
                else if (helpController.getFingerID() == touch.fingerId)
                {
                    helpController.setFingerID(-1);
                    helpController.onGetMouseButtonUp();
                }
                else if (pauseController.getFingerID() == touch.fingerId)
                {
                    pauseController.setFingerID(-1);
                    pauseController.onGetMouseButtonUp();
                }
                else if (catchController.getFingerID() == touch.fingerId)
                {
                    catchController.setFingerID(-1);
                    catchController.onGetMouseButtonUp();
                }
                else if (digitalController.getFingerID() == touch.fingerId)
                {
                    digitalController.setFingerID(-1);
                    digitalController.onGetMouseButtonUp();
                }
                else if (leftRightController.getFingerID() == touch.fingerId)
                {
                    leftRightController.setFingerID(-1);
                    leftRightController.onGetMouseButtonUp();
                }
                else if (upDownController.getFingerID() == touch.fingerId)
                {
                    upDownController.setFingerID(-1);
                    upDownController.onGetMouseButtonUp();
                }
            }
            // Only the four continuous controls receive ongoing positions. rayPosition is in world
            // units, matching the controls' world-space colliders.
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                {
                    if (digitalController.getFingerID() == touch.fingerId)
                    {
                        digitalController.onGetMouseButton(rayPosition);
                    }
                    else if (leftRightController.getFingerID() == touch.fingerId)
                    {
                        leftRightController.onGetMouseButton(rayPosition);
                    }
                    else if (upDownController.getFingerID() == touch.fingerId)
                    {
                        upDownController.onGetMouseButton(rayPosition);
                    }
                    else if (catchController.getFingerID() == touch.fingerId)
                    {
                        catchController.onGetMouseButton(rayPosition);
                    }
                }
            }
            }
        }
    }

    /// <summary>
    /// Wraps Camera.main. Awake creates it before loadLevel because level info sets its bounds.
    /// </summary>
    private void createCamera()
    {
        smoothCamera2D = new SmoothCamera2D(Camera.main);
    }

    /// <summary>
    /// Builds four colliders 0.01 thick that enclose the rectangle from (-6.4, -3.6) to (boundX,
    /// boundY). For boundX 20 and boundY 5, the floor is 26.4 wide, centred at x 6.8 on y -3.6, and
    /// the left wall is 8.6 tall, centred at y 0.7 on x -6.4.
    /// </summary>
    private void createPhysicalBounds(float boundX, float boundY)
    {

        //WALL BOTTOM
        GameObject wallBottom = new GameObject("wallBottom");
        BoxCollider2D bottomCollider = wallBottom.AddComponent<BoxCollider2D>();
        bottomCollider.size = new Vector2(6.4f + boundX, 0.01f);
        wallBottom.transform.position = new Vector2((-6.4f + boundX) / 2, -3.6f);

        //WALL TOP
        GameObject wallTop = new GameObject("wallTop");
        BoxCollider2D topCollider = wallTop.AddComponent<BoxCollider2D>();
        topCollider.size = new Vector2(6.4f + boundX, 0.01f);
        wallTop.transform.position = new Vector2((-6.4f + boundX) / 2, boundY);

        //WALL LEFT
        GameObject wallLeft = new GameObject("wallLeft");
        BoxCollider2D leftCollider = wallLeft.AddComponent<BoxCollider2D>();
        leftCollider.size = new Vector2(0.01f, 3.6f + boundY);
        wallLeft.transform.position = new Vector2(-6.4f, (-3.6f + boundY) / 2);

        //WALL RIGHT
        GameObject wallRight = new GameObject("wallRight");
        BoxCollider2D rightCollider = wallRight.AddComponent<BoxCollider2D>();
        rightCollider.size = new Vector2(0.01f, 3.6f + boundY);
        wallRight.transform.position = new Vector2(boundX, (-3.6f + boundY) / 2);

    }



    /// <summary>
    /// Direction 1 loads the prefab whose name has "Right" appended. The vehicle script is looked
    /// up on the instance's first child by the plain name, so the component class name must equal
    /// the XML name. IDs follow XML order and match the vehicles list indices that objectives use.
    /// </summary>
    private void createVehicle(string name, int direction, float x, float y)
    {
        string prefabName = name;
        if (direction == 1)
        {
            prefabName = prefabName + "Right";
        }

        var vehicleObj = Instantiate(Utils.getPrefabFromResources(prefabName), new Vector3(x, y, 0), Quaternion.identity).transform.GetChild(0).gameObject;

        BaseVehicle v = vehicleObj.GetComponent(name) as BaseVehicle;
        v.passGameScene(this);
        v.setDirection(direction);
        v.setVehicleID(vehiclesCount);
        vehicles.Add(v);
        vehiclesCount++;

        // The roller is registered so a later tarmac-rolling objective can fetch it; a roller must
        // therefore appear in the XML before that objective.
        if (v.getVehicleType() == VehicleType.ROLLER)
        {
            GameReferencesManager.getInstance.setRoller(v as Roller);
        }
    }

    /// <summary>
    /// Attributes are read by position: prefab name, x, y, and for "oil" or "car1" a fourth one
    /// giving maximum health. The object's index in objects is its order among obj and pobj
    /// elements together.
    /// </summary>
    private void createObject(XmlNode value)
    {
        string name = getString(value, 0);
        GameObject prefab = Instantiate(Utils.getPrefabFromResources("objects", name), new Vector3(getFloat(value, 1), getFloat(value, 2), 0), Quaternion.identity);
        BaseObject o = prefab.GetComponent<BaseObject>();
        objects.Add(o);

        if (name.Equals("oil") || name.Equals("car1"))
        {
            prefab.GetComponent<DamageableObject>().setMaxHealth(getInt(value, 3));
        }
    }

    /// <summary>
    /// Like createObject, but it attaches a BasePositionedObject at runtime, links it back to the
    /// object, sets its target from attributes 3 and 4, and registers it with the objectives
    /// manager. Health for "oil" or "car1" moves to attribute 5.
    /// </summary>
    private void createPositionedObject(XmlNode value)
    {
        string name = getString(value, 0);
        GameObject prefab = Instantiate(Utils.getPrefabFromResources("objects", name), new Vector3(getFloat(value, 1), getFloat(value, 2), 0), Quaternion.identity);
        BaseObject o = prefab.GetComponent<BaseObject>();
        o.gameObject.AddComponent<BasePositionedObject>();
        BasePositionedObject bpo = o.gameObject.GetComponent<BasePositionedObject>();
        o.setPositionedObjectRef(bpo);
        bpo.setDestination(getFloat(value, 3), getFloat(value, 4));
        objects.Add(o);
        objectivesManager.addPositionedObject(bpo);

        if (name.Equals("oil") || name.Equals("car1"))
        {
            prefab.GetComponent<DamageableObject>().setMaxHealth(getInt(value, 5));
        }
    }

    /// <summary>
    /// Decor is instantiated and not tracked; no other code here refers to it.
    /// </summary>
    private void createDecor(string name, float x, float y)
    {
        Instantiate(Utils.getPrefabFromResources("decor", name), new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>
    /// The brick's index in bricks is what destroy-brick objectives name.
    /// </summary>
    private void createBrick(float x, float y)
    {
        Brick obj = (Instantiate(Utils.getPrefabFromResources("objects", "brick"), new Vector3(x, y, 0), Quaternion.identity)).GetComponent<Brick>();
        bricks.Add(obj);
    }

    /// <summary>
    /// The rock's index in tarmac is what tarmac-rolling objectives name.
    /// </summary>
    private void createTarmac(float x, float y)
    {
        TarmacRock obj = (Instantiate(Utils.getPrefabFromResources("objects", "tarmac"), new Vector3(x, y, 0), Quaternion.identity)).GetComponent<TarmacRock>();
        tarmac.Add(obj);
    }

    /// <summary>
    /// Only one trailer is kept; a later "t" element replaces the reference. A connect-trailer
    /// objective uses whichever trailer is set when it is parsed, so the trailer must come first in
    /// the XML.
    /// </summary>
    private void createTrailer(string name, int direction, float x, float y)
    {
        string prefabName = name;
        if (direction == 1)
        {
            prefabName = prefabName + "Right";
        }

        GameObject trailerGameObject = Instantiate(Utils.getPrefabFromResources(prefabName), new Vector3(x, y, 0), Quaternion.identity);
        trailer = trailerGameObject.GetComponent<BaseTrailer>();
    }

    /// <summary>
    /// Attribute 0 picks the objective type, and codes outside 0 to 9 register nothing. Vehicle
    /// indices refer to vehicles created earlier. Type 5 needs a "cement" misc element before it,
    /// since it uses cementSensor and overrides its maximum Y from attribute 2.
    /// </summary>
    private void createObjective(XmlNode value)
    {
        switch (getInt(value, 0))
        {
            case 0:
                objectivesManager.registerObjective(new ObjectiveConnectTrailer(objectivesManager, vehicles[getInt(value, 1)], trailer));
                break;
            case 1:
                createDestroyBrickObjective(value);
                break;
            case 2:
                objectivesManager.registerObjective(new ObjectiveDriveVehicle(objectivesManager, vehicles[getInt(value, 1)], getFloat(value, 2), getFloat(value, 3)));
                break;
            case 3:
                createLoadOnVehicleObjective(value);
                break;
            case 4:
                createPlaceObjectObjective(value);
                break;
            case 5:
                cementSensor.setMaxY(getFloat(value, 2));
                objectivesManager.registerObjective(new ObjectivePourCement(objectivesManager, vehicles[getInt(value, 1)], cementSensor));
                break;
            case 6:
                createTarmacRollingObjective(value);
                break;
            case 7:
                createExtinguishFireObjective(value);
                break;
            case 8:
                createEmptyBinsObjective(value);
                break;
            case 9:
                createFillTheHoleObjective(value);
                break;
        }
    }

    /// <summary>
    /// Attribute 1 lists object indices separated by semicolons. The objective watches those
    /// objects against the sensor from a "hole" misc element, which must come earlier. A trailing
    /// semicolon leaves an empty entry, which Int32.Parse rejects with a FormatException.
    /// </summary>
    private void createFillTheHoleObjective(XmlNode value)
    {
        ObjectiveFillTheHole objective = new ObjectiveFillTheHole(objectivesManager, holeFillSensor);
        string[] splitValues = getString(value, 1).Split(';');
        foreach (string str in splitValues)
        {
            objective.addObject(objects[Int32.Parse(str)]);
        }
        objectivesManager.registerObjective(objective);
    }

    /// <summary>
    /// The listed indices point into objects; an entry whose component is not a Bin is added as
    /// null by the as cast.
    /// </summary>
    private void createEmptyBinsObjective(XmlNode value)
    {
        ObjectiveEmptyBins objective = new ObjectiveEmptyBins(objectivesManager);
        string[] splitValues = getString(value, 1).Split(';');
        foreach (string str in splitValues)
        {
            objective.addBin(objects[Int32.Parse(str)] as Bin);
        }
        objectivesManager.registerObjective(objective);
    }

    /// <summary>
    /// The listed indices point into fires, which only "fire" misc elements fill.
    /// </summary>
    private void createExtinguishFireObjective(XmlNode value)
    {
        ObjectiveExtinguishFires objective = new ObjectiveExtinguishFires(objectivesManager);
        string[] splitValues = getString(value, 1).Split(';');
        foreach (string str in splitValues)
        {
            objective.addFire(fires[Int32.Parse(str)]);
        }
        objectivesManager.registerObjective(objective);
    }

    /// <summary>
    /// The listed indices point into bricks, filled by "b" elements in order.
    /// </summary>
    private void createDestroyBrickObjective(XmlNode value)
    {
        ObjectiveDestroyBrick objective = new ObjectiveDestroyBrick(objectivesManager);
        string[] splitValues = getString(value, 1).Split(';');
        foreach (string str in splitValues)
        {
            objective.addObject(bricks[Int32.Parse(str)]);
        }
        objectivesManager.registerObjective(objective);
    }

    /// <summary>
    /// Attribute 1 is the vehicle index and attribute 2 the semicolon list of object indices to be
    /// loaded onto it.
    /// </summary>
    private void createLoadOnVehicleObjective(XmlNode value)
    {
        ObjectiveLoadOnVehicle objective = new ObjectiveLoadOnVehicle(objectivesManager, vehicles[getInt(value, 1)]);
        string[] splitValues = getString(value, 2).Split(';');
        foreach (string str in splitValues)
        {
            objective.addObject(objects[Int32.Parse(str)]);
        }
        objectivesManager.registerObjective(objective);
    }

    /// <summary>
    /// The listed indices point into objects, so positioned objects and plain objects share one
    /// numbering.
    /// </summary>
    private void createPlaceObjectObjective(XmlNode value)
    {
        ObjectivePlaceObject objective = new ObjectivePlaceObject(objectivesManager);
        string[] splitValues = getString(value, 1).Split(';');
        foreach (string str in splitValues)
        {
            objective.addObject(objects[Int32.Parse(str)]);
        }
        objectivesManager.registerObjective(objective);
    }

    /// <summary>
    /// The roller comes from GameReferencesManager, where createVehicle stored it; the listed
    /// indices point into tarmac.
    /// </summary>
    private void createTarmacRollingObjective(XmlNode value)
    {
        ObjectiveTarmacRolling objective = new ObjectiveTarmacRolling(objectivesManager, GameReferencesManager.getInstance.getRoller());
        string[] splitValues = getString(value, 1).Split(';');
        foreach (string str in splitValues)
        {
            objective.addObject(tarmac[Int32.Parse(str)]);
        }
        objectivesManager.registerObjective(objective);
    }

    /// <summary>
    /// Always returns control to vehicle 0. The camera jumps only on first load; after a deletion
    /// it glides. With one vehicle left, the switch and destroy buttons are hidden.
    /// </summary>
    private void setFirstVehicle(bool directCameraCenter)
    {
        setCurrentVehicle(0);
        currentVehicleID = 0;
        if (directCameraCenter)
        {
            smoothCamera2D.SetDirectPosition(currentVehicle.getChaseTarget().transform.position);
        }
        if (vehiclesCount == 1)
        {
            destroyButton.SetActive(false);
            switchButton.SetActive(false);
        }
    }


    /// <summary>
    /// The old vehicle is deactivated before the new one is activated, so only one vehicle takes
    /// input at a time. The camera target and the objectives manager follow the change, and the
    /// destroy button is re-evaluated for the new vehicle.
    /// </summary>
    private void setCurrentVehicle(int id)
    {
        if (currentVehicle != null)
        {
            currentVehicle.onDeactivateVehicle();
            currentVehicle.setActive(false);
        }
        currentVehicle = vehicles[id];
        smoothCamera2D.SetChaseTarget(vehicles[id].getChaseTarget());
        objectivesManager.onActiveVehicleChanged(currentVehicle);
        currentVehicle.onVehicleActivated();
        currentVehicle.setActive(true);
        deactivateDestroyButtonIfNeeded();
    }

    /// <summary>
    /// Stops the current vehicle's motion and line, then cycles through vehicles in list order.
    /// With 3 vehicles the ID goes 0, 1, 2, 0. With one vehicle nothing happens and no sound plays.
    /// </summary>
    public void handleSwitchVehicle()
    {
        int count = vehicles.Count;
        if (count > 1)
        {
            currentVehicle.stop();
            currentVehicle.stopLine();
            if (currentVehicleID == count - 1)
            {
                currentVehicleID = 0;
                setCurrentVehicle(0);
            }
            else
            {
                currentVehicleID = currentVehicleID + 1;
                setCurrentVehicle(currentVehicleID);
            }

            globalGameAudioManager.playWooshSound();
        }
    }

    /// <summary>
    /// Shows the destroy button only when the current vehicle has no active objectives and more
    /// than one vehicle remains.
    /// </summary>
    public void deactivateDestroyButtonIfNeeded()
    {
        destroyButton.SetActive(currentVehicle.getActiveObjectivesCount() == 0 && vehiclesCount > 1);
    }

    /// <summary>
    /// The last remaining vehicle cannot be deleted. After removal, control returns to vehicle 0
    /// unless the level has already ended.
    /// </summary>
    public void handleDeleteVehicle()
    {
        if (vehiclesCount > 1)
        {
            BaseVehicle vehicleToRemove = currentVehicle;
            vehicles.RemoveAt(currentVehicleID);
            vehicleToRemove.deleteSelf();
            vehiclesCount--;
            if (!levelFinished)
            {
                setFirstVehicle(false);
            }
        }
    }

    public void handleCatchButton()
    {
        currentVehicle.onCatchButtonPressed();
    }

    public void handleCatchButtonUp()
    {
        currentVehicle.onCatchButtonUp();
    }

    /// <summary>
    /// Branches on the level. The last level of a world (worldID * 24, e.g. 48 for world 2) shows
    /// the world-complete screen. Bonus levels show the bonus screen. Levels below 8 show the
    /// traffic window, with an ad on 2, 4 and 6. Other levels show the level-complete menu. Only
    /// that last branch unlocks the next level, and not in try mode.
    /// </summary>
    public void handleLevelComplete()
    {
        levelFinished = true;
        gameState = GameState.LEVEL_COMPLETE;
        globalGameAudioManager.playLevelCompleteSound();
        RemoveTipsTimer();

        if (currentLevelID == gameManager.worldID * 24)
        {
            menuController.displayWorldCompleted();
            var eventName = "完成关卡-" + currentLevelID;
            Debug.Log(eventName);

            UnityCallSDK.U3dCallSDKGameProgress("Game_LevelFinish", eventName);
        }
        else if (bonusLevel)
        {
            menuController.displayBonusComplete();
            var eventName = "";
            // IDs other than 1001 to 1003 leave the event name empty.
            switch (currentLevelID)
            {
                case 1001:
                    eventName = "奖励关--1";
                    break;
                case 1002:
                    eventName = "奖励关--2";
                    break;
                case 1003:
                    eventName = "奖励关--3";
                    break;
            }
            Debug.Log(eventName);
            UnityCallSDK.U3dCallSDKGameProgress("Game_LevelFinish", eventName);
        }
        else
        {
            if (currentLevelID < 8)
            {
                smoothCamera2D.SetChaseTarget(m_TraficWindow.transform);
                
                if (currentLevelID == 2 || currentLevelID == 4 || currentLevelID == 6)
                {
                    UnityCallSDK.Instance.TraficPageAd();
                }
                TraficController.Instance.ShowTraficWindow(currentLevelID);
            }
            else
            {
                smoothCamera2D.SetChaseTarget(menuWindow.transform);
                menuController.displayLevelComplete(currentLevelID);
            }

            if (!UnityCallSDK.bTryMode)
            {
                gameManager.unlockNextLevel(currentLevelID);
            }

            var eventName = "完成关卡-" + currentLevelID;
            Debug.Log(eventName);

            UnityCallSDK.U3dCallSDKGameProgress("Game_LevelFinish", eventName);
        }
    }

    /// <summary>
    /// Only the first end counts; a failure after completion, or a repeated failure, is ignored.
    /// </summary>
    public void handleLevelFailed()
    {
        if (!levelFinished)
        {
            levelFinished = true;
            gameState = GameState.LEVEL_FAILED;
            smoothCamera2D.SetChaseTarget(menuWindow.transform);
            menuController.displayLevelFailed();
            globalGameAudioManager.playLevelFailedSound();
        }
    }

    /// <summary>
    /// Chooses between the two inspector sprites for the catch button's pressed look.
    /// </summary>
    public void setCatchControllerTexturePressed(bool pressed)
    {
        if (pressed)
        {
            catchController.setSprite(catchPressed);
        }
        else
        {
            catchController.setSprite(catchNotPressed);
        }
    }

    public void handleDigitalController(float dirX, float dirY)
    {
        currentVehicle.onDigitalControllerChanged(dirX, dirY);
    }

    public void handleLeftRightController(float direction)
    {
        // The sign is flipped before it reaches the vehicle, so callers' direction values are the
        // negative of the vehicle's acceleration.
        currentVehicle.accelerate(-direction);
    }

    public void handleUpDownController(float direction)
    {
        currentVehicle.onUpDownControllerChanged(direction);
    }

    public void stopCurrentVehicle()
    {
        currentVehicle.stop();
    }

    public void stopCurrentVehicleLine()
    {
        currentVehicle.stopLine();
    }

    /// <summary>
    /// Shows or hides each movement control and the catch button independently.
    /// </summary>
    public void displayController(bool needDigitalController, bool needUpDownController, bool needLeftRightController, bool needCatchController)
    {
        padBase.SetActive(needDigitalController);
        upDownContainer.SetActive(needUpDownController);
        leftRightContainer.SetActive(needLeftRightController);
        catchButton.SetActive(needCatchController);
    }

    /// <summary>
    /// Build index 2 is the same scene loadNextLevel loads, and levelToLoad is unchanged, so the
    /// same level is parsed again. The countdown is cancelled first so it cannot fire during the
    /// fade.
    /// </summary>
    private void restartLevel()
    {
        RemoveTipsTimer();
        Time.timeScale = 1;
        SceneAnimator.loadLevel(2, .5f, .5f, Color.black);
        if (currentLevelID > 1000)
        {
            var eventName = "";
            switch (currentLevelID)
            {
                case 1001:
                    eventName = "重新开始奖励关--1";
                    break;
                case 1002:
                    eventName = "重新开始奖励关--2";
                    break;
                case 1003:
                    eventName = "重新开始奖励关--3";
                    break;
            }
            Debug.Log(eventName);
            UnityCallSDK.U3dCallSDKGameProgress("Game_Restart", eventName);
        }
        else
        {
            var eventName = $"重新开始关卡-{gameManager.levelToLoad}";
            Debug.Log(eventName);
            UnityCallSDK.U3dCallSDKGameProgress("Game_Restart", eventName);
        }
    }

    /// <summary>
    /// Works on levelToLoad as an integer string, for example "7" becomes "8", which the reloaded
    /// scene's Awake then parses. A non-numeric name such as "temp" makes int.Parse throw.
    /// </summary>
    public void loadNextLevel()
    {
        int currentLevel = int.Parse(gameManager.levelToLoad);
        gameManager.levelToLoad = (currentLevel + 1).ToString();

        var eventName = $"进入关卡-{gameManager.levelToLoad}";
        Debug.Log(eventName);
        UnityCallSDK.U3dCallSDKGameProgress("Game_LevelIn", eventName);
        SceneAnimator.loadLevel(2, .5f, .5f, Color.black);
    }

    /// <summary>
    /// After a win, back moves to the next level; otherwise it only closes the menu.
    /// </summary>
    private void handleBackButton()
    {
        if (gameState == GameState.LEVEL_COMPLETE)
        {
            loadNextLevel();
        }
        else
        {
            menuController.hide();
        }

        
    }

    /// <summary>
    /// Marks the level finished so objectives stop and the back button is ignored during the fade,
    /// restores the time scale and menu music, and loads build index 1.
    /// </summary>
    private void handleExitButton()
    {
        levelFinished = true;
        Time.timeScale = 1;

        if (gameManager.SETTING_MUSIC_ENABLED)
        {
            gameManager.menuMusic.Play();
        }
        if (gameManager.levelToLoad == "1001" || gameManager.levelToLoad == "1002" || gameManager.levelToLoad == "1003")
        {
            UnityCallSDK.backFromGame = false;
        }
        else
        {
            UnityCallSDK.backFromGame = false;
        }
        SceneAnimator.loadLevel(1, .5f, .5f, Color.black);
        gameManager.gameMode = false;

    }

    /// <summary>
    /// Tells every remaining vehicle that the object with this ID is gone, so each can drop it.
    /// </summary>
    public void checkVehiclesAfterAttachementDestroyed(int destroyedObjectID)
    {
        for (int i = 0; i < vehiclesCount; i++)
        {
            vehicles[i].onObjectDestroyed(destroyedObjectID);
        }
    }

    public BaseTrailer getTrailer()
    {
        return trailer;
    }

    public SmoothCamera2D getSmoothCamera2D()
    {
        return smoothCamera2D;
    }

    public MenuController getMenuController()
    {
        return menuController;
    }

    public void catchControllerSetPressingMode(bool pressingMode)
    {
        catchController.setPressingMode(pressingMode);
    }

    public GlobalGameAudioManager getGlobalGameAudioManager()
    {
        return globalGameAudioManager;
    }

    public void setGameState(GameState gameState)
    {
        this.gameState = gameState;
    }

    /// <summary>
    /// Hides the tip and objectives windows while paused. The stored flag also stops taps from
    /// reaching the objectives window in handleInput.
    /// </summary>
    public void setLevelPaused(bool levelPaused)
    {
        if (tipWindowNeeded)
        {
            tipWindow.setActive(!levelPaused);
        }

        objectivesWindow.setActive(!levelPaused);
        this.levelPaused = levelPaused;
    }

    /// <summary>
    /// "temp" reads temp.xml from persistentDataPath and gets ID 0; any other name loads
    /// levels/&lt;name&gt; from Resources and must be numeric. Every child of each &lt;level&gt;
    /// element is dispatched by tag in document order, and unknown tags are ignored.
    /// </summary>
    public void loadLevel()
    {
        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        // With no resolver, external entities and DTDs referenced by the level text are not
        // fetched.
        xmlDoc.XmlResolver = null;
        string xmlString;
        if (gameManager.levelToLoad == "temp")
        {
            xmlString = File.ReadAllText(Application.persistentDataPath + "/temp.xml");

            currentLevelID = 0;
        }
        else
        {
            xmlString = (Resources.Load("levels/" + gameManager.levelToLoad) as TextAsset).text;
            currentLevelID = Int32.Parse(gameManager.levelToLoad);
            if (currentLevelID > 1000)
            {
                bonusLevel = true;
            }
        }

        xmlDoc.LoadXml(xmlString);

        foreach (XmlNode levelNode in xmlDoc.GetElementsByTagName("level"))
        {
            foreach (XmlNode childrenNode in levelNode.ChildNodes)
            {
                string name = childrenNode.Name;

                switch (name)
                {
                    case "info":
                        float boundX = getFloat(childrenNode, 0);
                        float boundY = getFloat(childrenNode, 1);
                        smoothCamera2D.SetBounds(boundX, boundY);
                        createPhysicalBounds(boundX, boundY);
                        break;
                    case "terr":
                        createTerrain(childrenNode);
                        break;
                    case "v":
                        createVehicle(getString(childrenNode, 0), getInt(childrenNode, 1), getFloat(childrenNode, 2), getFloat(childrenNode, 3));
                        break;
                    case "t":
                        createTrailer(getString(childrenNode, 0), getInt(childrenNode, 1), getFloat(childrenNode, 2), getFloat(childrenNode, 3));
                        break;
                    case "obj":
                        createObject(childrenNode);
                        break;
                    case "pobj":
                        createPositionedObject(childrenNode);
                        break;
                    case "o":
                        createObjective(childrenNode);
                        break;
                    case "b":
                        createBrick(getFloat(childrenNode, 0), getFloat(childrenNode, 1));
                        break;
                    case "d":
                        createDecor(getString(childrenNode, 0), getFloat(childrenNode, 1), getFloat(childrenNode, 2));
                        break;
                    case "tar":
                        createTarmac(getFloat(childrenNode, 0), getFloat(childrenNode, 1));
                        break;
                    case "m":
                        createMisc(childrenNode);
                        break;
                }
            }
        }
        // The tip window stays only if a "tip" element was parsed.
        if (!tipWindowNeeded)
        {
            tipWindow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Attribute 0 names a prefab in "features", placed at attributes 1 and 2. Each name then reads
    /// its own extra attributes from position 3 onward.
    /// </summary>
    private void createMisc(XmlNode value)
    {
        string name = getString(value, 0);
        GameObject prefab = Instantiate(Utils.getPrefabFromResources("features", getString(value, 0)), new Vector3(getFloat(value, 1), getFloat(value, 2), 0), Quaternion.identity);
        switch (name)
        {
            case "tip":
                prefab.name = "tip";
                tipWindow.setTip(getInt(value, 3));
                tipWindowNeeded = true;
                break;
            case "cement":
                // Stored for the pour-cement objective, which must come after this element in the
                // XML.
                cementSensor = prefab.transform.GetChild(0).GetComponent<CementSensor>();
                cementSensor.setMaxY(getFloat(value, 3));
                break;
            case "hole":
                holeFillSensor = prefab.GetComponent<HoleFillSensor>();
                holeFillSensor.transform.localScale = new Vector2(getFloat(value, 3), getFloat(value, 4));
                break;
            case "platformHorizontal":
                PlatformHorizontal platformH = prefab.GetComponent<PlatformHorizontal>();
                platformH.destination = getFloat(value, 3);
                platformH.delay = getFloat(value, 4);
                platformH.speed = getFloat(value, 5);
                break;
            case "platformVertical":
                PlatformVertical platformV = prefab.GetComponent<PlatformVertical>();
                platformV.destination = getFloat(value, 3);
                platformV.delay = getFloat(value, 4);
                platformV.speed = getFloat(value, 5);
                break;
            case "gate":
                Transform leftA = prefab.transform.GetChild(0);
                Transform rightA = prefab.transform.GetChild(1);
                // Both gate halves are moved to absolute world positions: the first child to the
                // prefab's own point, the second to attributes 3 and 4.
                leftA.position = new Vector2(getFloat(value, 1), getFloat(value, 2));
                rightA.position = new Vector2(getFloat(value, 3), getFloat(value, 4));
                break;
            case "gate2":
                Transform leftB = prefab.transform.GetChild(0);
                Transform rightB = prefab.transform.GetChild(1);
                leftB.position = new Vector2(getFloat(value, 1), getFloat(value, 2));
                rightB.position = new Vector2(getFloat(value, 3), getFloat(value, 4));
                break;
            case "wall":
                Vector3 angle = prefab.transform.eulerAngles;
                angle.z = getFloat(value, 3);
                prefab.transform.eulerAngles = angle;
                break;
            case "bridgePart1":
                prefab.GetComponent<Bridge>().setGhostPosition(getFloat(value, 3), getFloat(value, 4));
                break;
            case "bridgePart2":
                prefab.GetComponent<Bridge>().setGhostPosition(getFloat(value, 3), getFloat(value, 4));
                break;
            case "bridgePart3":
                prefab.GetComponent<Bridge>().setGhostPosition(getFloat(value, 3), getFloat(value, 4));
                break;
            case "fire":
                FireSensor fs = prefab.transform.GetChild(0).gameObject.GetComponent<FireSensor>();
                fs.increaseFireEverySeconds = getInt(value, 3);
                // Added to fires in order, so extinguish objectives count fire elements from 0.
                fires.Add(fs);
                break;
            case "rotor1":
                createRotor(value, prefab, false);
                break;
            case "rotor2":
                createRotor(value, prefab, true);
                break;
        }
    }

    /// <summary>
    /// Attribute 3 is the rotor speed. The button-controlled variant moves its first child to the
    /// rotor's point (attributes 1 and 2) and its second child to attributes 4 and 5.
    /// </summary>
    private void createRotor(XmlNode value, GameObject o, bool buttonControlled)
    {
        o.GetComponent<Rotor>().setRotorSpeed(getFloat(value, 3));
        if (buttonControlled)
        {
            Transform startButton = o.transform.GetChild(0);
            Transform stopButton = o.transform.GetChild(1);
            startButton.position = new Vector2(getFloat(value, 1), getFloat(value, 2));
            stopButton.position = new Vector2(getFloat(value, 4), getFloat(value, 5));
        }
    }

    /// <summary>
    /// Replaces the prefab's path with the &lt;p&gt; children. Each child gives x, y and an integer
    /// cast to Ferr2DT_TerrainDirection, so vertices and overrides stay the same length.
    /// UpdateDependants(true) then rebuilds the terrain from the new path.
    /// </summary>
    private void createTerrain(XmlNode value)
    {
        GameObject prefab = Instantiate(Utils.getPrefabFromResources("terrain", getString(value, 0)), new Vector3(getFloat(value, 1), getFloat(value, 2), 0), Quaternion.identity);
        Ferr2D_Path path = prefab.GetComponent<Ferr2D_Path>();
        Ferr2DT_PathTerrain terrainPath = prefab.GetComponent<Ferr2DT_PathTerrain>();
        path.pathVerts.Clear();
        terrainPath.directionOverrides.Clear();

        foreach (XmlNode node in value.SelectNodes("p"))
        {
            path.pathVerts.Add(new Vector2(getFloat(node, 0), getFloat(node, 1)));
            terrainPath.directionOverrides.Add((Ferr2DT_TerrainDirection)getInt(node, 2));
        }
        path.UpdateDependants(true);
    }

    /// <summary>
    /// The saved Vector3 packs the local x and y position in x and y, and a uniform scale in z.
    /// </summary>
    private void adjustControllerPosAndScale(GameObject controller, Vector3 data)
    {
        controller.transform.localPosition = new Vector3(data.x, data.y, 0);
        controller.transform.localScale = new Vector3(data.z, data.z, data.z);
    }


    /// <summary>
    /// Attributes are read by position, not by name, so the attribute order in the level XML is
    /// part of the format.
    /// </summary>
    private string getString(XmlNode value, int pos)
    {
        return value.Attributes[pos].InnerText;
    }

    private int getInt(XmlNode value, int pos)
    {
        return int.Parse(value.Attributes[pos].InnerText);
    }

    private float getFloat(XmlNode value, int pos)
    {
        // The files write a decimal point whatever the device locale.
        return float.Parse(value.Attributes[pos].InnerText, CultureInfo.InvariantCulture);
    }
    
    private bool levelSuitableToAskForRating()
    {
        return currentLevelID == 5 || currentLevelID == 15;
    }
}
