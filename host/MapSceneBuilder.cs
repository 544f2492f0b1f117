// Scene 1, the world map: MapScene on the camera, the world buttons, the level window with its
// tiles and bonus popup, and the pages the map opens, with blank placeholder art.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class MapSceneBuilder
{
    public static void Build()
    {
        Camera camera = Make.Camera();
        // MapScene sits on the camera object itself.
        MapScene map = camera.gameObject.AddComponent<MapScene>();

        map.worldsLayer = Make.Obj("worldsLayer");
        // The world index does not follow layout order: premium is 6 though placed last, hard is 7
        // and bonus is 8. Each index goes to both the lock controller and CurrentSelectWord.
        map.mountains = World("mountains", 1, -4.5f, 1.5f, out map.mountainsText);
        map.docks = World("docks", 2, -1.5f, 1.5f, out map.docksText);
        map.city = World("city", 3, 1.5f, 1.5f, out map.cityText);
        map.snowland = World("snowland", 4, 4.5f, 1.5f, out map.snowlandText);
        map.forest = World("forest", 5, -4.5f, -1.0f, out map.forestText);
        map.hardcore = World("hard", 7, -1.5f, -1.0f, out map.hardcoreText);
        map.bonus = World("bonus", 8, 1.5f, -1.0f, out map.bonusText);
        map.premium = World("premium", 6, 4.5f, -1.0f, out map.premiumText);
        foreach (WorldTextButton world in new[] { map.mountains, map.docks, map.city, map.snowland, map.forest, map.hardcore, map.bonus, map.premium })
        {
            // Worlds are built without a parent and moved under worldsLayer here. Reparenting
            // keeps the world position, so the x and y given above still hold.
            world.transform.parent = map.worldsLayer.transform;
        }
        map.bonusInfoText = Make.Tmp("bonusInfoText", map.bonus.transform, 0, -0.9f);
        Make.Button("CityResources", map.worldsLayer.transform, -3.0f, -2.8f);
        Make.Button("BuyNextLevel", map.worldsLayer.transform, 0, -2.8f);
        map.moreLevels = Make.Obj("moreLevels", map.worldsLayer.transform);

        // The back button rides on the camera; MapScene puts it against the right edge.
        map.backButton = Make.Button("back", camera.transform, 5.5f, 3.0f);
        // This sets the back button's depth to z 10, the same as the level window.
        map.backButton.transform.localPosition = new Vector3(5.5f, 3.0f, 10);

        map.levelSelectionWindow = LevelWindow(camera.transform, out map.popup);

        var coins = Make.Text<Text>("coins", camera.transform, -5.5f, 3.0f);
        // CoinNums sits on the same object as the coins text.
        coins.gameObject.AddComponent<CoinNums>();

        Make.Obj("IAPManager").AddComponent<IAPManager>();

        // The pages the map opens; their buttons are bound to the controllers' public methods.
        var goldSkip = Make.Obj("GoldSkipController").AddComponent<GoldSkipController>();
        GameObject skipFather = Make.Obj("goldSkipPage", camera.transform, 0, 0, 9, false);
        Make.Set(goldSkip, "m_SkipFather", skipFather);
        Make.Set(goldSkip, "m_SkipBase", Make.Obj("skipBase", skipFather.transform));
        Make.Set(goldSkip, "m_SkipSucceed", Make.Obj("skipSucceed", skipFather.transform));
        Make.Set(goldSkip, "m_SkipFaild", Make.Obj("skipFaild", skipFather.transform));
        Make.Set(goldSkip, "m_btnYes", Make.Obj("btnYes", skipFather.transform));

        var cityRes = Make.Obj("CityResPageController").AddComponent<CityResPageController>();
        GameObject cityResPage = Make.Obj("cityResPage", camera.transform, 0, 0, 9, false);
        Make.Set(cityRes, "CityResPage", cityResPage);
        Make.Set(cityRes, "m_CloseButton", Make.Obj("closeResPage", cityResPage.transform));

        var onLineBox = Make.Obj("OnLineBoxController").AddComponent<OnLineBoxController>();
        GameObject box = Make.Obj("onLineBox", camera.transform, 0, 0, 9, false);
        var pageFather = box.AddComponent<OnLineBoxPageFather>();
        // The order of the three gold objects is the order of GoldNums.
        Make.Set(pageFather, "GoldNums", new[] { Make.Obj("gold0", box.transform), Make.Obj("gold1", box.transform), Make.Obj("gold2", box.transform) });
        Make.Set(onLineBox, "m_OnLineBox", box);
        Make.Set(onLineBox, "m_PageFather", pageFather);

        var dialog = Make.Obj("DialogMgr").AddComponent<DialogMgr>();
        GameObject dialogBox = Make.Obj("dialog", camera.transform, 0, 0, 8, false);
        Make.Set(dialog, "m_Dialog", dialogBox);
        Make.Set(dialog, "m_Text", Make.Text<Text>("dialogText", dialogBox.transform));
    }

    /// <summary>A world button with its name text, lock sprite and current-world highlight.</summary>
    static WorldTextButton World(string name, int worldIndex, float x, float y, out TextMeshPro text)
    {
        GameObject go = Make.Button(name, null, x, y, 2f, 1.4f);
        text = Make.Tmp(name + "Text", go.transform);
        var lockController = go.AddComponent<WorldsLockController>();
        lockController.m_WordIndex = worldIndex;
        lockController.m_UnlockSprite = Make.Art(name + "Open");
        lockController.m_LockedSprite = Make.Art(name + "Locked");
        var current = go.AddComponent<CurrentSelectWord>();
        Make.Set(current, "m_Selected", Make.Obj(name + "Selected", go.transform));
        Make.Set(current, "m_WorldIndex", worldIndex);
        return go.AddComponent<WorldTextButton>();
    }

    static LevelSelectionWindow LevelWindow(Transform camera, out GameObject popup)
    {
        GameObject go = Make.Obj("levelSelectionWindow", camera, 0, 0, 10);
        var window = go.AddComponent<LevelSelectionWindow>();
        window.closeText = Make.Tmp("closeText", go.transform, 0, 3.0f);
        Make.Button("close", go.transform, -5.6f, 3.0f);

        window.layerLevels = Make.Obj("layerLevels", go.transform);
        window.levelIconObjects = new System.Collections.Generic.List<GameObject>();
        // 24 tiles form a 6 by 4 grid at x = -3.75 + 1.5·(i % 6) and y = 1.8 − 1.2·(i / 6). For
        // example, level8 (i = 7) sits at (-2.25, 0.6).
        for (int i = 0; i < 24; i++)
        {
            GameObject tile = Make.Button("level" + (i + 1), window.layerLevels.transform, -3.75f + (i % 6) * 1.5f, 1.8f - (i / 6) * 1.2f, 1.2f, 1.0f);
            // Tiles are told apart by tag: "level", "unlocklevel", "buynextlevel" and "bonus".
            tile.tag = "level";
            var icon = tile.AddComponent<LevelIcon>();
            icon.number = Make.Tmp("number", tile.transform);
            icon.levelLocked = Make.Art("levelLocked");
            icon.level1 = Make.Art("level1");
            icon.level2 = Make.Art("level2");
            icon.level3 = Make.Art("level3");
            icon.level4 = Make.Art("level4");
            icon.level5 = Make.Art("level5");
            icon.level6 = Make.Art("level6");
            icon.level7 = Make.Art("level7");
            window.levelIconObjects.Add(tile);
        }
        window.m_UnlockBtn = Make.Button("unlockNextLevel", window.layerLevels.transform, -3.0f, -3.0f, 2f, 0.8f);
        window.m_UnlockBtn.tag = "unlocklevel";
        window.m_UnlockNNextLevel = Make.Button("buyNextLevel", window.layerLevels.transform, 3.0f, -3.0f, 2f, 0.8f);
        window.m_UnlockNNextLevel.tag = "buynextlevel";

        popup = Make.Obj("bonusPopup", go.transform, 0, 0, -1);
        var bonusPopup = popup.AddComponent<BonusPopup>();
        bonusPopup.continueText = Make.Tmp("continueText", popup.transform, 0, 0.5f);
        bonusPopup.descriptionText = Make.Tmp("descriptionText", popup.transform, 0, -0.5f);
        bonusPopup.closeText = Make.Tmp("closeText", Make.Button("back", popup.transform, -1.5f, -1.5f).transform);
        Make.Button("ok", popup.transform, 1.5f, -1.5f);
        // popup and bonusPopup are one object.
        window.popup = popup;
        window.bonusPopup = popup;

        window.layerBonus = Make.Obj("layerBonus", go.transform);
        window.bonus1 = Bonus(window, bonusPopup, 1, -3.0f);
        window.bonus2 = Bonus(window, bonusPopup, 2, 0);
        window.bonus3 = Bonus(window, bonusPopup, 3, 3.0f);
        return window;
    }

    /// <summary>A bonus level tile: level 1000 + n, played with world 1's scenery.</summary>
    static BonusLevelIcon Bonus(LevelSelectionWindow window, BonusPopup popup, int n, float x)
    {
        GameObject tile = Make.Button("bonus" + n, window.layerBonus.transform, x, 0.5f, 1.2f, 1.0f);
        tile.tag = "bonus";
        var icon = tile.AddComponent<BonusLevelIcon>();
        icon.number = Make.Tmp("number", tile.transform);
        icon.number.text = n.ToString();
        icon.levelLocked = Make.Art("bonusLocked");
        icon.level1 = Make.Art("bonusOpen");
        // Bonus tiles 1 to 3 get level IDs 1001 to 1003.
        icon.levelID = 1000 + n;
        icon.worldID = 1;
        icon.levelSelectionWindow = window;
        icon.bonusPopup = popup;
        return icon;
    }
}
