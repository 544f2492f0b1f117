/*
 * Turns presses on the pause button into a back-button press on the game scene's menu controller,
 * keeping the button sprite at full alpha on press and release.
 */
using UnityEngine;

using com.zenmevio.constructioncity2;
public class PauseController : BaseController
{
    GameScene gameScene;
    SpriteRenderer spriteRenderer;
    Color tempColor;

    /// <summary>
    /// The button colour is cached once here and reused for every later alpha update.
    /// </summary>
    public PauseController(GameObject pauseButton, GameScene gameScene)
    {
        this.gameScene = gameScene;
        spriteRenderer = pauseButton.GetComponent<SpriteRenderer>();
        tempColor = spriteRenderer.color;

        Utils.setAlpha(spriteRenderer, tempColor, 1);
    }

    public void onGetMouseButtonDown()
    {
        Utils.setAlpha(spriteRenderer, tempColor, 1);
        gameScene.getMenuController().onBackButtonPressed();
    }

    public void onGetMouseButtonUp()
    {
        Utils.setAlpha(spriteRenderer, tempColor, 1);
    }
}
