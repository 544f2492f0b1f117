/*
 * Handles a button that asks the game scene to switch vehicles when pressed. Both press and
 * release call Utils.setAlpha with alpha 1.0, using the sprite color captured at construction.
 */
using UnityEngine;
using com.zenmevio.constructioncity2;

public class SwitchController : BaseController {
    private readonly GameScene gameScene;
    private readonly SpriteRenderer spriteRenderer;
    private readonly Color tempColor;

    public SwitchController(GameObject switchButton, GameScene gameScene) {
        this.gameScene = gameScene;

        spriteRenderer = switchButton.GetComponent<SpriteRenderer>();
        tempColor = spriteRenderer.color;

        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
    }

    public void onGetMouseButtonDown() {
        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
        gameScene.handleSwitchVehicle();
    }

    public void onGetMouseButtonUp() {
        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
    }
}
