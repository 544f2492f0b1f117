/*
 * Runs the main menu scene. onStart reads the music, sound and language settings from GameManager,
 * then sets up the flag, the play sprites, the texts and the consent window, and forces the
 * language picker open if no language was chosen yet. Each frame onUpdate turns the sun and,
 * unless the SDK mask flag is set, polls the mouse, raycasting at the cursor to find buttons by
 * GameObject name. Flag, settings and credits act on press; language, play, exit, link and consent
 * buttons act on release. The credits, language, exit and forced-language flags decide what the
 * back button and clicks close first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using com.zenmevio.constructioncity2;

public class MenuScene : BaseScene
{
   [Header("Language:")]
   public SpriteRenderer flagSpriteRenderer;
   /// <summary>
   /// One flag sprite per language code. updateLanguageIcon and the release handler map codes to
   /// these, with code "sp" using the es sprite.
   /// </summary>
   public Sprite gb, pl, es, tl, ru, it, de, fr, tr, po;
   public TextMeshPro infoText;
   
   [Space(10)]
   public SpriteRenderer playButton1;
   public Transform sunTransform;
   public BoxCollider2D playButtonCollider;
   public GameObject creditsWindow, settingsBar, exitWindow;
   public ExitWindow exitWindowScript;
   public ConsentWindow consentWindow;
   public SpriteRenderer bg1, bg2;
   
   [Header("Settings bar:")]
   public SpriteRenderer musicRenderer, soundRenderer;
   public Sprite musicON, musicOFF, soundON, soundOFF;
   public Animator animFlag, animInfo, animSettings;
   
   private GameManager gameManager;
   
   /// <summary>
   /// forceLanguagesDisplayed stays true until a language is picked. While it is set, play and flag
   /// presses are ignored and back cannot close the language bar.
   /// </summary>
   private bool playButtonPressed, musicEnabled, soundEnabled, creditsVisible, languagesVisible, exitVisible, forceLanguagesDisplayed;
   /// <summary>
   /// Language-specific play button sprites, reloaded whenever the language changes.
   /// </summary>
   private Sprite playPressed, playNotPressed;
   
   [HideInInspector]
   public TextMeshPro defaultFont;

   public GameObject m_AboutPanel;
   
   void Awake()
   {
      // Credits start hidden so the scene matches creditsVisible's default of false.
      this.creditsWindow.SetActive(false);
      defaultFont = exitWindowScript.exitText;
      // bg1 is fitted to the whole screen, bg2 only to the screen width.
      Utils.ResizeSpriteToScreen(bg1);
      Utils.ResizeSpriteWidthToScreen(bg2);
      
      
   }

   public override void onStart()
   {
      UnityCallSDK.U3dCallSDK("500");

      // Starts hidden to match exitVisible's default of false.
      this.exitWindow.SetActive(false);
      this.gameManager = GameManager.getInstance;
      // Must run after gameManager is assigned above, because checkConsentStatus reads it.
      checkConsentStatus();
      
      // Local copies of the settings. The music and sound buttons flip these and write them back
      // through setMusicEnabled and setSoundEnabled.
      this.musicEnabled = gameManager.SETTING_MUSIC_ENABLED;
      this.soundEnabled = gameManager.SETTING_SOUND_ENABLED;
      // Runs after the two flags are copied, because it chooses the OFF sprites from them.
      this.prepareSettingButtons();
      this.updateLanguageIcon();
      this.updatePlayButton();
      this.initText();
      this.exitWindowScript.initText();

      if(!gameManager.languageSelected)
      {
         this.forceLanguagesWindowDisplayed();
      }
      
      UnityCallSDK.U3dCallSDKGameProgress("Game_Main");
      UnityCallSDK.Instance.CloseBanner();
   }

   public override void onUpdate()
   {
      this.handleSunAnimation();
      // While the mask flag is set, for example by the about panel, all menu clicks are ignored.
      if(!UnityCallSDK.bShowMask)
      {
         this.handleInput();
      }
   }

   public override void onBackButtonPressed()
   {
      // Back does nothing while the consent window is active. Otherwise it closes, in this order,
      // an unforced language bar, then credits; failing both, it toggles the exit window. So with
      // the picker forced open, back toggles the exit window.
      if(!this.consentWindow.isActiveAndEnabled)
      {
         if(this.languagesVisible && !this.forceLanguagesDisplayed)
         {
            this.setLanguagesBarDisplayed(false);
         }
         else if(this.creditsVisible)
         {
            this.creditsWindow.SetActive(false);
            this.creditsVisible = false;
         }
         else
         {
            this.setExitWindowVisible(!exitVisible);
         }
      }
   }
   
   //-----------PRIVATE----------
   private void checkConsentStatus()
   {
      bool consentGranted = this.gameManager.consentGranted;
      if(!consentGranted)
      {
         this.consentWindow.display();
      }
      else
      {
         this.consentWindow.hide();
      }
   }
   
   private void initText()
   {
      TextLoader textLoader = this.gameManager.getTextLoader();
      // Builds the info block from localized labels plus fixed lines. onLanguageSelected calls it
      // again after reloading the language, so the labels follow the new choice.
      this.infoText.text = textLoader.INFO_VERSION + " 3.0.0"
                                                   + '\n'
                                                   + textLoader.INFO_PRODUCTION
                                                   + "\n<color=yellow>alex morgan</color>"
                                                   + '\n'
                                                   + textLoader.INFO_DESIGN
                                                   + "\n<color=yellow>sam taylor</color>"
                                                   + "\nWWW.ZENMEVIO.EXAMPLE";
   }
   
   private void updateLanguageIcon()
   {
      // An unknown code leaves the flag sprite unchanged. Some languages also load a secondary
      // font whose name differs from the code, and the release handler uses the same names.
      string language = this.gameManager.SETTING_LANGUAGE;
      switch(language)
      {
         case "gb":
            this.flagSpriteRenderer.sprite = gb;
            break;
         
         case "pl":
            this.flagSpriteRenderer.sprite = pl;
            break;
         
         case "sp":
            this.flagSpriteRenderer.sprite = es;
            gameManager.loadSecondaryFont("espana");
            break;
         
         case "ru":
            this.flagSpriteRenderer.sprite = ru;
            gameManager.loadSecondaryFont("russia");
            break;
         
         case "it":
            this.flagSpriteRenderer.sprite = it;
            break;
         
         case "tl":
            this.flagSpriteRenderer.sprite = tl;
            gameManager.loadSecondaryFont("tl");
            break;
         
         case "de":
            this.flagSpriteRenderer.sprite = de;
            gameManager.loadSecondaryFont("de");
            break;
         
         case "fr":
            this.flagSpriteRenderer.sprite = fr;
            break;
         
         case "tr":
            this.flagSpriteRenderer.sprite = tr;
            gameManager.loadSecondaryFont("turk");
            break;
         
         case "po":
            this.flagSpriteRenderer.sprite = po;
            gameManager.loadSecondaryFont("port");
            break;
      }
   }
   
   private void updatePlayButton()
   {
      // The path is gfx/menu/play/ plus the code plus 1 for the normal sprite and 2 for the
      // pressed one, so "pl" loads pl1 and pl2. Resources.Load returns null if no asset is at that
      // path.
      this.playNotPressed = Resources.Load<Sprite>("gfx/menu/play/" + gameManager.SETTING_LANGUAGE + "1");
      this.playPressed = Resources.Load<Sprite>("gfx/menu/play/" + gameManager.SETTING_LANGUAGE + "2");
      this.playButton1.sprite = this.playNotPressed;
   }

   public void forceLanguagesWindowDisplayed()
   {
      // Set before opening the bar, so flag and back presses cannot close it until
      // onLanguageSelected clears the flag.
      this.forceLanguagesDisplayed = true;
      this.setLanguagesBarDisplayed(true);
   }
   
   private void setLanguagesBarDisplayed(bool displayed)
   {
      // The play collider is switched off while the bar is open, so a click where play sits cannot
      // hit it.
      this.playButtonCollider.enabled = !displayed;
      this.languagesVisible = displayed;
   }
   
   private void onLanguageSelected(string language,  Sprite newSprite)
   {
      // Same path scheme as updatePlayButton, applied to the newly chosen code.
      this.playNotPressed = Resources.Load<Sprite>("gfx/menu/play/" + language + "1");
      this.playPressed = Resources.Load<Sprite>("gfx/menu/play/" + language + "2");
      this.playButton1.sprite = this.playNotPressed;
      
      // Reloaded before initText runs below, so the info labels come from the new language.
      this.gameManager.reloadLanguage(language);
      this.setLanguagesBarDisplayed(false);
      // Clears the forced state, so play, flag and back work normally again.
      this.forceLanguagesDisplayed = false;
      this.flagSpriteRenderer.sprite = newSprite;
      
      this.initText();
   }
   
   private void prepareSettingButtons()
   {
      Vector2 pos = settingsBar.transform.position;
      // Places the bar's centre one sprite half-width short of screenHalfWidth. For example, 5
      // minus extents.x 1.5 gives x 3.5. Assigning the Vector2 back to position sets z to 0.
      pos.x = gameManager.screenHalfWidth - (settingsBar.GetComponent<SpriteRenderer>()).bounds.extents.x;
      settingsBar.transform.position = pos;
      
      // Only the OFF sprites are set here; when a setting is on, the renderer keeps its current
      // sprite.
      if (!musicEnabled)
      {
         musicRenderer.sprite = musicOFF;
      }
      
      if (!soundEnabled)
      {
         soundRenderer.sprite = soundOFF;
      }
   }
   
   void handleFlagButton()
   {
      this.setLanguagesBarDisplayed(!this.languagesVisible);
      this.gameManager.playButtonClickSound();
   }
   
   void handleSettingsButton()
   {
      this.gameManager.playButtonClickSound();
      // The click sound starts before SceneAnimator begins the scene change to level 3.
      SceneAnimator.loadLevel(3, 0.5f, 0.5f, Color.black);
   }
   
   void handleCreditsButton()
   {
      if (creditsVisible)
      {
         creditsWindow.SetActive(false);
         creditsVisible = false;
      }
      else
      {
         // Opening credits closes the language bar so the two never show together. It does not
         // clear a forced language state.
         this.setLanguagesBarDisplayed(false);
         creditsWindow.SetActive(true);
         creditsVisible = true;
      }
      
      this.gameManager.playButtonClickSound();
   }
   
   void handleMusicButton()
   {
      if (musicEnabled)
      {
         musicEnabled = false;
         musicRenderer.sprite = musicOFF;
         // Music stops or plays at once on the menu music source, and the new state is then saved
         // through setMusicEnabled.
         this.gameManager.menuMusic.Stop();
      }
      else
      {
         musicEnabled = true;
         musicRenderer.sprite = musicON;
         this.gameManager.menuMusic.Play();
      }
      
      this.gameManager.playButtonClickSound();
      this.gameManager.setMusicEnabled(musicEnabled);
   }
   
   void handleSoundButton()
   {
      if (soundEnabled)
      {
         // Sound only swaps the icon and saves the setting; nothing is muted in this method.
         soundEnabled = false;
         soundRenderer.sprite = soundOFF;
      }
      else
      {
         soundEnabled = true;
         soundRenderer.sprite = soundON;
      }
      
      this.gameManager.playButtonClickSound();
      this.gameManager.setSoundEnabled(soundEnabled);
   }
   
   private void handleInput()
   {
      if (UnityCallSDK.bShowMask) return;

      // detect mouse events
      if (Input.GetMouseButtonDown(0))
      {
         // convert pressing mouse position coordinates to the world coordinates
         Vector3 convertedTouchCoords = Camera.main.ScreenToWorldPoint(Input.mousePosition);
         // A zero direction makes Raycast test only the point under the cursor.
         Vector2 mousePosition = new Vector2(convertedTouchCoords.x, convertedTouchCoords.y);
         Vector2 direction = Vector2.zero;
         
         // cast a ray from mouse position to calculate what object is under the cursor at this point
         RaycastHit2D hit = Physics2D.Raycast(mousePosition, direction);
         // While credits show, a press on empty space or on an object not tagged "button" closes
         // the credits, replays the info animation and ends handling. A press on a button-tagged
         // object falls through to the normal switch.
         if (creditsVisible)
         {
            if (hit.collider != null)
            {
               if (!hit.collider.gameObject.CompareTag("button"))
               {
                  creditsWindow.SetActive(false);
                  creditsVisible = false;
                  animInfo.SetTrigger("start");
                  gameManager.playButtonClickSound();
                  return;
               }
            }
            else
            {
               creditsWindow.SetActive(false);
               creditsVisible = false;
               animInfo.SetTrigger("start");
               gameManager.playButtonClickSound();
               return;
            }
         }

         if (hit.collider != null)
         {
            switch (hit.collider.gameObject.name)
            {
               case "play":
                  // A press only sets the pressed look here. The level loads on release over the
                  // play object.
                  if (!forceLanguagesDisplayed)
                  {
                     gameManager.playButtonClickSound();
                     playButtonPressed = true;
                  }
                  
                  break;
               
               case "flag":
                  if(!forceLanguagesDisplayed)
                  {
                     this.setExitWindowVisible(false);
                     this.handleFlagButton();
                     this.animFlag.SetTrigger("start");
                  }
                  
                  break;
               
               case "music":
                  this.handleMusicButton();
                  break;

               case "sound":
                  this.handleSoundButton();
                  break;

               case "settings":
                  this.handleSettingsButton();
                  break;

               case "credits":
                  this.handleCreditsButton();
                  break;
               
               case "about":
                  // Setting the mask flag stops all menu input until CloseAbout clears it.
                  m_AboutPanel.SetActive(true);
                  UnityCallSDK.bShowMask = true;
                  break;

               case "control":
               {
                  // Loads the scene by name directly, without going through SceneAnimator.
                  SceneManager.LoadScene("settings");
                  break;
               }
            }
         }
      }
      else if (Input.GetMouseButtonUp(0))
      {

         // convert pressing mouse position coordinates to the world coordinates
         Vector3 convertedTouchCoords = Camera.main.ScreenToWorldPoint(Input.mousePosition);
         Vector2 mousePosition = new Vector2(convertedTouchCoords.x, convertedTouchCoords.y);
         Vector2 direction = Vector2.zero;

         // Any release clears the pressed look, even one made away from the play button.
         playButtonPressed = false;
         
         // cast a ray from mouse position to calculate what object is under the cursor at this point
         RaycastHit2D hit = Physics2D.Raycast(mousePosition, direction);

         if (hit.collider != null)
         {
            switch (hit.collider.gameObject.name)
            {
               // Each language button plays a click, applies its code and flag sprite, and
               // refreshes the exit window text. Those with a secondary font load it after
               // onLanguageSelected, using the same names as updateLanguageIcon.
               case "gb":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("gb", gb);
                  this.exitWindowScript.initText();
                  break;

               case "pl":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("pl", pl);
                  this.exitWindowScript.initText();
                  break;

               case "ru":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("ru", ru);
                  gameManager.loadSecondaryFont("russia");
                  this.exitWindowScript.initText();
                  break;

               case "sp":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("sp", es);
                  gameManager.loadSecondaryFont("espana");
                  this.exitWindowScript.initText();
                  break;

               case "de":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("de", de);
                  gameManager.loadSecondaryFont("de");
                  this.exitWindowScript.initText();
                  break;

               case "it":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("it", it);
                  this.exitWindowScript.initText();
                  break;

               case "tl":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("tl", tl);
                  gameManager.loadSecondaryFont("tl");
                  this.exitWindowScript.initText();
                  break;

               case "fr":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("fr", fr);
                  this.exitWindowScript.initText();
                  break;

               case "tr":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("tr", tr);
                  gameManager.loadSecondaryFont("turk");
                  this.exitWindowScript.initText();
                  break;

               case "po":
                  gameManager.playButtonClickSound();
                  this.onLanguageSelected("po", po);
                  gameManager.loadSecondaryFont("port");
                  this.exitWindowScript.initText();
                  break;

               case "play":
                  // The SDK's back-from-game flag is cleared before SceneAnimator loads level 1.
                  UnityCallSDK.backFromGame = false;
                  SceneAnimator.loadLevel(1, 0.5f, 0.5f, Color.black);
                  break;

               case "exit":
                  // Application.Quit has no effect when running in the editor.
                  Application.Quit();
                  break;

               case "continue":
                  this.setExitWindowVisible(false);
                  break;

               case "rate":
                  Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenmevio.constructioncity2");
                  break;
               
               case "privacy":
                  this.OpenPrivacyPolicyURL();
                  break;
               
               case "consent":
                  this.consentWindow.withdrawConsent();
                  break;
               
               case "consentAccept":
                  this.consentWindow.onAcceptButtonPressed();
                  break;
               
               case "consentOk":
                  this.consentWindow.onOkButtonPressed();
                  break;
            }
         }
      }

      // set play button sprite
      playButton1.sprite = playButtonPressed ? playPressed : playNotPressed;

   }
   
   private void OpenPrivacyPolicyURL()
   {
      Application.OpenURL("http://www.zenmevio.example/2017/03/privacy-policy-zenmevio-studio.html?m=1");
   }
   
   private void handleSunAnimation()
   {
      // Turns 15 degrees per second around z. Because it is scaled by deltaTime, it stops whenever
      // timeScale is 0.
      this.sunTransform.Rotate (0f, 0f, Time.deltaTime * 15f);
      
   }

   /// <summary>
   /// The play collider is disabled while the exit window shows.
   /// </summary>
   private void setExitWindowVisible(bool visible)
   {
      this.exitWindow.SetActive(visible);
      this.exitVisible = visible;
      this.playButtonCollider.enabled = !visible;
   }

   public void CloseAbout()
   {
      // Clearing the mask flag lets onUpdate pass clicks to handleInput again.
      m_AboutPanel.SetActive(false);
      UnityCallSDK.bShowMask = false;
   }
}
