/*
 * Drives the catch button sprite in two modes. Outside pressing mode a press calls
 * handleCatchButton once. In pressing mode it is called on every held-button callback after a
 * press, and release calls handleCatchButtonUp.
 */
using System;
using UnityEngine;
using com.zenmevio.constructioncity2;

public class CatchController : BaseController {


    private GameScene gameScene;

    private SpriteRenderer spriteRenderer;
    private bool clicked = false;

    private bool pressingMode = false;

    /// <summary>
    /// Colour captured at construction and passed to every alpha reset.
    /// </summary>
    private Color tempColor;

    public CatchController(GameScene gameScene, SpriteRenderer spriteRenderer) {
        this.gameScene = gameScene;
        this.spriteRenderer = spriteRenderer;
        this.tempColor = spriteRenderer.color;
        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
    }

    public void onGetMouseButtonDown() {
        clicked = true;
        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
        if (pressingMode == false) {
            gameScene.handleCatchButton();
        }
    }

    public void onGetMouseButtonUp() {
        clicked = false;
        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
        if (pressingMode == true) {
            gameScene.handleCatchButtonUp();
        }
    }

    public void onGetMouseButton(Vector2 mousePos2D) {

        // clicked keeps this from firing while the button is held unless a press first reached
        // onGetMouseButtonDown.
        if (pressingMode == true && clicked == true) {

            gameScene.handleCatchButton();
        }
    }

    public void setSprite(Sprite s) {
        this.spriteRenderer.sprite = s;
    }

    public void setPressingMode(Boolean pressingMode) {
        this.pressingMode = pressingMode;

    }
}
