// Job 11: the control settings scene (3).
using UnityEngine;
using Xunit;

/// <summary>
/// Drags and resizes the on-screen controls in the settings scene, saves the layout, and checks
/// that the game scene places its pause button from the saved values. Returning to settings shows
/// the saved layout again. Revert then restores the defaults and their stored data, and back
/// returns to the menu.
/// </summary>
public class SettingsTests
{
    static Transform Control(string name) => GameRun.Named(name).transform;

    [Fact]
    public void ADraggedAndResizedLayoutIsSavedUsedByTheLevelAndRevertable()
    {
        var run = new GameRun("settings");
        Transform pause = Control("pause");
        Assert.Equal(new Vector3(-5.8f, 3.0f, 0), pause.position);

        // A drag of (1.5, -1) from (-5.8, 3.0) ends at (-4.2, 1.9), so the button does not move by
        // the raw drag offset.
        run.Do("press pause", "move pause 1.5 -1", "wait 0.5", "release");
        Assert.Equal(-4.2f, pause.position.x, 2);
        Assert.Equal(1.9f, pause.position.y, 2);
        // Two more drags, of (-1.8, 0) and then (0, 1.3), bring the button to (-5.7, 2.9).
        run.Do("press pause", "move pause -1.8 0", "wait 0.5", "release", "press pause", "move pause 0 1.3", "wait 0.5", "release");
        Assert.Equal(-5.7f, pause.position.x, 3);
        Assert.Equal(2.9f, pause.position.y, 3);

        // Moving the slider left by 1.6 sets the pause control to half scale. Help is then dragged
        // down so that it ends at y 1.9.
        run.Do("press slider", "move slider -1.6 0", "release");
        Assert.Equal(0.5f, pause.localScale.x, 3);
        run.Do("press slider", "move slider 0 2", "release", "press help", "move help 0 -1", "wait 0.5", "release");
        Assert.Equal(1.9f, Control("help").position.y, 2);

        run.Do("tap save");
        Assert.Equal(GameManager.getInstance.getTextLoader().CONTROLLERS_SAVED, GameRun.Find<Popup>().text.text);
        Assert.True(GameManager.getInstance.SETTINGS_CUTOM_CONTROLLERS);

        // The game scene's pause button must take the saved local position and scale.
        run.Restart("game");
        Transform levelPause = Control("pauseButton");
        Assert.Equal(-5.7f, levelPause.localPosition.x, 3);
        Assert.Equal(2.9f, levelPause.localPosition.y, 3);
        Assert.Equal(0.5f, levelPause.localScale.x, 3);

        run.Restart("settings");
        pause = Control("pause");
        Assert.Equal(0.5f, pause.localScale.x, 3);
        // Revert returns pause to (-5.8, 3.0) at scale 1 and stores that default in
        // pauseButtonData as x, y and, in z, the scale.
        run.Do("tap revert");
        Assert.Equal(new Vector3(-5.8f, 3.0f, 0), pause.position);
        Assert.Equal(1f, pause.localScale.x);
        Assert.Equal(new Vector3(-5.8f, 3.0f, 1), GameManager.getInstance.pauseButtonData);
        Assert.Equal(GameManager.getInstance.getTextLoader().CONTROLLERS_DEFAULT, GameRun.Find<Popup>().text.text);

        run.Do("tap back", "wait 1.5");
        Assert.Equal("menu", Engine.sceneName);
    }
}
