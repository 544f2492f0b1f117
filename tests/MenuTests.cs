// Jobs 1 to 5: the main menu (scene 0).
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// A menu item counts as clickable when its Collider2D is enabled.
    /// </summary>
    static bool Clickable(string name) => GameRun.Named(name).GetComponent<Collider2D>().enabled;

    /// <summary>A started menu with consent given and English chosen.</summary>
    public static GameRun Ready()
    {
        var run = new GameRun();
        // Accepts consent, confirms it and picks the gb language, which leaves the menu usable.
        run.Do("tap consentAccept", "tap consentOk", "tap gb");
        return run;
    }

    [Fact]
    public void FirstRunShowsConsentAndForcesTheLanguageBarUntilAChoice()
    {
        var run = new GameRun();
        Assert.True(GameRun.Named("consentWindow").activeSelf);
        Assert.False(GameRun.Named("menu").activeSelf);

        // Ok without the accept tap keeps the consent window open.
        run.Do("tap consentOk");
        Assert.True(GameRun.Named("consentWindow").activeSelf);
        run.Do("tap consentAccept", "tap consentOk");
        Assert.False(GameRun.Named("consentWindow").activeSelf);
        // Until a language is picked, play is not clickable, and tapping it leaves the scene at
        // menu.
        Assert.False(Clickable("play"));
        run.Do("tap flag", "tap play", "wait 1.5");
        Assert.Equal("menu", Engine.sceneName);

        run.Do("tap pl");
        Assert.True(Clickable("play"));
        // After a restart the consent and the picked language are kept: the window stays closed,
        // play is clickable and the version text is in the picked language.
        run.Restart();
        Assert.False(GameRun.Named("consentWindow").activeSelf);
        Assert.True(Clickable("play"));
        Assert.StartsWith("Wersja 3.0.0", GameRun.Find<MenuScene>().infoText.text);
    }

    [Fact]
    public void MusicAndSoundTurnOffAndStayOffAfterARestart()
    {
        var run = Ready();
        // Turning music and sound off switches both sprites and stops the menu music. All three
        // stay so after a restart, and turning music on plays it again.
        run.Do("tap music", "tap sound");
        MenuScene menu = GameRun.Find<MenuScene>();
        Assert.Equal("musicOFF", menu.musicRenderer.sprite.name);
        Assert.Equal("soundOFF", menu.soundRenderer.sprite.name);
        Assert.False(GameManager.getInstance.menuMusic.isPlaying);

        run.Restart();
        menu = GameRun.Find<MenuScene>();
        Assert.Equal("musicOFF", menu.musicRenderer.sprite.name);
        Assert.Equal("soundOFF", menu.soundRenderer.sprite.name);
        Assert.False(GameManager.getInstance.menuMusic.isPlaying);

        run.Do("tap music");
        Assert.Equal("musicON", menu.musicRenderer.sprite.name);
        Assert.True(GameManager.getInstance.menuMusic.isPlaying);
    }

    [Fact]
    public void ChoosingALanguageChangesTheMenuTextsAndIsKept()
    {
        var run = Ready();
        // Opening the language bar disables play. Picking pl sets the flag sprite and the menu and
        // exit texts, and re-enables play.
        run.Do("tap flag");
        Assert.False(Clickable("play"));
        run.Do("tap pl");
        MenuScene menu = GameRun.Find<MenuScene>();
        Assert.Equal("pl", menu.flagSpriteRenderer.sprite.name);
        Assert.StartsWith("Wersja", menu.infoText.text);
        Assert.Equal("Czy na pewno chcesz wyjść?", menu.exitWindowScript.exitText.text);
        Assert.Equal("Wyjdź", menu.exitWindowScript.exitButtonText.text);
        Assert.True(Clickable("play"));

        // The chosen language is saved and the exit window's texts follow it after a restart.
        run.Restart();
        Assert.Equal("pl", GameManager.getInstance.SETTING_LANGUAGE);
        Assert.Equal("Zostań", GameRun.Find<MenuScene>().exitWindowScript.continueButtonText.text);
    }

    [Fact]
    public void ConsentCanBeWithdrawnAndGivenAgain()
    {
        var run = Ready();
        // Tapping consent withdraws it and reopens the window with the checkbox unchecked.
        // Granting again closes the window, and the whole log holds "consent granted" exactly
        // once.
        run.Do("tap consent");
        Assert.True(GameRun.Named("consentWindow").activeSelf);
        Assert.False(GameManager.getInstance.consentGranted);
        Assert.Equal("unchecked", GameRun.Find<ConsentWindow>().checkbox.sprite.name);

        run.Do("tap consentAccept", "tap consentOk");
        Assert.False(GameRun.Named("consentWindow").activeSelf);
        Assert.True(GameManager.getInstance.consentGranted);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.log, "consent granted"));
    }

    [Fact]
    public void BackShowsTheExitWindowContinueHidesItAndExitQuits()
    {
        var run = Ready();
        // Back opens the exit window and disables play. Continue closes it and re-enables play,
        // and exit requests quit.
        run.Do("back");
        Assert.True(GameRun.Named("exitWindow").activeSelf);
        Assert.False(Clickable("play"));
        run.Do("tap continue");
        Assert.False(GameRun.Named("exitWindow").activeSelf);
        Assert.True(Clickable("play"));

        run.Do("back", "tap exit");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void BackClosesTheLanguageBarAndCreditsBeforeOfferingExit()
    {
        var run = Ready();
        // Back first closes the language bar or the credits window without opening the exit
        // window.
        run.Do("tap flag", "back");
        Assert.True(Clickable("play"));
        Assert.False(GameRun.Named("exitWindow").activeSelf);

        run.Do("tap credits");
        Assert.True(GameRun.Named("creditsWindow").activeSelf);
        run.Do("back");
        Assert.False(GameRun.Named("creditsWindow").activeSelf);
        Assert.False(GameRun.Named("exitWindow").activeSelf);
    }

    [Fact]
    public void CreditsCloseOnATapElsewhereAndAboutBlocksTheMenuUntilClosed()
    {
        var run = Ready();
        run.Do("tap credits");
        Assert.True(GameRun.Named("creditsWindow").activeSelf);
        // A tap elsewhere closes the credits without acting on what was tapped, so music stays on.
        // The about panel blocks the music tap until CloseAbout runs; after that the same tap
        // turns music off.
        run.Do("tap music");
        Assert.False(GameRun.Named("creditsWindow").activeSelf);
        Assert.True(GameManager.getInstance.SETTING_MUSIC_ENABLED);

        run.Do("tap about");
        Assert.True(GameRun.Named("aboutPanel").activeSelf);
        run.Do("tap music");
        Assert.True(GameManager.getInstance.SETTING_MUSIC_ENABLED);
        run.Do("button MenuScene.CloseAbout", "tap music");
        Assert.False(GameRun.Named("aboutPanel").activeSelf);
        Assert.False(GameManager.getInstance.SETTING_MUSIC_ENABLED);
    }

    [Fact]
    public void LinksOpenTheirAddressesAndButtonsLoadTheirScenes()
    {
        var run = Ready();
        // Rate and privacy each print an OpenURL line with their address.
        string links = run.Do("tap rate", "tap privacy");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.zenmevio.constructioncity2", links);
        Assert.Contains("OpenURL http://www.zenmevio.example/2017/03/privacy-policy-zenmevio-studio.html?m=1", links);

        // Settings and control both load the settings scene, and play loads the map.
        run.Do("tap settings", "wait 1.5");
        Assert.Equal("settings", Engine.sceneName);
        Assert.NotNull(GameRun.Find<SettingsScene>());
        run.Do("tap back", "wait 1.5", "tap control");
        Assert.Equal("settings", Engine.sceneName);
        run.Do("tap back", "wait 1.5", "tap play", "wait 1.5");
        Assert.Equal("map", Engine.sceneName);
    }
}
