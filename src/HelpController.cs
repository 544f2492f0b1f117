/*
 * Wraps the help button: a press opens the objectives window, and both press and release set the
 * button sprite's alpha to full.
 */
using com.zenmevio.constructioncity2;
using UnityEngine;

public class HelpController : BaseController
{
    GameScene gameScene;
    SpriteRenderer spriteRenderer;
    Color tempColor;

    public HelpController(GameObject helpButton, GameScene gameScene)
    {
        this.gameScene = gameScene;
        this.spriteRenderer = helpButton.GetComponent<SpriteRenderer>();
        this.tempColor = spriteRenderer.color;
        Utils.setAlpha(spriteRenderer, tempColor, 1f);
    }

    public void onGetMouseButtonDown()
    {
        Utils.setAlpha(spriteRenderer, tempColor, 1f);
        gameScene.objectivesWindow.handleShow();
    }

    public void onGetMouseButtonUp()
    {
        Utils.setAlpha(spriteRenderer, tempColor, 1f);
    }
}
