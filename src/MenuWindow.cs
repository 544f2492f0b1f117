/*
 * Lays out the level menu window for each state: next level, failed, world complete, bonus and
 * pause. Awake sets the localized skip text and per-language fonts and decides whether skip shows;
 * OnEnable sets the video icon and hides any tutorial. The success setters add a random gold
 * reward to the saved total and hand it to the SDK. The next-level and failed setters hide their
 * buttons and show them again two seconds later through Invoke.
 */
using UnityEngine;
using TMPro;

public class MenuWindow : MonoBehaviour
{
   public GameObject restart, exit, skip, back;
   public Sprite exitSprite, nextSprite;
   public SpriteRenderer backRenderer;
   public TextMeshPro text, skipText;
   
   private TextLoader textLoader;
   private GameManager gameManager;

   public GameObject VideoIcon;
   public GameObject m_double;
   public GameObject m_gold;
   public TextMeshPro m_GoldNum;
   private uint SucceedTimer = 0;
   
   void Awake()
   {
      this.gameManager = GameManager.getInstance;
      this.textLoader = this.gameManager.getTextLoader();
      
      this.skipText.text = this.textLoader.SKIP_LEVEL;
      // tl, tr and po switch the skip label to the secondary font. sp and de also set the main
      // label to size 7, and ru sets the skip label to size 2.5.
      if(this.gameManager.SETTING_LANGUAGE == "tl" || this.gameManager.SETTING_LANGUAGE == "tr" || this.gameManager.SETTING_LANGUAGE == "po")
      {
         skipText.font = this.gameManager.secondaryFont;
      }
      
      if(this.gameManager.SETTING_LANGUAGE == "sp")
      {
         this.text.fontSize = 7;
         skipText.font = this.gameManager.secondaryFont;
      }
      
      if(this.gameManager.SETTING_LANGUAGE == "de")
      {
         this.text.fontSize = 7;
         skipText.font = this.gameManager.secondaryFont;
      }
      
      if(this.gameManager.SETTING_LANGUAGE == "ru")
      {
         skipText.font = gameManager.secondaryFont;
         skipText.fontSize = 2.5f;
      }

      // A level named "temp" is never parsed. Otherwise skip is offered only below worldID*24:
      // with worldID 2 the limit is 48, so level 47 can be skipped and level 48 cannot. Try mode
      // hides skip either way.
      if (gameManager.levelToLoad != "temp")
      {
         if (int.Parse(this.gameManager.levelToLoad) < this.gameManager.worldID * 24)
         {
            this.prepareSkipText();
            if (UnityCallSDK.bTryMode)
               skip.SetActive(false);
            else
               skip.SetActive(true);
         }
         else
         {
            skip.SetActive(false);
         }
      }
   }

   private void OnEnable()
   {
      // The icon shows only while at least one free skip is stored. A missing key reads as 0,
      // which hides it.
      if (PlayerPrefs.GetInt(PlayerPrefsIDS.FreeSkipLevelNum) < 1)
      {
         VideoIcon.SetActive(false);
      }
      else
      {
         VideoIcon.SetActive(true);
      }
      
      // Unity's bool conversion treats a destroyed instance as false, the same as null.
      if(TutorialManager.Instance)
         TutorialManager.Instance.HideTutorial(true);

   }

   public void setNextLevelMode()
   {
    
      backRenderer.sprite = nextSprite;
      this.text.text = this.textLoader.LEVEL_COMPLETED;
      this.skip.SetActive(false);
      
      this.text.transform.localPosition = new Vector2(0, 1.1f);
      this.back.transform.localPosition = new Vector2(2.1f, -1.5f);
      this.restart.transform.localPosition = new Vector2(0, -1.5f);
      this.exit.transform.localPosition = new Vector2(-2.1f, -1.5f);

      this.m_gold.SetActive(true);
      this.m_double.SetActive(true);
      // All three buttons start hidden, and GameSucceed shows them after two seconds of scaled
      // time. MenuController shows this mode with timeScale 1, so the Invoke fires.
      back.SetActive(false);
      exit.SetActive(false);
      restart.SetActive(false);
      Invoke("GameSucceed",2);
      int tempGold = PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount);
      // The integer Random.Range excludes its upper bound, so the reward is 500 to 1000.
      int reward = Random.Range(500,1001);
      UnityCallSDK.m_RewardCount = reward;
      m_GoldNum.text = "x " + reward;
      Debug.Log($"my专属测试log----{reward}");
      // The reward is saved to the gold total at once, before any button reappears.
      tempGold +=  reward;
      PlayerPrefs.SetInt(PlayerPrefsIDS.GoldCount,tempGold);

      
      
      
   }

   private void GameSucceed()
   {
      // Try mode leaves back hidden and moves restart into back's slot at x 2.1.
      if (UnityCallSDK.bTryMode)
      {
         back.SetActive(false);
         exit.SetActive(true);
         restart.SetActive(true);
         restart.transform.localPosition = new Vector2(2.1f, -1.5f);
         exit.transform.localPosition = new Vector2(-2.1f, -1.5f);
      }
      else
      {
         back.SetActive(true);
         exit.SetActive(true);
         restart.SetActive(true);
      }
   }

   public void HideDouble()
   {
      m_double.SetActive(false);
   }

   public void setLevelFailedMode()
   {
      UnityCallSDK.Instance.GameFailed();
      
      // With a "temp" level only the skip button is left out.
      if (this.gameManager.levelToLoad != "temp" && int.Parse(this.gameManager.levelToLoad) < this.gameManager.worldID * 24)
      {
         prepareSkipText();

         if (UnityCallSDK.bTryMode)
            skip.SetActive(false);
         else
            skip.SetActive(true);
      }
      
      // Back is hidden here, and restart and exit return through LevelFaild after two seconds. If
      // the skip condition fails, skip keeps whatever state it already had.
      back.SetActive(false);
      
      this.text.transform.localPosition = new Vector2(0, 1.1f);
      this.restart.transform.localPosition = new Vector2(1.3f, -1.5f);
      this.exit.transform.localPosition = new Vector2(-1.3f, -1.5f);
      this.text.text = this.textLoader.LEVEL_FAILED;
      this.exit.SetActive(false);
      this.restart.SetActive(false);
      Invoke("LevelFaild",2);
      this.m_gold.SetActive(false);
      this.m_double.SetActive(false);
   }

   private void LevelFaild()
   {
      this.exit.SetActive(true);
      this.restart.SetActive(true);
   }
   
   public void setWorldCompleteMode()
   {
      UnityCallSDK.Instance.GameSucces();
      
      // Unlike next-level mode, restart and exit are not hidden and are not re-shown after a
      // delay.
      back.SetActive(false);
      skip.SetActive(false);
      
      this.text.transform.localPosition = new Vector2(0, 1.1f);
      this.restart.transform.localPosition = new Vector2(1.3f, -1.5f);
      this.exit.transform.localPosition = new Vector2(-1.3f, -1.5f);
      this.text.text = this.textLoader.LEVEL_WORLD_COMPLETED;
      
      this.m_gold.SetActive(true);
      this.m_double.SetActive(true);
      int tempGold = PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount);
      int reward = Random.Range(500,1001);
      UnityCallSDK.m_RewardCount = reward;
      m_GoldNum.text = "x " + reward;
      Debug.Log($"my专属测试log----{reward}");
      tempGold +=  reward;
      PlayerPrefs.SetInt(PlayerPrefsIDS.GoldCount,tempGold);
   }
   
   public void setGamePauseMode()
   {
      // Pause shows back and hides the gold and double panels, since no reward is involved.
      back.SetActive(true);

      // Skip is offered on the same levels as in Awake.
      if (UnityCallSDK.bTryMode || gameManager.levelToLoad == "temp" || int.Parse(gameManager.levelToLoad) >= gameManager.worldID * 24)
      {
         skip.SetActive(false);
      }
      else
      {
         skip.SetActive(true);
      }
      m_gold.SetActive(false);
      m_double.SetActive(false);
   }
   
   public void setBonusMode()
   {
      UnityCallSDK.Instance.GameSucces();

      back.SetActive(false);
      
      this.restart.transform.localPosition = new Vector2(1.3f, -1.5f);
      this.exit.transform.localPosition = new Vector2(-1.3f, -1.5f);
      this.text.text = this.textLoader.LEVEL_COMPLETED;
      this.m_gold.SetActive(true);
      this.m_double.SetActive(true);
      int tempGold = PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount);
      int reward = Random.Range(500,1001);
      UnityCallSDK.m_RewardCount = reward;
      m_GoldNum.text = "x " + reward;
      Debug.Log($"my专属测试log----{reward}");
      tempGold +=  reward;
      PlayerPrefs.SetInt(PlayerPrefsIDS.GoldCount,tempGold);
   }
   
   
   //----Public methods---
   public void prepareSkipText()
   {
      // "@1" becomes a TextMeshPro line break and "$" becomes the current skip count. For example,
      // with 3 skips, "$ left" reads "3 left".
      string str = this.textLoader.SKIP_LEVEL;
      
      //Replace <br> tags and skip count placeholder
      str = str.Replace("@1", "<br>");
      str = str.Replace("$", this.gameManager.skipLevelCount.ToString());

      this.skipText.text = str;
   }
}
