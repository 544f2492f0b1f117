/*
 * Plain helper that turns a held touch into up or down arm commands for the current vehicle. Its
 * owner calls the three mouse handlers. Button down arms it, and each held-frame call compares the
 * pointer with the container. Button up resets the alphas and tells the scene to stop the
 * vehicle's line.
 */
using UnityEngine;
using com.zenmevio.constructioncity2;

public class UpDownController : BaseController {

    private bool clicked;

    private GameObject upDownContainer;
    private GameScene gameScene;
    private SpriteRenderer upSpriteRenderer, downSpriteRenderer;
    private Color upTempColor, downTempColor;

    public UpDownController(GameObject upDownContainer, GameObject upButton, GameObject downButton, GameScene gameScene) {
        this.upDownContainer = upDownContainer;
        this.gameScene = gameScene;

        upSpriteRenderer = upButton.GetComponent<SpriteRenderer>();
        downSpriteRenderer = downButton.GetComponent<SpriteRenderer>();

        // The buttons' starting colours are kept so that setAlpha can reapply them with a chosen
        // alpha.
        upTempColor = upSpriteRenderer.color;
        downTempColor = downSpriteRenderer.color;

        Utils.setAlpha(upSpriteRenderer, upTempColor, 1.0f);
        Utils.setAlpha(downSpriteRenderer, downTempColor, 1.0f);
    }

    /// <summary>
    /// Until this is called, held-button calls do nothing.
    /// </summary>
    public void onGetMouseButtonDown() {
        clicked = true;
    }

    public void onGetMouseButtonUp() {

        clicked = false;

        Utils.setAlpha(upSpriteRenderer, upTempColor, 1.0f);
        Utils.setAlpha(downSpriteRenderer, downTempColor, 1.0f);

        gameScene.stopCurrentVehicleLine();
    }

    public void onGetMouseButton(Vector2 mousePos2D) {

        if(clicked) {
            // A pointer above the container's position sends 1, and one at or below it sends -1,
            // so an exact tie moves down. For example, container y 2 with pointer y 2.3 gives 1.
            if(mousePos2D.y - upDownContainer.transform.position.y > 0) { // set alphas //
                
                Utils.setAlpha(upSpriteRenderer, upTempColor, 1.0f);
                Utils.setAlpha(downSpriteRenderer, downTempColor, 1.0f);

                gameScene.handleUpDownController(1);
            } else {
         
                Utils.setAlpha(upSpriteRenderer, upTempColor, 1.0f);
                Utils.setAlpha(downSpriteRenderer, downTempColor, 1.0f);

                gameScene.handleUpDownController(-1);
            }
        }
    }
}
