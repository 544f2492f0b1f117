/*
 * Builds one GameManager on first use. loadData fills the fields from PlayerPrefs, using defaults
 * where no key exists. Callers read the public fields directly. The save and set methods change a
 * field and write its key. Writing a public field directly changes it only in memory. The control
 * layouts are written together only by saveControllersData.
 */
using UnityEngine;
using TMPro;
using com.zenmevio.constructioncity2;

/// <summary>
/// The game's one persistent manager: settings, progress and control layouts kept in PlayerPrefs,
/// the current language's texts, the menu music and the click sound. It is made on first use and
/// kept across scene loads.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    public string SETTING_LANGUAGE;
    public bool SETTING_MUSIC_ENABLED;
    public bool SETTING_SOUND_ENABLED;
    public bool SETTINGS_CUTOM_CONTROLLERS;

    public bool languageSelected;
    public bool consentGranted;
    public bool premiumUnlocked;
    public bool bonusLevel1Unlocked;
    public bool bonusLevel2Unlocked;
    public bool bonusLevel3Unlocked;

    public int world1MaxUnlockedLevel;
    public int world2MaxUnlockedLevel;
    public int world3MaxUnlockedLevel;
    public int world4MaxUnlockedLevel;
    public int world5MaxUnlockedLevel;
    public int world6MaxUnlockedLevel;
    public int world7MaxUnlockedLevel;
    public int skipLevelCount;

    [HideInInspector] public string levelToLoad = "1";
    [HideInInspector] public int worldID = 1;
    [HideInInspector] public bool gameMode;

    [HideInInspector] public float screenHalfWidth;
    [HideInInspector] public float screenHalfHeight;

    /// <summary>
    /// Saved control layouts: x and y are the position, z the uniform scale.
    /// </summary>
    public Vector3 digitalControllerData, leftRightData, upDownData, catchButtonData, pauseButtonData, helpButtonData, switchButtonData, deleteButtonData;

    public AudioSource menuMusic;
    public TMP_FontAsset secondaryFont;

    private AudioSource buttonClickSound;
    private TextLoader textLoader;

    /// <summary>
    /// Unity's == null is also true for a destroyed object, so a destroyed manager is replaced by a
    /// new one and its data is loaded again.
    /// </summary>
    public static GameManager getInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<GameManager>();
                DontDestroyOnLoad(instance.gameObject);
                // loadData runs only when the instance is created, after it has been marked to
                // survive scene loads.
                instance.loadData();
            }
            return instance;
        }
    }

    private void loadData()
    {
        // The screen's half extents in world units, from the camera's orthographic size.
        Camera camera = Camera.main;
        // Without a main camera the half height falls back to 3.6 world units.
        screenHalfHeight = camera != null ? camera.orthographicSize : 3.6f;
        // The float half height is multiplied before the division, so no integer division happens:
        // a size of 3.6 on a 1920x1080 screen gives 3.6 * 1920 / 1080 = 6.4.
        screenHalfWidth = screenHalfHeight * Screen.width / Screen.height;

        // The language code is "gb" until one is saved.
        SETTING_LANGUAGE = PlayerPrefs.GetString("prefsLanguage", "gb");
        languageSelected = Utils.getPrefsBool("prefsLanguageSelected", 0);
        SETTING_MUSIC_ENABLED = Utils.getPrefsBool("prefsMusic", 1);
        SETTING_SOUND_ENABLED = Utils.getPrefsBool("prefsSound", 1);
        consentGranted = Utils.getPrefsBool("prefsConsent", 0);
        premiumUnlocked = Utils.getPrefsBool("prefsPremium", 0);
        bonusLevel1Unlocked = Utils.getPrefsBool("prefsBonus1", 0);
        bonusLevel2Unlocked = Utils.getPrefsBool("prefsBonus2", 0);
        bonusLevel3Unlocked = Utils.getPrefsBool("prefsBonus3", 0);
        skipLevelCount = PlayerPrefs.GetInt("prefsSkipCount", 0);

        // World 1 starts with its first level open; the other worlds are locked (0).
        world1MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld1", 1);
        world2MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld2", 0);
        world3MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld3", 0);
        world4MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld4", 0);
        world5MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld5", 0);
        world6MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld6", 0);
        world7MaxUnlockedLevel = PlayerPrefs.GetInt("prefsWorld7", 0);

        // Custom layouts are off until saveControllersData turns them on.
        SETTINGS_CUTOM_CONTROLLERS = Utils.getPrefsBool("prefsCustomControllers", 0);
        // Until a layout is saved, each of these reads Vector3.one: position (1, 1) and scale 1.
        digitalControllerData = Utils.getPrefsVector3("prefsDigital", Vector3.one);
        leftRightData = Utils.getPrefsVector3("prefsLeftRight", Vector3.one);
        upDownData = Utils.getPrefsVector3("prefsUpDown", Vector3.one);
        catchButtonData = Utils.getPrefsVector3("prefsCatch", Vector3.one);
        pauseButtonData = Utils.getPrefsVector3("prefsPause", Vector3.one);
        helpButtonData = Utils.getPrefsVector3("prefsHelp", Vector3.one);
        switchButtonData = Utils.getPrefsVector3("prefsSwitch", Vector3.one);
        deleteButtonData = Utils.getPrefsVector3("prefsDelete", Vector3.one);

        // Both sources are added to the manager's own object. Only menuMusic loops.
        menuMusic = gameObject.AddComponent<AudioSource>();
        menuMusic.loop = true;
        buttonClickSound = gameObject.AddComponent<AudioSource>();
        // The music starts here only if it was enabled at load. setMusicEnabled only records the
        // flag and never plays or stops menuMusic.
        if (SETTING_MUSIC_ENABLED)
        {
            menuMusic.Play();
        }
    }

    /// <summary>
    /// The loader is made and filled with the current language on first request, then reused.
    /// </summary>
    public TextLoader getTextLoader()
    {
        if (textLoader == null)
        {
            textLoader = new TextLoader();
            textLoader.loadLanguageData(SETTING_LANGUAGE);
        }
        return textLoader;
    }

    /// <summary>
    /// Switches the texts to the language and remembers that the player chose one.
    /// </summary>
    public void reloadLanguage(string language)
    {
        // SETTING_LANGUAGE is set before getTextLoader, so a loader made by that call already
        // loads the new language. It is then loaded a second time on the next step.
        SETTING_LANGUAGE = language;
        languageSelected = true;
        PlayerPrefs.SetString("prefsLanguage", language);
        Utils.setPrefsBool("prefsLanguageSelected", true);
        getTextLoader().loadLanguageData(language);
    }

    /// <summary>
    /// A font asset missing from Resources leaves the secondary font null.
    /// </summary>
    public void loadSecondaryFont(string fontName)
    {
        // The font is looked up under "fonts/" in Resources, so the name must match the asset's
        // path there.
        secondaryFont = Resources.Load<TMP_FontAsset>("fonts/" + fontName);
    }

    public void playButtonClickSound()
    {
        // The click plays only while sound is enabled. setSoundEnabled changes that flag.
        if (SETTING_SOUND_ENABLED)
        {
            buttonClickSound.Play();
        }
    }

    public void setMusicEnabled(bool enabled)
    {
        SETTING_MUSIC_ENABLED = enabled;
        Utils.setPrefsBool("prefsMusic", enabled);
    }

    public void setSoundEnabled(bool enabled)
    {
        SETTING_SOUND_ENABLED = enabled;
        Utils.setPrefsBool("prefsSound", enabled);
    }

    public void saveConsentGranted(bool granted)
    {
        consentGranted = granted;
        Utils.setPrefsBool("prefsConsent", granted);
    }

    /// <summary>
    /// Called once, when consent is first given.
    /// </summary>
    public void onConsentGranted()
    {
        // The method only logs.
        Debug.Log("consent granted");
    }

    public void savePremiumUnlocked()
    {
        premiumUnlocked = true;
        Utils.setPrefsBool("prefsPremium", true);
    }

    public void unlockBonus1()
    {
        bonusLevel1Unlocked = true;
        Utils.setPrefsBool("prefsBonus1", true);
    }

    public void unlockBonus2()
    {
        bonusLevel2Unlocked = true;
        Utils.setPrefsBool("prefsBonus2", true);
    }

    public void unlockBonus3()
    {
        bonusLevel3Unlocked = true;
        Utils.setPrefsBool("prefsBonus3", true);
    }

    public void saveSkipLevelCount(int change)
    {
        // The change may be negative and the total is not clamped: a count of 2 changed by -1
        // stores 1.
        skipLevelCount += change;
        PlayerPrefs.SetInt("prefsSkipCount", skipLevelCount);
    }

    public void setLevelWorldID(int levelID, int worldID)
    {
        // The level is kept as a string, and only the level ID is written to PlayerPrefs. worldID
        // stays in memory.
        levelToLoad = levelID.ToString();
        this.worldID = worldID;
        PlayerPrefs.SetInt(PlayerPrefsIDS.LastSelectLevel, levelID);
    }

    /// <summary>
    /// Levels run on across worlds, 24 each. The next level opens only when levelID is its world's
    /// highest open level and not the world's last; bonus levels and "temp" (0) open nothing.
    /// </summary>
    public void unlockNextLevel(int levelID)
    {
        // For level 25: world = 24 / 24 + 1 = 2 and levelInWorld = 25 - 24 = 1. Level 24 gives
        // world 1 with levelInWorld 24, which is the world's last level, so nothing opens.
        int world = (levelID - 1) / 24 + 1;
        int levelInWorld = levelID - 24 * (world - 1);
        // Because || stops at the first true test, getWorldMaxUnlockedLevel only sees worlds 1 to
        // 7. Replaying a level below the world's highest open level opens nothing. For example,
        // with world 1 open to 5, finishing level 5 raises it to 6, but finishing level 3 changes
        // nothing.
        if (levelID < 1 || world > 7 || levelInWorld >= 24 || levelInWorld != getWorldMaxUnlockedLevel(world))
        {
            return;
        }
        switch (world)
        {
            case 1: world1MaxUnlockedLevel++; break;
            case 2: world2MaxUnlockedLevel++; break;
            case 3: world3MaxUnlockedLevel++; break;
            case 4: world4MaxUnlockedLevel++; break;
            case 5: world5MaxUnlockedLevel++; break;
            case 6: world6MaxUnlockedLevel++; break;
            case 7: world7MaxUnlockedLevel++; break;
        }
        // The key "prefsWorld" plus the world number is the same key loadData reads.
        PlayerPrefs.SetInt("prefsWorld" + world, getWorldMaxUnlockedLevel(world));
    }

    private int getWorldMaxUnlockedLevel(int world)
    {
        switch (world)
        {
            case 1: return world1MaxUnlockedLevel;
            case 2: return world2MaxUnlockedLevel;
            case 3: return world3MaxUnlockedLevel;
            case 4: return world4MaxUnlockedLevel;
            case 5: return world5MaxUnlockedLevel;
            case 6: return world6MaxUnlockedLevel;
            default: return world7MaxUnlockedLevel;
        }
    }

    /// <summary>
    /// All eight layouts are written from the current fields at once, and custom controllers are
    /// switched on both in memory and in PlayerPrefs.
    /// </summary>
    public void saveControllersData()
    {
        Utils.setPrefsVector3("prefsDigital", digitalControllerData);
        Utils.setPrefsVector3("prefsLeftRight", leftRightData);
        Utils.setPrefsVector3("prefsUpDown", upDownData);
        Utils.setPrefsVector3("prefsCatch", catchButtonData);
        Utils.setPrefsVector3("prefsPause", pauseButtonData);
        Utils.setPrefsVector3("prefsHelp", helpButtonData);
        Utils.setPrefsVector3("prefsSwitch", switchButtonData);
        Utils.setPrefsVector3("prefsDelete", deleteButtonData);
        SETTINGS_CUTOM_CONTROLLERS = true;
        Utils.setPrefsBool("prefsCustomControllers", true);
    }
}
