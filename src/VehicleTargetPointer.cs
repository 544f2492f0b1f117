/*
 * Arrow that points left or right toward a target x when the target lies off to the side of the
 * camera. While active, Update compares the camera's x with targetX. It flips the arrow and fades
 * it in when the gap exceeds 3 units, and fades it out inside that range. Modifiers keep updating
 * while inactive, so a fade-out can finish. The displayed flag means a fade starts only on a
 * change of state, not every frame.
 */
using com.zenmevio.constructioncity2;
using UnityEngine;

public class VehicleTargetPointer : CustomMonoBehaviour {

    public enum PointerDirection {

        LEFT,
        RIGHT
    }

    public Transform cameraTransform;

    private AlphaModifier alphaModifier;
    private Vector2 pointerLocalScale;
    private SpriteRenderer spriteRenderer;
    private Color tempColor;

    private float targetX;
    private bool displayed;

    private bool active;

	private void Awake() {

		pointerLocalScale = transform.localScale;

        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        tempColor = spriteRenderer.color;

        // The arrow starts fully transparent, which matches displayed being false.
        Utils.setAlpha(spriteRenderer, tempColor, 0);

        alphaModifier = new AlphaModifier(gameObject.GetComponent<SpriteRenderer>(), 0.7f, 0.0f, 1.0f);
	}

	private void Update() {

        if(active) {

            // With the camera at x 10, target 14 points right, target 6 points left and target 12
            // hides the arrow.
            if (cameraTransform.position.x + 3 < targetX) {

                setTargetDirection(PointerDirection.RIGHT);
                display();
            }
            else if (cameraTransform.position.x - 3 > targetX) {

                setTargetDirection(PointerDirection.LEFT);
                display();
            }
            else {
                hide();
            }
        }
        
        updateModifiers();
	}

    public void display() {

        if(!displayed) {
            displayed = true;

            unregisterModifier(alphaModifier);

            // The fade always runs from 0 to 0.6, not from the current alpha; hide likewise runs
            // from 0.6 to 0.
            alphaModifier.reset(0.7f, 0.0f, 0.6f);

            registerModifier(alphaModifier);
        }
    }

    public void hide() {

        if (displayed) {
            displayed = false;

            unregisterModifier(alphaModifier);

            alphaModifier.reset(0.7f, 0.6f, 0.0f);

            registerModifier(alphaModifier);
        }
    }

    public void activate() {
        active = true;
    }

    public void deactivate() {
        // hide runs before active is cleared, so a shown arrow still fades out.
        hide();
        active = false;
    }

    public void setTargetDirection(PointerDirection direction) {

        if (direction == PointerDirection.LEFT) {
            // Sets the x scale to exactly -1 or 1, replacing whatever magnitude the object had.
            pointerLocalScale.x = -1;
        }
        else {
            pointerLocalScale.x = 1;
        }

        transform.localScale = pointerLocalScale;
    }

    public void setTarget(float targetX) {
        this.targetX = targetX;
    }

    public GameObject getGameObject() {
        return gameObject;
    }
}
