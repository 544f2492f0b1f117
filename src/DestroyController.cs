/*
 * Turns a press on the delete button into GameScene.handleDeleteVehicle. Every call to
 * Utils.setAlpha passes the sprite's starting colour with alpha 1, so the button stays fully
 * opaque.
 */
using UnityEngine;
using com.zenmevio.constructioncity2;

public class DestroyController : BaseController {
    private readonly GameScene gameScene;
    private readonly SpriteRenderer spriteRenderer;
    private readonly Color tempColor;

    public DestroyController(GameObject destroyButton, GameScene gameScene) {
        this.gameScene = gameScene;

        spriteRenderer = destroyButton.GetComponent<SpriteRenderer>();
        // The colour read at construction is the base that every later setAlpha call is given.
        tempColor = spriteRenderer.color;

        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
    }

    /// <summary>
    /// A press asks the game scene to delete the current vehicle.
    /// </summary>
    public void onGetMouseButtonDown() {
        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
        gameScene.handleDeleteVehicle();
    }

    public void onGetMouseButtonUp() {
        Utils.setAlpha(spriteRenderer, tempColor, 1.0f);
    }
}
