/*
 * Lets the player move and resize the on-screen game controls by touch and store the layout in
 * GameManager. Awake builds one drag holder per control plus the scale slider, snaps the controls
 * to the screen edges and records that layout as the default. It then applies any saved custom
 * layout. Each update, touchInput picks a control by the name of the collider under a new touch,
 * keeps it in currentController until that finger lifts, and passes moves on to it. Selecting a
 * control also makes it the slider's target, and dragging the slider rescales it between 0.5 and
 * 1.5. Save packs each control into an (x, y, scale) Vector3 and persists it; revert restores the
 * defaults and then saves them.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using System.Text.RegularExpressions;

public class SettingsScene : BaseScene
{
    /// <summary>
    /// The control being dragged now. While this is null, the next touch that begins on a named
    /// collider picks one.
    /// </summary>
    [HideInInspector]
    public IDragable currentController;
    /// <summary>
    /// The last selected control, kept after release so the slider can still scale it. It is drawn
    /// at full alpha and all others at 0.5.
    /// </summary>
    [HideInInspector]
    public ControllerDataHolder controllerToBeModified;

    public TextMeshPro text;
    public GameObject leftRightContainer;
    public GameObject upDownContainer;
    public GameObject padBase;
    public GameObject switchButton;
    public GameObject catchButton;
    public GameObject destroyButton;
    public GameObject helpButton;
    public GameObject pauseButton;
    public GameObject sliderBar;
    public GameObject slider;
    public Collider2D stickCollider;

    public SpriteRenderer leftRenderer;
    public SpriteRenderer rightRenderer;
    public SpriteRenderer upRenderer;
    public SpriteRenderer downRenderer;
    public SpriteRenderer padRenderer;
    public SpriteRenderer stickRenderer;
    public SpriteRenderer switchRenderer;
    public SpriteRenderer catchRenderer;
    public SpriteRenderer destroyRenderer;
    public SpriteRenderer helpRenderer;
    public SpriteRenderer pauseRenderer;

    public Animator defaultButtonAnimator;
    public Animator saveButtonAnimator;
    public Popup popup;

    private GameManager gameManager;
    private ControllerDataHolder helpDataHolder;
    private ControllerDataHolder switchDataHolder;
    private ControllerDataHolder destroyDataHolder;
    private ControllerDataHolder catchDataHolder;
    private ControllerDataHolder updownDataHolder;
    private ControllerDataHolder leftrightDataHolder;
    private ControllerDataHolder digitalDataHolder;
    private ControllerDataHolder pauseDataHolder;
    private Slider sliderHolder;

    void Awake()
    {
        gameManager = GameManager.getInstance;
        Destroy(stickCollider);
        // Holders must exist before adjustControllers records defaults into them and refreshes
        // their bounds.
        createControllerDataHolders();
        adjustControllers();
        createText();
    }

    public override void onBackButtonPressed(){
        // Ignored while a fade runs, so a second press cannot start another load of scene 0.
        if(!SceneAnimator.isFading)
            SceneAnimator.loadLevel(0, 0.5f, 0.5f, Color.black);
    }

    public override void onUpdate()
    {
        touchInput(); //more convinient for mobile phones.. dont need mouse input
    }

    public override void onStart()
    {
        
    }

    private void createText(){
        // For these language codes the secondary font is swapped in before the text is set.
        if(gameManager.SETTING_LANGUAGE == "tl" || gameManager.SETTING_LANGUAGE == "sp" || gameManager.SETTING_LANGUAGE == "de" ||
         gameManager.SETTING_LANGUAGE == "ru" || gameManager.SETTING_LANGUAGE == "tr" || gameManager.SETTING_LANGUAGE == "po")
            text.font = gameManager.secondaryFont;
        string originalText = gameManager.getTextLoader().CONTROLLERS_SETTINGS;
        // Placeholders $1 and $2 become fixed yellow labels and $3 becomes a line break. Escape
        // sequences in the loaded text are then unescaped.
        originalText = originalText.Replace("$1","<color=yellow>保存</color>");
        originalText = originalText.Replace("$2","<color=yellow>默认</color>");
        originalText = originalText.Replace("$3", "<br>");
        text.text = Regex.Unescape(originalText);
    }

    private void createControllerDataHolders()
    {
        // The slider is created first because each ControllerDataHolder constructor calls
        // getSlider() for its bounds. Controls with one sprite pass null as the second renderer.
        sliderHolder = new Slider(slider, this);
        pauseDataHolder = new ControllerDataHolder(pauseButton, this, gameManager, pauseRenderer, null);
        helpDataHolder = new ControllerDataHolder(helpButton, this, gameManager, helpRenderer, null);
        switchDataHolder = new ControllerDataHolder(switchButton, this, gameManager, switchRenderer, null);
        destroyDataHolder = new ControllerDataHolder(destroyButton, this, gameManager, destroyRenderer, null);
        catchDataHolder = new ControllerDataHolder(catchButton, this, gameManager, catchRenderer, null);
        updownDataHolder = new ControllerDataHolder(upDownContainer, this, gameManager, upRenderer, downRenderer);
        leftrightDataHolder = new ControllerDataHolder(leftRightContainer, this, gameManager, leftRenderer, rightRenderer);
        digitalDataHolder = new ControllerDataHolder(padBase, this, gameManager, padRenderer, stickRenderer);
    }

    private void adjustToScreenWidth(GameObject o, Bounds b, int boundsDirectionX, int cameraDirectionX, float alignOffsetX){
        Vector3 pos = o.transform.position;
        // Sets only x, so one edge of the bounds sits on a screen side. With half width 5, extents
        // 1, both directions 1 and offset -0.3, x is 5-1-0.3 = 3.7, close to the right side. With
        // both directions -1 and offset 0.3 it is -3.7, on the left.
        pos.x = gameManager.screenHalfWidth * cameraDirectionX - b.extents.x * boundsDirectionX + alignOffsetX;
        o.transform.position = pos;
    }

    private void adjustControllers(){
        adjustToScreenWidth(padBase, padBase.GetComponent<Collider2D>().bounds, 1, 1, -0.3f);
        adjustToScreenWidth(leftRightContainer, leftRightContainer.GetComponent<Collider2D>().bounds, -1, -1, 0.3f);
        adjustToScreenWidth(upDownContainer, upDownContainer.GetComponent<Collider2D>().bounds, -1, -1, 0.3f);
        adjustToScreenWidth(catchButton, catchButton.GetComponent<Collider2D>().bounds, 1, 1, -0.3f);

        // The four small buttons line up from the left edge, each offset about 0.9 further in.
        adjustToScreenWidth(pauseButton, pauseButton.GetComponent<SpriteRenderer>().bounds, -1, -1, 0.2f);
        adjustToScreenWidth(helpButton, helpButton.GetComponent<SpriteRenderer>().bounds, -1, -1, 1.1f);
        adjustToScreenWidth(switchButton, switchButton.GetComponent<SpriteRenderer>().bounds, -1, -1, 2f);
        adjustToScreenWidth(destroyButton, destroyButton.GetComponent<SpriteRenderer>().bounds, -1, -1, 2.9f);

        // Defaults are taken here, after edge snapping and before the saved layout is applied.
        // Revert therefore returns to the edge layout, not to the saved one.
        digitalDataHolder.saveInitialSizeAndScale();
        leftrightDataHolder.saveInitialSizeAndScale();
        updownDataHolder.saveInitialSizeAndScale();
        catchDataHolder.saveInitialSizeAndScale();

        pauseDataHolder.saveInitialSizeAndScale();
        helpDataHolder.saveInitialSizeAndScale();
        switchDataHolder.saveInitialSizeAndScale();
        destroyDataHolder.saveInitialSizeAndScale();

        // Saved data replaces both the position and the scale of each control.
        if(gameManager.SETTINGS_CUTOM_CONTROLLERS){
            adjustControllerPosAndScale(padBase, gameManager.digitalControllerData);
            adjustControllerPosAndScale(leftRightContainer, gameManager.leftRightData);
            adjustControllerPosAndScale(upDownContainer, gameManager.upDownData);
            adjustControllerPosAndScale(catchButton, gameManager.catchButtonData);
            adjustControllerPosAndScale(pauseButton, gameManager.pauseButtonData);
            adjustControllerPosAndScale(helpButton, gameManager.helpButtonData);
            adjustControllerPosAndScale(switchButton, gameManager.switchButtonData);
            adjustControllerPosAndScale(destroyButton, gameManager.deleteButtonData);
        }
        
        adjustToScreenWidth(sliderBar, sliderBar.GetComponent<SpriteRenderer>().bounds, 1, 1, -0.3f);
        
        // The slider bounds are rebuilt from the knob's current position, which also resets its
        // revert point. Every holder then copies them again, since its constructor read them
        // before layout.
        sliderHolder.recalculateBounds();
        digitalDataHolder.updateBounds();
        leftrightDataHolder.updateBounds();
        updownDataHolder.updateBounds();
        catchDataHolder.updateBounds();

        pauseDataHolder.updateBounds();
        helpDataHolder.updateBounds();
        switchDataHolder.updateBounds();
        destroyDataHolder.updateBounds();
    }

    private void touchInput()
    {
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                // Each touch is turned into a world point and hit-tested with a zero-length
                // raycast at that point.
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                Vector2 mousePos2D = new Vector2(mousePos.x, mousePos.y);
                Vector2 direction = new Vector2(0f, 0f);
                RaycastHit2D hit = Physics2D.Raycast(mousePos2D, direction);
                Touch touch = Input.GetTouch(i);

                // Only picking a control needs one under the finger; a drag goes on over empty screen.
                if(currentController == null && (hit.transform == null || !Physics2D.Raycast(hit.transform.position, hit.transform.forward)))
                    continue;

                // A control is picked only in the Began phase. Revert, save and back act at once
                // and return, and any other collider name also returns, so later touches in this
                // frame are not handled.
                if(currentController == null){
                    if(touches[i].phase == TouchPhase.Began){
                        string colliderName = hit.transform.gameObject.name;
                        switch(colliderName){
                            case "pause":
                                currentController = pauseDataHolder;
                                break;
                            case "help":
                                currentController = helpDataHolder;
                                break;
                            case "switch":
                                currentController = switchDataHolder;
                                break;
                            case "destroy":
                                currentController = destroyDataHolder;
                                break;
                            case "catch":
                                currentController = catchDataHolder;
                                break;
                            case "digital":
                                currentController = digitalDataHolder;
                                break;
                            case "leftright":
                                currentController = leftrightDataHolder;
                                break;
                            case "updown":
                                currentController = updownDataHolder;
                                break;
                            case "slider":
                                gameManager.playButtonClickSound();
                                currentController = sliderHolder;
                                break;
                            case "revert":
                                defaultButtonAnimator.SetTrigger("start");
                                gameManager.playButtonClickSound();
                                handleRevertButton();
                                return;
                            case "save":
                                saveButtonAnimator.SetTrigger("start");
                                gameManager.playButtonClickSound();
                                handleSaveButton();
                                return;
                            case "back":
                                gameManager.playButtonClickSound();
                                SceneAnimator.loadLevel(0, 0.5f, 0.5f, Color.black);
                                return;
                            default:
                                return;
                        }

                        // The holder records this finger and the grab offset.
                        currentController.onTouchBegan(touch.fingerId, mousePos2D);
                    }
                }else{
                    //release obstacle if mouse is released
                    if (touches[i].phase == TouchPhase.Ended || touches[i].phase == TouchPhase.Canceled){
                        // Every active touch is passed on; the holder ignores any finger other
                        // than the one that grabbed it.
                        currentController.onTouchEnd(touch.fingerId);
                    }

                    //drag obstacle with mouse
                    if (touches[i].phase == TouchPhase.Moved || touches[i].phase == TouchPhase.Stationary){
                        currentController.onTouchStationary(touch.fingerId, mousePos2D);
                    }
                }
                
            }
        }

    }

    /// <summary>
    /// Reads the same (x, y, scale) packing that getControllerData writes. The Vector2 assignment
    /// sets the z position to 0, and the z scale takes the stored scale.
    /// </summary>
    private void adjustControllerPosAndScale(GameObject controller, Vector3 data){
        controller.transform.position = new Vector2(data.x, data.y);
        controller.transform.localScale = new Vector3(data.z, data.z, data.z);
    }

    /// <summary>
    /// Revert is saved at once, so the defaults also replace the stored custom layout.
    /// </summary>
    private void handleRevertButton(){
        pauseDataHolder.revert();
        helpDataHolder.revert();
        switchDataHolder.revert();
        destroyDataHolder.revert();
        catchDataHolder.revert();
        updownDataHolder.revert();
        leftrightDataHolder.revert();
        digitalDataHolder.revert();
        sliderHolder.revert();
        handleSaveButton();

        popup.displayMessage(gameManager.getTextLoader().CONTROLLERS_DEFAULT);
    }

    /// <summary>
    /// Only the eight controls are stored. The slider position is not saved; updateSlider sets it
    /// from a control's scale whenever that control is picked.
    /// </summary>
    private void handleSaveButton(){
        gameManager.pauseButtonData = pauseDataHolder.getControllerData();
        gameManager.helpButtonData = helpDataHolder.getControllerData();
        gameManager.switchButtonData = switchDataHolder.getControllerData();
        gameManager.deleteButtonData = destroyDataHolder.getControllerData();
        gameManager.catchButtonData = catchDataHolder.getControllerData();
        gameManager.leftRightData = leftrightDataHolder.getControllerData();
        gameManager.upDownData = updownDataHolder.getControllerData();
        gameManager.digitalControllerData = digitalDataHolder.getControllerData();
        
        gameManager.saveControllersData();

        popup.displayMessage(gameManager.getTextLoader().CONTROLLERS_SAVED);
    }

    public void setSliderPos(float posX){
        sliderHolder.setPos(posX);
    }

    public Slider getSlider(){
        return sliderHolder;
    }

    /// <summary>
    /// Touch contract used by touchInput: Began on first contact, Stationary for moves and holds,
    /// and End on lift or cancel, each with the finger id.
    /// </summary>
    public interface IDragable{
        void onTouchBegan(int fingerID, Vector2 mousePos2D);
        void onTouchStationary(int fingerID, Vector2 mousePos2D);
        void onTouchEnd(int fingerID);
        void setScale(float scale);
    }

    /// <summary>
    /// Wraps one control. It drags the control with the finger, keeps it inside the screen, tints
    /// its sprites to show selection, and remembers its default position and scale.
    /// </summary>
    public class ControllerDataHolder : IDragable
    {
        private GameObject controller;
        private SettingsScene settingsScene;
        private Transform controllerTransform;
        /// <summary>
        /// Offset from the touch point to the control's position at grab time. It is added back
        /// while dragging so the control does not jump to the finger.
        /// </summary>
        private Vector2 onObstacleDownPosition;
        private Vector2 initialPos;
        private Vector3 initialScale;
        private Vector3 extents;

        private float screenHalfWidth;
        private float screenHalfHeight;
        /// <summary>
        /// Finger that grabbed this control; -1 until the first touch.
        /// </summary>
        private int fingerID = -1;
        /// <summary>
        /// Margin kept between the control's bounds and the screen edge.
        /// </summary>
        private float offset = 0.3f;
        private float boundValueX;
        private float boundValueY;

        private SpriteRenderer renderer1;
        private SpriteRenderer renderer2;

        private float sliderBoundLeft;
        private float sliderBoundRight;

        public ControllerDataHolder(GameObject controller, SettingsScene settingsScene, GameManager gameManager, SpriteRenderer renderer1, SpriteRenderer renderer2){
            this.controller = controller;
            this.settingsScene = settingsScene;
            controllerTransform = controller.transform;

            // Provisional defaults; adjustControllers overwrites them through
            // saveInitialSizeAndScale.
            initialPos = controller.transform.position;
            initialScale = controller.transform.localScale;

            screenHalfWidth = gameManager.screenHalfWidth;
            screenHalfHeight = gameManager.screenHalfHeight;

            this.renderer1 = renderer1;
            this.renderer2 = renderer2;

            sliderBoundLeft = settingsScene.getSlider().getBoundLeft();
            sliderBoundRight = settingsScene.getSlider().getBoundRight();
            
            // Collider extents are read once here and later multiplied by the current localScale
            // in recalculateBounds.
            extents = controller.GetComponent<Collider2D>().bounds.extents;

            recalculateBounds();
            // Starts dimmed, which marks it as not selected.
            changeRenderersAlpha(0.5f);
        }

        public void updateBounds(){
            sliderBoundLeft = settingsScene.getSlider().getBoundLeft();
            sliderBoundRight = settingsScene.getSlider().getBoundRight();
        }

        public void saveInitialSizeAndScale(){
            initialPos = controller.transform.position;
            initialScale = controller.transform.localScale;
        }

        /// <summary>
        /// Selection dims the previous target, draws this one opaque and makes it the slider
        /// target. The knob is placed at (scale-0.5)*(right-left)+left. With bounds -1.5 and 1.5,
        /// scale 1 gives 0 (the middle), 0.5 gives the left end and 1.5 the right end.
        /// </summary>
        private void updateSlider(){
            if(settingsScene.controllerToBeModified != null){
                settingsScene.controllerToBeModified.changeRenderersAlpha(0.5f);
            }
                
            changeRenderersAlpha(1f);
            settingsScene.controllerToBeModified = this;
            
            settingsScene.setSliderPos(((controllerTransform.localScale.x - 0.5f) * (sliderBoundRight - sliderBoundLeft)) + sliderBoundLeft);
        }

        public void onTouchBegan(int fingerID, Vector2 mousePos2D){
            this.fingerID = fingerID;
            //save drag distance to make drag feature more smooth
            onObstacleDownPosition = new Vector2(controller.transform.position.x - mousePos2D.x, controller.transform.position.y - mousePos2D.y);

            updateSlider();
            // Bounds follow the current scale, which the slider may have changed.
            recalculateBounds();
        }

        public void onTouchStationary(int fingerID, Vector2 mousePos2D){
            if(this.fingerID == fingerID){
                //update obstacle position when dragging
                moveObject(mousePos2D);
            }
        }

        public void onTouchEnd(int fingerID){
            if(this.fingerID == fingerID){
                this.fingerID = 1;
                // Releasing lets touchInput pick a new control, while controllerToBeModified stays
                // set.
                settingsScene.currentController = null;
            }
        }

        public void revert(){
            controllerTransform.position = initialPos;
            controllerTransform.localScale = initialScale;
        }

        private void recalculateBounds(){
            // Half-range for the control's center. With screen half width 5, extents.x 0.8, scale
            // 1 and offset 0.3, x may go from -3.9 to 3.9.
            boundValueX = screenHalfWidth - extents.x * controllerTransform.localScale.x - offset; 
            boundValueY = screenHalfHeight - extents.y * controllerTransform.localScale.y - offset;
        }

        private void moveObject(Vector2 mousePos2D)
        {
            // The target keeps the grab offset and the current z. Lerp with deltaTime*8 moves part
            // of the way each frame (about 13% at 60 fps), and the result is then clamped.
            Vector3 mousePos = new Vector3(mousePos2D.x + onObstacleDownPosition.x, mousePos2D.y + onObstacleDownPosition.y, controllerTransform.position.z);

            //without lerping the movement is like "linear" / has no acceleration/deceleration
            controller.transform.position = Vector3.Lerp(controllerTransform.position, mousePos, Time.deltaTime * 8f);
            checkInBounds();
        }

        /// <summary>
        /// Called after the slider is released, so a control grown past the edge is pushed back
        /// inside at its new size.
        /// </summary>
        public void onScrollbarReleased(){
            recalculateBounds();
            checkInBounds();
        }

        /// <summary>
        /// Clamps each axis separately; writing a Vector2 sets z to 0.
        /// </summary>
        private void checkInBounds(){
            if (controllerTransform.position.x <= -boundValueX)
            {
                controllerTransform.position = new Vector2(-boundValueX, controllerTransform.position.y);
            }
            else if (controllerTransform.position.x >= boundValueX)
            {
                controllerTransform.position = new Vector2(boundValueX, controllerTransform.position.y);
            }

            if(controllerTransform.position.y <= -boundValueY){
                controllerTransform.position = new Vector2(controllerTransform.position.x, -boundValueY);
            }else if(controllerTransform.position.y >= boundValueY){
                controllerTransform.position = new Vector2(controllerTransform.position.x, boundValueY);
            }
        }

        private void setAlpha(SpriteRenderer renderer, float alpha){
            Color color = renderer.color;
            color.a = alpha;
            renderer.color = color;
        }

        /// <summary>
        /// renderer2 is optional and is null for single-sprite buttons; renderer1 must be set.
        /// </summary>
        private void changeRenderersAlpha(float alpha){
            setAlpha(renderer1, alpha);
            if(renderer2 != null)
                setAlpha(renderer2, alpha);
        }

        public void setScale(float scale){
            // Uniform in x and y, with z fixed at 1. Bounds are not updated until
            // onScrollbarReleased.
            controller.transform.localScale = new Vector3(scale, scale, 1);
        }

        public Vector3 getControllerData(){
            // Packs position and x scale as (x, y, scale), the form GameManager stores.
            return new Vector3(controllerTransform.position.x, controllerTransform.position.y, controllerTransform.localScale.x);
        }
    }

    /// <summary>
    /// Horizontal knob that maps its x, within 1.5 of its start position, to a scale of 0.5 to 1.5
    /// for the selected control.
    /// </summary>
    public class Slider : IDragable
    {
        private GameObject slider;
        private Vector2 onObstacleDownPosition;
        private SettingsScene settingScene;
        private Transform sliderTransform;
        private float initialX;
        private Vector2 initialPos;
        private int fingerID = -1;
        private float boundXValue = 1.5f;
        private float boundLeft;
        private float boundRight;

        public Slider(GameObject slider, SettingsScene settingScene){
            this.slider = slider;
            this.settingScene = settingScene;
            sliderTransform = slider.transform;
            recalculateBounds();
        }

        public void recalculateBounds(){
            // The current position becomes both the revert point and the center of the range; the
            // bounds are that x minus and plus 1.5.
            initialPos = sliderTransform.position;
            initialX = sliderTransform.position.x;
            boundLeft = initialX - boundXValue;
            boundRight = initialX + boundXValue;
        }

        public float getBoundLeft(){
            return boundLeft;
        }

        public float getBoundRight(){
            return boundRight;
        }

        public void setPos(float posX){
            Vector2 pos = sliderTransform.position;
            pos.x = posX;
            sliderTransform.position = pos;
        }

        public void onTouchBegan(int fingerID, Vector2 mousePos2D){
            this.fingerID = fingerID;
            onObstacleDownPosition = new Vector2(slider.transform.position.x - mousePos2D.x, slider.transform.position.y - mousePos2D.y);
        }

        public void onTouchStationary(int fingerID, Vector2 mousePos2D){
            if(this.fingerID == fingerID){
                //update obstacle position when dragging
                moveObject(mousePos2D);
            }
        }

        public void onTouchEnd(int fingerID){
             if(this.fingerID == fingerID){
                this.fingerID = 1;
                // On release the target is clamped inside the screen at its new size.
                if(settingScene.controllerToBeModified != null){
                    settingScene.controllerToBeModified.onScrollbarReleased();
                }
                settingScene.currentController = null;
            }
        }
        
        /// <summary>
        /// Moves only the knob; the controls go back through their own revert.
        /// </summary>
        public void revert(){
            sliderTransform.position = initialPos;
        }

        private void moveObject(Vector2 mousePos2D)
        {
            // Only x follows the finger plus the grab offset; y and z stay.
            Vector3 mousePos = new Vector3(mousePos2D.x + onObstacleDownPosition.x, sliderTransform.position.y, slider.transform.position.z);

            //without lerping the movement is like "linear" / has no acceleration/deceleration
            slider.transform.position = Vector3.Lerp(slider.transform.position, mousePos, Time.deltaTime * 8f);

            // Clamped to the same range as boundLeft and boundRight.
            if (sliderTransform.position.x <= initialX-boundXValue)
            {
                sliderTransform.position = new Vector2(initialX-boundXValue, sliderTransform.position.y);
            }
            else if (sliderTransform.position.x >= initialX+boundXValue)
            {
                sliderTransform.position = new Vector2(initialX+boundXValue, sliderTransform.position.y);
            }

            if(settingScene.controllerToBeModified != null){
                // Scale is the knob's fraction across the range plus 0.5, so it runs from 0.5 to
                // 1.5. For example, 0.75 in from the left of a 3-wide range gives 0.75/3+0.5 =
                // 0.75. It is applied live on every move.
                float scale = ((sliderTransform.position.x - boundLeft) / (boundRight - boundLeft)) + 0.5f;
                settingScene.controllerToBeModified.setScale(scale);
            }
        }

        /// <summary>
        /// Has no effect; the slider is never scaled but must meet IDragable.
        /// </summary>
        public void setScale(float scale){
            
        }
    }
}
