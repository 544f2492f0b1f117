// Jobs 13 to 15: purchases, the input validators and the small displays.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests a purchase of ten skips and that the skip count survives a scene change. It also covers
/// the digit and phone TextMeshPro input validators, the map's coin count and selected world, and
/// whether the about page shows a service number, driven by stubbed SDK return strings.
/// </summary>
public class ShopAndDisplayTests
{
    [Fact]
    public void TheSkipPackAddsTenSkipsShownOnTheWindow()
    {
        var run = LevelTests.Level();
        // The purchase is made by invoking the buy handler by name while the pause window is open.
        // The skip text then shows the new count.
        run.Do("tap pauseButton", "button IAPManager.buySkip10");
        Assert.Equal(10, GameManager.getInstance.skipLevelCount);
        Assert.Equal("Skip level<br>(10 left)", GameRun.Find<MenuWindow>().skipText.text);
        run.Restart("map");
        Assert.Equal(10, GameManager.getInstance.skipLevelCount);
    }

    [Fact]
    public void TheDigitValidatorTakesDigitsOnly()
    {
        var validator = new TMP_DigitValidator();
        string text = "";
        int pos = 0;
        // An accepted character is returned and pos advances by one. A refused one returns 0 and
        // pos stays where it was.
        Assert.Equal('7', validator.Validate(ref text, ref pos, '7'));
        Assert.Equal(1, pos);
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'x'));
        Assert.Equal(1, pos);
    }

    [Fact]
    public void ThePhoneValidatorFormatsTypedDigits()
    {
        var validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        // Eleven digits are typed, and only the first 14 characters are checked against the
        // bracketed area-code form. A typed dash is then refused with 0.
        foreach (char c in "12345678901")
        {
            validator.Validate(ref text, ref pos, c);
        }
        Assert.Equal("(123) 456-7890", text.Substring(0, 14));
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, '-'));
    }

    [Fact]
    public void TheCoinCountAndTheCurrentWorldShowWhatIsStored()
    {
        var run = new GameRun("map");
        Assert.True(GameRun.Named("mountainsSelected").activeSelf);
        PlayerPrefs.SetInt(PlayerPrefsIDS.GoldCount, 1234);
        // Choosing world 2 makes the map mark docks instead of mountains after the restart.
        GameManager.getInstance.setLevelWorldID(30, 2);
        run.Restart("map");
        Assert.Equal("x 1234", GameRun.Named("coins").GetComponent<Text>().text);
        Assert.True(GameRun.Named("docksSelected").activeSelf);
        Assert.False(GameRun.Named("mountainsSelected").activeSelf);
    }

    [Fact]
    public void TheServiceNumberShowsOnlyForItsSdkStates()
    {
        var run = MenuTests.Ready();
        // With both stubbed values set, the about page shows the number. With only the first set,
        // the line holds a single space.
        UnityCallSDK.SetReturnString("100", "1");
        UnityCallSDK.SetReturnString(ADsID.kefu, "3");
        run.Do("tap about");
        Assert.Equal("客服电话：4000000000", GameRun.Named("kefu").GetComponent<Text>().text);

        run = MenuTests.Ready();
        UnityCallSDK.SetReturnString("100", "1");
        run.Do("tap about");
        Assert.Equal(" ", GameRun.Named("kefu").GetComponent<Text>().text);
    }
}
