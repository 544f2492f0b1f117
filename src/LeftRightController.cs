/*
 * Turns a press on a shared left/right button into a drive direction: while pressed, each position
 * update sends 1 or -1 to the scene depending on which side of the container's centre the pointer
 * is, and release stops the current vehicle. Both sprites are set to full alpha in every case.
 */
using com.zenmevio.constructioncity2;
using UnityEngine;

public class LeftRightController : BaseController
{
    bool clicked;
    GameObject leftRightContainer;
    GameScene gameScene;
    SpriteRenderer leftSpriteRenderer;
    SpriteRenderer rightSpriteRenderer;
    Color leftTempColor;
    Color rightTempColor;

    public LeftRightController(GameObject leftRightContainer, GameObject leftButton, GameObject rightButton, GameScene gameScene)
    {
        this.leftRightContainer = leftRightContainer;
        this.gameScene = gameScene;
        this.leftSpriteRenderer = leftButton.GetComponent<SpriteRenderer>();
        this.rightSpriteRenderer = rightButton.GetComponent<SpriteRenderer>();
        this.leftTempColor = leftSpriteRenderer.color;
        this.rightTempColor = rightSpriteRenderer.color;
        Utils.setAlpha(rightSpriteRenderer, rightTempColor, 1f);
        Utils.setAlpha(leftSpriteRenderer, leftTempColor, 1f);
    }

    public void onGetMouseButtonDown()
    {
        // clicked marks a press that started on this control; later position updates are ignored
        // without it.
        clicked = true;
    }

    public void onGetMouseButtonUp()
    {
        clicked = false;
        Utils.setAlpha(rightSpriteRenderer, rightTempColor, 1f);
        Utils.setAlpha(leftSpriteRenderer, leftTempColor, 1f);
        // Release always stops the vehicle, so driving lasts only while the button is held.
        gameScene.stopCurrentVehicle();
    }

    public void onGetMouseButton(Vector2 mousePos2D)
    {
        if (clicked)
        {
            // Any point to the right of the container's x gives 1; a point exactly on the centre
            // counts as left (-1).
            if (mousePos2D.x - leftRightContainer.transform.position.x > 0)
            {
                Utils.setAlpha(rightSpriteRenderer, rightTempColor, 1f);
                Utils.setAlpha(leftSpriteRenderer, leftTempColor, 1f);
                gameScene.handleLeftRightController(1);
            }
            else
            {
                Utils.setAlpha(rightSpriteRenderer, rightTempColor, 1f);
                Utils.setAlpha(leftSpriteRenderer, leftTempColor, 1f);
                gameScene.handleLeftRightController(-1);
            }
        }
    }
}
