// Jobs 6 and 7: the world map (scene 1) and its level window.
using TMPro;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Finds the window's level tile by its object name, level1 to level24.
    /// </summary>
    static LevelIcon Tile(int n) => GameRun.Named("level" + n).GetComponent<LevelIcon>();

    [Fact]
    public void MountainsOpensWorldOneWithItsOpenLevelsNumbered()
    {
        var run = new GameRun("map");
        // With three levels unlocked, tile 3 is numbered and clickable. Tile 4 hides its number
        // and its collider is off, and the unlock offer is shown.
        GameManager.getInstance.world1MaxUnlockedLevel = 3;
        run.Do("tap mountains");
        Assert.True(GameRun.Named("levelSelectionWindow").activeSelf);
        Assert.False(GameRun.Named("worldsLayer").activeSelf);
        Assert.Equal("3", Tile(3).number.text);
        Assert.True(Tile(3).GetComponent<Collider2D>().enabled);
        Assert.False(Tile(4).number.gameObject.activeSelf);
        Assert.False(Tile(4).GetComponent<Collider2D>().enabled);
        Assert.True(GameRun.Named("unlockNextLevel").activeSelf);

        run.Do("tap close");
        Assert.False(GameRun.Named("levelSelectionWindow").activeSelf);
        run.Do("tap back", "wait 1.5");
        Assert.Equal("menu", Engine.sceneName);
    }

    [Fact]
    public void AFullWorldHidesTheUnlockAndBuyOffers()
    {
        var run = new GameRun("map");
        // The unlock offer stays while one level is locked (23 of 24) and disappears at 24. The
        // buy offer is hidden at 23.
        GameManager.getInstance.world1MaxUnlockedLevel = 23;
        run.Do("tap mountains");
        Assert.True(GameRun.Named("unlockNextLevel").activeSelf);
        Assert.False(GameRun.Named("buyNextLevel").activeSelf);
        run.Do("tap close");
        GameManager.getInstance.world1MaxUnlockedLevel = 24;
        run.Do("tap mountains");
        Assert.False(GameRun.Named("unlockNextLevel").activeSelf);
        Assert.Equal("24", Tile(24).number.text);
    }

    [Fact]
    public void ALockedWorldOpensByVideoAndStaysOpen()
    {
        var run = new GameRun("map");
        Assert.Equal("docksLocked", GameRun.Named("docks").GetComponent<SpriteRenderer>().sprite.name);
        // Tapping the locked docks runs a video unlock, logged as watched. World 2's first tile is
        // numbered 25, and only that tile is clickable.
        string log = run.Do("tap docks");
        Assert.Contains("VideoUnlockMap (video watched)", log);
        Assert.Equal("25", Tile(1).number.text);
        Assert.False(Tile(2).GetComponent<Collider2D>().enabled);

        // A restart on the same saved data finds world 2 at one unlocked level and its sprite
        // open, so the unlock is kept.
        run.Restart("map");
        Assert.Equal(1, GameManager.getInstance.world2MaxUnlockedLevel);
        Assert.Equal("docksOpen", GameRun.Named("docks").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void PremiumIsBoughtThenItsWindowOpens()
    {
        var run = new GameRun("map");
        // Tapping premium buys it and opens its window, whose first tile reads 121, an offset of
        // 120 from its tile number. The purchase is still set after a restart.
        run.Do("tap premium");
        Assert.True(GameManager.getInstance.premiumUnlocked);
        Assert.True(GameRun.Named("levelSelectionWindow").activeSelf);
        Assert.Equal("121", Tile(1).number.text);
        run.Restart("map");
        Assert.True(GameManager.getInstance.premiumUnlocked);
    }

    [Fact]
    public void TheMapPansWithinItsBoundsAndShowsTheOnlineBox()
    {
        var run = new GameRun("map");
        Assert.True(GameRun.Named("onLineBox").activeSelf);
        Assert.True(GameRun.Named("gold0").activeSelf);
        Assert.False(GameRun.Named("gold1").activeSelf);

        // Dragging left from x 900 to 700 moves the camera right by more than 1.5. Further drags
        // stop at the bound 7.6.
        run.Do("press 900 700", "move 700 700");
        float x = Camera.main.transform.position.x;
        Assert.True(x > 1.5f && x <= 7.6f, "camera x " + x);
        run.Do("move 100 700", "move 100 700", "release");
        Assert.Equal(7.6f, Camera.main.transform.position.x, 3);
    }

    [Fact]
    public void ALevelTileStartsThatLevel()
    {
        var run = new GameRun("map");
        // The try flag is set beforehand so that starting a level from its tile can be seen to
        // clear it. The unlock tile, by contrast, sets it.
        UnityCallSDK.bTryMode = true;
        run.Do("tap mountains", "tap level1", "wait 1.5");
        Assert.Equal("game", Engine.sceneName);
        Assert.Equal("1", GameManager.getInstance.levelToLoad);
        Assert.Equal(1, GameManager.getInstance.worldID);
        Assert.False(UnityCallSDK.bTryMode);
        Assert.NotNull(GameRun.Find<Excavator>());
    }

    [Fact]
    public void ALockedBonusLevelOpensByVideoForGood()
    {
        var run = new GameRun("map");
        // Bonus replaces the levels layer with the bonus layer. The locked bonus1 tile opens a
        // popup offering "Watch", and ok unlocks it.
        run.Do("tap bonus");
        Assert.True(GameRun.Named("layerBonus").activeSelf);
        Assert.False(GameRun.Named("layerLevels").activeSelf);
        run.Do("tap bonus1");
        Assert.True(GameRun.Named("bonusPopup").activeSelf);
        Assert.Equal("Watch", GameRun.Find<BonusPopup>().continueText.text);
        run.Do("tap ok");
        Assert.False(GameRun.Named("bonusPopup").activeSelf);
        Assert.True(GameManager.getInstance.bonusLevel1Unlocked);

        // After a restart the unlocked bonus1 tile starts level "1001" directly.
        run.Restart("map");
        run.Do("tap bonus", "tap bonus1", "wait 1.5");
        Assert.Equal("game", Engine.sceneName);
        Assert.Equal("1001", GameManager.getInstance.levelToLoad);
    }

    [Fact]
    public void TheUnlockTileTriesTheNextLockedLevel()
    {
        var run = new GameRun("map");
        run.Do("tap mountains", "tap unlockNextLevel", "wait 1.5");
        Assert.Equal("game", Engine.sceneName);
        Assert.Equal("2", GameManager.getInstance.levelToLoad);
        Assert.True(UnityCallSDK.bTryMode);
    }

    [Fact]
    public void TheGoldSkipPageSpendsCoinsOrAVideoToOpenTheNextLevel()
    {
        var run = new GameRun("map");
        // 2999 coins are not enough: the failed window shows, and the coins and unlocked level are
        // unchanged. With 3500 coins the purchase leaves 500, a price of 3000, and stores 2 under
        // prefsWorld1.
        PlayerPrefs.SetInt(PlayerPrefsIDS.GoldCount, 2999);
        run.Do("tap BuyNextLevel", "button GoldSkipController.BuyNextLevel");
        Assert.True(GameRun.Named("skipFaild").activeSelf);
        Assert.Equal(2999, PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount));
        Assert.Equal(1, GameManager.getInstance.world1MaxUnlockedLevel);

        PlayerPrefs.SetInt(PlayerPrefsIDS.GoldCount, 3500);
        run.Do("button GoldSkipController.BuyNextLevel");
        Assert.True(GameRun.Named("skipSucceed").activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount));
        Assert.Equal(2, PlayerPrefs.GetInt("prefsWorld1"));

        // SkipLevel raises world 1 to three unlocked levels, hides the page and sets the dialog
        // text.
        run.Do("button GoldSkipController.SkipLevel");
        Assert.Equal(3, GameManager.getInstance.world1MaxUnlockedLevel);
        Assert.False(GameRun.Named("goldSkipPage").activeSelf);
        Assert.Equal("关卡解锁成功，返回关卡查看", GameRun.Named("dialogText").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void CityResourcesGiveTwoThousandCoinsByVideo()
    {
        var run = new GameRun("map");
        // The resource page's close button appears only after 2.1 seconds. Claiming adds 2000
        // coins to a fresh save's zero, closes the page and sets the dialog text.
        run.Do("tap CityResources");
        Assert.True(GameRun.Named("cityResPage").activeSelf);
        Assert.False(GameRun.Named("closeResPage").activeSelf);
        run.Do("wait 2.1");
        Assert.True(GameRun.Named("closeResPage").activeSelf);
        run.Do("button CityResPageController.GetCityRes");
        Assert.Equal(2000, PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount));
        Assert.False(GameRun.Named("cityResPage").activeSelf);
        Assert.Equal("领取成功，金币+2000", GameRun.Named("dialogText").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ClosingTheGoldSkipOrCityPageBringsTheWorldsBack()
    {
        var run = new GameRun("map");
        // For each page, the button command is given the page's close handler and
        // MapScene.hideLevelSelectionWindow. After both run, the worlds layer and the back button
        // show again.
        foreach (var (opener, close) in new[] { ("BuyNextLevel", "GoldSkipController.ClosePage"), ("CityResources", "CityResPageController.CloseResPage") })
        {
            run.Do("tap " + opener, "wait 2.1");
            Assert.False(GameRun.Named("worldsLayer").activeSelf);
            run.Do("button " + close + " MapScene.hideLevelSelectionWindow");
            Assert.True(GameRun.Named("worldsLayer").activeSelf);
            Assert.True(GameRun.Find<MapScene>().backButton.activeSelf);
        }
    }
}
