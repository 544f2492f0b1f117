// Scene 0, the main menu, as the engine's scene file would lay it out: MenuScene and the objects
// its fields name, with the named colliders its input looks for and blank placeholder art.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class MenuSceneBuilder
{
    /// <summary>
    /// The order of these codes is the order of the language bar, left to right.
    /// </summary>
    static readonly string[] languages = { "gb", "pl", "ru", "sp", "de", "it", "tl", "fr", "tr", "po" };

    public static void Build()
    {
        Make.Camera();
        // The game manager is fetched once and handed to the consent window.
        GameManager gameManager = GameManager.getInstance;

        GameObject menu = Make.Obj("menu");
        var scene = Make.Obj("MenuScene").AddComponent<MenuScene>();

        var bg1 = Make.Obj("bg1", menu.transform, 0, 0, 5);
        scene.bg1 = Make.Sprite(bg1, 12.8f, 7.2f);
        var bg2 = Make.Obj("bg2", menu.transform, 0, -3, 4);
        scene.bg2 = Make.Sprite(bg2, 12.8f, 1.5f);
        scene.sunTransform = Make.Obj("sun", menu.transform, -4, 1, 3).transform;

        GameObject flag = Make.Button("flag", menu.transform, -5.6f, 3.0f);
        scene.flagSpriteRenderer = flag.GetComponent<SpriteRenderer>();
        scene.animFlag = flag.AddComponent<Animator>();
        scene.gb = Make.Art("gb");
        scene.pl = Make.Art("pl");
        scene.ru = Make.Art("ru");
        // The "sp" art goes to the field es.
        scene.es = Make.Art("sp");
        scene.de = Make.Art("de");
        scene.it = Make.Art("it");
        scene.tl = Make.Art("tl");
        scene.fr = Make.Art("fr");
        scene.tr = Make.Art("tr");
        scene.po = Make.Art("po");

        // The language bar: one flag a language, in a row under the flag button.
        for (int i = 0; i < languages.Length; i++)
        {
            // x = -5.4 + 1.1·i puts ten buttons from -5.4 to 4.5.
            Make.Button(languages[i], menu.transform, -5.4f + i * 1.1f, 2.0f);
        }

        GameObject play = Make.Button("play", menu.transform, 0, -0.5f, 2.4f, 1.2f);
        scene.playButton1 = play.GetComponent<SpriteRenderer>();
        scene.playButtonCollider = play.GetComponent<BoxCollider2D>();

        scene.infoText = Make.Tmp("infoText", menu.transform, 0, -2.6f);
        scene.animInfo = scene.infoText.gameObject.AddComponent<Animator>();

        GameObject credits = Make.Button("credits", menu.transform, -5.6f, -2.0f);
        credits.tag = "button";
        scene.creditsWindow = Make.Obj("creditsWindow", menu.transform, 0, 0, -1);
        Make.Tmp("creditsText", scene.creditsWindow.transform).text = "alex morgan, sam taylor";
        Make.Button("consent", menu.transform, -5.6f, -3.0f);

        // The settings bar against the right edge, its buttons in a column.
        scene.settingsBar = Make.Obj("settingsBar", menu.transform, 5.8f, 0);
        Make.Sprite(scene.settingsBar, 1.2f, 7.2f);
        scene.animSettings = scene.settingsBar.AddComponent<Animator>();
        scene.musicON = Make.Art("musicON");
        scene.musicOFF = Make.Art("musicOFF");
        scene.soundON = Make.Art("soundON");
        scene.soundOFF = Make.Art("soundOFF");
        // Music and sound start showing their ON sprites. The seven buttons step down by 0.9, from
        // 2.8 to -2.6.
        scene.musicRenderer = Make.Button("music", scene.settingsBar.transform, 0, 2.8f).GetComponent<SpriteRenderer>();
        scene.musicRenderer.sprite = scene.musicON;
        scene.soundRenderer = Make.Button("sound", scene.settingsBar.transform, 0, 1.9f).GetComponent<SpriteRenderer>();
        scene.soundRenderer.sprite = scene.soundON;
        Make.Button("settings", scene.settingsBar.transform, 0, 1.0f);
        Make.Button("control", scene.settingsBar.transform, 0, 0.1f);
        Make.Button("about", scene.settingsBar.transform, 0, -0.8f);
        Make.Button("rate", scene.settingsBar.transform, 0, -1.7f);
        Make.Button("privacy", scene.settingsBar.transform, 0, -2.6f);

        // The exit window, over the menu.
        scene.exitWindow = Make.Obj("exitWindow", null, 0, 0, -2);
        ExitWindow exitWindow = scene.exitWindow.AddComponent<ExitWindow>();
        exitWindow.menuScene = scene;
        exitWindow.exitText = Make.Tmp("exitText", scene.exitWindow.transform, 0, 1);
        exitWindow.exitButtonText = Make.Tmp("exitButtonText", Make.Button("exit", scene.exitWindow.transform, -1.5f, -2.0f, 2, 0.8f).transform);
        exitWindow.continueButtonText = Make.Tmp("continueButtonText", Make.Button("continue", scene.exitWindow.transform, 1.5f, -2.0f, 2, 0.8f).transform);
        scene.exitWindowScript = exitWindow;

        // The consent window covers the menu until consent is given.
        GameObject consent = Make.Obj("consentWindow", null, 0, 0, -3);
        ConsentWindow consentWindow = consent.AddComponent<ConsentWindow>();
        consentWindow.gameManager = gameManager;
        // The consent window gets the menu's root object, not the MenuScene object.
        consentWindow.menuSceneObject = menu;
        consentWindow.spriteChecked = Make.Art("checked");
        consentWindow.spriteUnchecked = Make.Art("unchecked");
        // The checkbox starts with the "unchecked" art, matching spriteUnchecked.
        consentWindow.checkbox = Make.Sprite(Make.Obj("checkbox", consent.transform, -2.5f, 0), 0.5f, 0.5f, "unchecked");
        consentWindow.acceptButton = Make.Button("consentAccept", consent.transform, -1.5f, -1.5f, 2, 0.8f).GetComponent<SpriteRenderer>();
        consentWindow.okButton = Make.Button("consentOk", consent.transform, 1.5f, -1.5f, 2, 0.8f).GetComponent<SpriteRenderer>();
        Make.Tmp("consentText", consent.transform, 0, 1).text = "consent";
        scene.consentWindow = consentWindow;

        // The about panel; its close button is bound to MenuScene.CloseAbout.
        scene.m_AboutPanel = Make.Obj("aboutPanel", null, 0, 0, -4, false);
        AboutUI about = scene.m_AboutPanel.AddComponent<AboutUI>();
        about.companyName = Make.Text<Text>("companyName", scene.m_AboutPanel.transform);
        about.xy = Make.Text<Text>("xy", scene.m_AboutPanel.transform);
        about.zc = Make.Text<Text>("zc", scene.m_AboutPanel.transform);
        // The RectTransforms are added onto the two text objects already made.
        about._xyRect = about.xy.gameObject.AddComponent<RectTransform>();
        about._zcRect = about.zc.gameObject.AddComponent<RectTransform>();
        about.telPhone = Make.Obj("telPhone", scene.m_AboutPanel.transform);
        Make.Text<Text>("kefu", about.telPhone.transform).gameObject.AddComponent<kefu>();
    }
}
