// Scene 3 ("settings"), the control layout: SettingsScene and the eight controls it drags, the size
// slider, the revert, save and back buttons and the popup, with blank placeholder art.
using UnityEngine;

static class SettingsSceneBuilder
{
    public static void Build()
    {
        Make.Camera();
        // Nearly every object made below is handed to this SettingsScene through its fields; the
        // back button is the only control that no field keeps.
        var scene = Make.Obj("SettingsScene").AddComponent<SettingsScene>();
        scene.text = Make.Tmp("text", null, 0, 1.0f);

        scene.padBase = Make.Obj("digital", null, 5.1f, -2.4f);
        scene.padRenderer = Make.Sprite(scene.padBase, 2, 2);
        // Radius 1 matches the 2 by 2 size passed to Make.Sprite just above, so the collider
        // covers the pad's sprite.
        scene.padBase.AddComponent<CircleCollider2D>().radius = 1;
        // The stick is a child of the pad, so it moves and scales with it, and the scene keeps its
        // collider apart from the pad's.
        GameObject stick = Make.Obj("stick", scene.padBase.transform);
        scene.stickRenderer = Make.Sprite(stick, 0.8f, 0.8f);
        scene.stickCollider = stick.AddComponent<CircleCollider2D>();

        scene.leftRightContainer = Make.Obj("leftright", null, -4.6f, -2.8f);
        Make.Box(scene.leftRightContainer, 3, 1.2f);
        // Children at x = ±0.8 with width 1.2 span 0.2 to 1.4 on either side of the centre, inside
        // the 3-wide box.
        scene.leftRenderer = Make.Sprite(Make.Obj("left", scene.leftRightContainer.transform, -0.8f, 0), 1.2f, 1.2f);
        scene.rightRenderer = Make.Sprite(Make.Obj("right", scene.leftRightContainer.transform, 0.8f, 0), 1.2f, 1.2f);
        scene.upDownContainer = Make.Obj("updown", null, -5.5f, -0.2f);
        Make.Box(scene.upDownContainer, 1.2f, 2.4f);
        // At y = ±0.6 the two 1.2-high halves meet at the centre and together fill the box's 2.4
        // height.
        scene.upRenderer = Make.Sprite(Make.Obj("up", scene.upDownContainer.transform, 0, 0.6f), 1.2f, 1.2f);
        scene.downRenderer = Make.Sprite(Make.Obj("down", scene.upDownContainer.transform, 0, -0.6f), 1.2f, 1.2f);

        scene.catchButton = Make.Button("catch", null, 5.6f, -0.2f, 1, 1);
        // Each button keeps both its object and the SpriteRenderer fetched from it with
        // GetComponent.
        scene.catchRenderer = scene.catchButton.GetComponent<SpriteRenderer>();
        scene.pauseButton = Make.Button("pause", null, -5.8f, 3.0f, 0.8f, 0.8f);
        scene.pauseRenderer = scene.pauseButton.GetComponent<SpriteRenderer>();
        scene.helpButton = Make.Button("help", null, -4.9f, 3.0f, 0.8f, 0.8f);
        scene.helpRenderer = scene.helpButton.GetComponent<SpriteRenderer>();
        scene.switchButton = Make.Button("switch", null, -4.0f, 3.0f, 0.8f, 0.8f);
        scene.switchRenderer = scene.switchButton.GetComponent<SpriteRenderer>();
        scene.destroyButton = Make.Button("destroy", null, -3.1f, 3.0f, 0.8f, 0.8f);
        scene.destroyRenderer = scene.destroyButton.GetComponent<SpriteRenderer>();

        // The slider rides on its bar, which SettingsScene puts against the right edge.
        scene.sliderBar = Make.Obj("sliderBar", null, 4.6f, 1.5f);
        Make.Sprite(scene.sliderBar, 3, 0.3f);
        // The slider is parented to the bar with zero offset, so it starts at the bar's centre and
        // follows the bar wherever it is placed.
        scene.slider = Make.Button("slider", scene.sliderBar.transform, 0, 0, 0.4f, 0.6f);

        GameObject revert = Make.Button("revert", null, -1.5f, -3.0f, 1.6f, 0.8f);
        // The scene keeps only the Animators of revert and save, not the button objects.
        scene.defaultButtonAnimator = revert.AddComponent<Animator>();
        GameObject save = Make.Button("save", null, 1.5f, -3.0f, 1.6f, 0.8f);
        scene.saveButtonAnimator = save.AddComponent<Animator>();
        // Back is made but stored on no field.
        Make.Button("back", null, 0, 3.0f, 1.6f, 0.8f);

        GameObject popup = Make.Obj("popup", null, 0, -1.5f);
        scene.popup = popup.AddComponent<Popup>();
        // The fade Animator sits on the Popup's own object, and the text is a child that moves
        // with it.
        scene.popup.fadeAnimator = popup.AddComponent<Animator>();
        scene.popup.text = Make.Tmp("popupText", popup.transform);
    }
}

/// <summary>The level editor's test scene: EditorScene plays the editor's temp.xml.</summary>
static class EditorSceneBuilder
{
    public static void Build()
    {
        Make.Camera();
        // Unlike SettingsScene, EditorScene is given no fields here.
        Make.Obj("EditorScene").AddComponent<EditorScene>();
    }
}
