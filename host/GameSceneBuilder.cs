// Scene 2, a level: GameScene and the objects its fields name (controls on a GUI layer that rides
// on the camera, the result window, windows and helpers), with blank placeholder art. The level
// itself comes from its file through GameScene.loadLevel and the prefabs in Prefabs.cs.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class GameSceneBuilder
{
    public static void Build()
    {
        Camera camera = Make.Camera();
        // Every field of GameScene that the scene uses is filled below. A field left unset stays
        // null.
        var scene = Make.Obj("GameScene").AddComponent<GameScene>();

        // Controls, kept on screen by the camera; GameScene puts them against the screen edges.
        scene.guiLayer = Make.Obj("guiLayer", camera.transform, 0, 0, 9);
        Transform gui = scene.guiLayer.transform;
        scene.padBase = Make.Obj("padbase", gui, 5.1f, -2.4f);
        Make.Sprite(scene.padBase, 2, 2);
        scene.padBase.AddComponent<CircleCollider2D>().radius = 1;
        // The stick is a child of the pad base, so it moves with the pad.
        scene.padStick = Make.Obj("padStick", scene.padBase.transform, 0, 0, 1);
        Make.Sprite(scene.padStick, 0.8f, 0.8f);
        scene.leftRightContainer = Make.Obj("leftRightController", gui, -4.6f, -2.8f);
        Make.Box(scene.leftRightContainer, 3, 1.2f);
        scene.leftButton = Make.Obj("left", scene.leftRightContainer.transform, -0.8f, 0);
        Make.Sprite(scene.leftButton, 1.2f, 1.2f);
        scene.rightButton = Make.Obj("right", scene.leftRightContainer.transform, 0.8f, 0);
        Make.Sprite(scene.rightButton, 1.2f, 1.2f);
        scene.upDownContainer = Make.Obj("upDownController", gui, -5.5f, -0.2f);
        Make.Box(scene.upDownContainer, 1.2f, 2.4f);
        scene.upButton = Make.Obj("up", scene.upDownContainer.transform, 0, 0.6f);
        Make.Sprite(scene.upButton, 1.2f, 1.2f);
        scene.downButton = Make.Obj("down", scene.upDownContainer.transform, 0, -0.6f);
        Make.Sprite(scene.downButton, 1.2f, 1.2f);
        scene.catchButton = Make.Button("catchButton", gui, 5.6f, -0.2f, 1, 1);
        // The catch button's own renderer is kept, so switching between catchPressed and
        // catchNotPressed changes the button itself.
        scene.catchSpriteRenderer = scene.catchButton.GetComponent<SpriteRenderer>();
        scene.pauseButton = Make.Button("pauseButton", gui, -5.8f, 3.0f, 0.8f, 0.8f);
        scene.helpButton = Make.Button("helpButton", gui, -4.9f, 3.0f, 0.8f, 0.8f);
        scene.switchButton = Make.Button("switchButton", gui, -4.0f, 3.0f, 0.8f, 0.8f);
        scene.destroyButton = Make.Button("destroyButton", gui, -3.1f, 3.0f, 0.8f, 0.8f);
        scene.catchNotPressed = Make.Art("catchNotPressed");
        scene.catchPressed = Make.Art("catchPressed");
        scene.statusSprite = Make.Art("status");

        // The result and pause window, shown in front of the level.
        scene.menuWindow = Make.Obj("menuWindow", null, 0, 0, -6);
        var menuWindow = scene.menuWindow.AddComponent<MenuWindow>();
        menuWindow.text = Make.Tmp("menuText", scene.menuWindow.transform, 0, 1.1f);
        // The pause text and the menu window's text are one object, so pause and result messages
        // overwrite each other.
        scene.pauseText = menuWindow.text;
        menuWindow.back = Make.Button("back", scene.menuWindow.transform, 2.1f, -1.5f, 1.4f, 0.8f);
        menuWindow.backRenderer = menuWindow.back.GetComponent<SpriteRenderer>();
        menuWindow.exitSprite = Make.Art("exit");
        menuWindow.nextSprite = Make.Art("next");
        menuWindow.restart = Make.Button("restart", scene.menuWindow.transform, 0, -1.5f, 1.4f, 0.8f);
        menuWindow.exit = Make.Button("exit", scene.menuWindow.transform, -2.1f, -1.5f, 1.4f, 0.8f);
        menuWindow.skip = Make.Button("skip", scene.menuWindow.transform, -1.5f, -0.4f, 1.4f, 0.6f);
        menuWindow.skipText = Make.Tmp("skipText", menuWindow.skip.transform);
        menuWindow.VideoIcon = Make.Obj("videoIcon", menuWindow.skip.transform);
        // Fields passed by name to Make.Set are not checked by the compiler. Renaming m_Ads on
        // SkipButtonCtl breaks this line only at run time.
        Make.Set(menuWindow.skip.AddComponent<SkipButtonCtl>(), "m_Ads", Make.Obj("ads", menuWindow.skip.transform));
        menuWindow.m_double = Make.Button("double", scene.menuWindow.transform, 1.5f, -0.4f, 1.4f, 0.6f);
        menuWindow.m_gold = Make.Obj("gold", scene.menuWindow.transform, 0, 0.4f);
        menuWindow.m_GoldNum = Make.Tmp("goldNum", menuWindow.m_gold.transform);

        GameObject audio = Make.Obj("audio");
        scene.globalGameAudioManager = audio.AddComponent<GlobalGameAudioManager>();
        scene.globalGameAudioManager.gameMusic = Make.Audio(audio);
        scene.globalGameAudioManager.objectiveAudioSource = Make.Audio(audio);
        scene.globalGameAudioManager.winAudioSource = Make.Audio(audio);
        scene.globalGameAudioManager.failAudioSource = Make.Audio(audio);
        scene.globalGameAudioManager.timerAudioSource = Make.Audio(audio);
        scene.globalGameAudioManager.failureAudioSource = Make.Audio(audio);
        scene.globalGameAudioManager.wooshAudioSource = Make.Audio(audio);

        GameObject clock = Make.Obj("progressClock", camera.transform, 0, 2.4f, 9);
        // The clock starts invisible: sprite alpha 0 and scale 0.
        Make.Sprite(clock, 1, 1).color = new Color(1, 1, 1, 0);
        clock.transform.localScale = Vector3.zero;
        scene.progressClock = clock.AddComponent<ProgressClock>();
        scene.progressClock.image = Make.Text<Image>("clockFill", clock.transform);
        scene.progressClock.timerText = Make.Text<TextMeshProUGUI>("clockText", clock.transform);
        // The countdown and the clock's timer share one text.
        scene.countdownText = scene.progressClock.timerText;

        // The tip window starts closed (scale 0); the objectives window starts open.
        GameObject tip = Make.Obj("tipWindow");
        Make.Sprite(tip, 6, 4);
        tip.transform.localScale = Vector3.zero;
        scene.tipWindow = tip.AddComponent<TipWindow>();
        scene.tipWindow.tipRenderer = Make.Sprite(Make.Obj("tipImage", tip.transform), 5, 3);
        // The tip window plays through the scene's own audio manager rather than one of its own.
        scene.tipWindow.audioManager = scene.globalGameAudioManager;
        Make.Button("tipClose", tip.transform, 2.5f, -1.2f, 0.8f, 0.8f);

        GameObject objectives = Make.Obj("objectivesWindow");
        Make.Sprite(objectives, 6, 4);
        scene.objectivesWindow = objectives.AddComponent<ObjectivesWindow>();
        scene.objectivesWindow.text = Make.Tmp("objectivesText", objectives.transform);
        scene.objectivesText = scene.objectivesWindow.text;
        // The objectives window holds the tip window, so it can hand over to it.
        scene.objectivesWindow.tipWindow = scene.tipWindow;
        Make.Set(scene.objectivesWindow, "m_CloseButton", Make.Button("MYCloseTips", objectives.transform, 2.5f, 1.2f, 0.8f, 0.8f));

        scene.targetSensor = Make.Obj("targetSensor").AddComponent<VehicleTargetSensor>();
        GameObject pointer = Make.Obj("targetPointer", camera.transform, 0, 1.5f, 9);
        Make.Sprite(pointer, 0.6f, 0.6f);
        scene.targetPointer = pointer.AddComponent<VehicleTargetPointer>();
        scene.targetPointer.cameraTransform = camera.transform;

        // The traffic window after the first levels, with its continue button.
        scene.m_TraficWindow = Make.Obj("traficWindow", null, 0, 0, -6, false);
        Make.Button("continue", scene.m_TraficWindow.transform, 0, -1.5f, 2, 0.8f);
        var trafic = Make.Obj("TraficController").AddComponent<TraficController>();
        trafic.m_TraficPage = scene.m_TraficWindow;
        var trafics = new List<Transform>();
        // Seven children, trafic1 to trafic7, are collected in order, so Trafics[0] is trafic1.
        for (int i = 1; i <= 7; i++)
        {
            trafics.Add(Make.Obj("trafic" + i, scene.m_TraficWindow.transform).transform);
        }
        trafic.Trafics = trafics.ToArray();

        // The skip page; its buttons are bound to SkipPagManager.SkipThisLevel and Close.
        var skipPage = Make.Obj("SkipPagManager").AddComponent<SkipPagManager>();
        GameObject page = Make.Obj("skipPage", camera.transform, 0, 0, 8, false);
        Make.Set(skipPage, "m_Page", page);
        Make.Set(skipPage, "m_ClosePage", Make.Obj("skipPageClose", page.transform));
        Make.Set(skipPage, "m_VideoIcon", Make.Obj("skipPageVideo", page.transform));

        var tutorial = Make.Obj("TutorialManager").AddComponent<TutorialManager>();
        // These three steps are kept in locals because the tutorial texts below are parented under
        // them.
        GameObject common = Make.Obj("tutorialCommon", camera.transform, 0, 0, 8, false);
        GameObject adjustLeft = Make.Obj("tutorialAdjustLeft", camera.transform, 0, 0, 8, false);
        GameObject catchStep = Make.Obj("tutorialCatch", camera.transform, 0, 0, 8, false);
        Make.Set(tutorial, "m_StepMove", Make.Obj("tutorialMove", camera.transform, 0, 0, 8, false));
        Make.Set(tutorial, "m_StepChange", Make.Obj("tutorialChange", camera.transform, 0, 0, 8, false));
        Make.Set(tutorial, "m_StepAdjustLeft", adjustLeft);
        Make.Set(tutorial, "m_StepAdjustRight", Make.Obj("tutorialAdjustRight", camera.transform, 0, 0, 8, false));
        Make.Set(tutorial, "m_StepCatch", catchStep);
        Make.Set(tutorial, "m_CommonTutorial", common);
        Make.Set(tutorial, "m_TipsTxt", Make.Text<Text>("tutorialText", common.transform));
        Make.Set(tutorial, "m_TipsTxt1", Make.Text<Text>("tutorialText1", adjustLeft.transform));
        Make.Set(tutorial, "m_TipsTxt2", Make.Text<Text>("tutorialText2", catchStep.transform));

        GameObject background = Make.Obj("parallaxBackground", null, 0, 0, 20);
        var parallax = background.AddComponent<ParallaxBackground>();
        // The background's field points at its own object. The element list starts empty, not
        // null.
        parallax.parallaxBackground = background;
        parallax.parallaxElements = new List<ParallaxBackground.ParallaxElement>();
        parallax.bg1 = Make.Obj("bg1", background.transform).AddComponent<SpriteRenderer>();
        parallax.bg2 = Make.Obj("bg2", background.transform).AddComponent<SpriteRenderer>();
        parallax.bg3 = Make.Obj("bg3", background.transform).AddComponent<SpriteRenderer>();

        Make.Obj("IAPManager").AddComponent<IAPManager>();
    }
}
