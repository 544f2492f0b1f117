/*
 * Animated tip card that pops up in front of the main camera and shrinks away again. Awake builds
 * one scale modifier and one alpha modifier. open and close each clear the registered modifiers,
 * reset both to a new start and end, and register them again, and Update advances them every
 * frame. The displayed flag drives handleShow's toggle and limits hideTipIfShown and scene touches
 * to closing an open tip.
 */
using UnityEngine;

public class TipWindow : CustomMonoBehaviour {

    public SpriteRenderer tipRenderer;
    public GlobalGameAudioManager audioManager;

    private bool displayed;

    private ScaleModifier3D scaleModifier;
    private AlphaModifier alphaModifier;

    private Vector3 tempPosition;

    private SpriteRenderer spriteRenderer;

    private void Awake() {

        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        scaleModifier = new ScaleModifier3D(transform, 0.3f, 0.0f, 1.0f);

        alphaModifier = new AlphaModifier(spriteRenderer, 0.3f, 0.0f, 1.0f);

        tempPosition = transform.position;
    }

    private void Update() {

        updateModifiers();
    }

    public void setTip(int tipID) {

        // Loads the sprite from Resources by id into tipRenderer, not into this object's own
        // renderer; for example, 3 reads gfx/game/tips/3.
        tipRenderer.sprite = Resources.Load<Sprite>("gfx/game/tips/" + tipID);
    }

    /// <summary>
    /// Opens even when the tip is already shown, which replays the pop-in from zero.
    /// </summary>
    public void showTip() {
        open();
    }

    public void hideTipIfShown() {

        if(displayed) {
            close();
        }
    }

    public void handleOnSceneTouch() {

        if(displayed) {
            close();
        }
    }

    private void open() {
        audioManager.playWooshSound();

        clearModifiers();

        // Parenting to the camera keeps the card in view while the camera moves; close detaches it
        // again.
        transform.parent = Camera.main.transform;

        setPosition(0, 0);

        scaleModifier.reset(0.5f, 0.0f, 1.0f);
        alphaModifier.reset(0.5f, 0.0f, 1.0f);

        registerModifier(alphaModifier);
        registerModifier(scaleModifier);

        displayed = true;
    }

    public void close() {
        audioManager.playWooshSound();

        clearModifiers();

        transform.parent = null;

        // Both fades start from the current scale and alpha, so closing halfway through opening
        // shrinks from where the animation stands.
        scaleModifier.reset(0.5f, transform.localScale.x, 0.0f);
        alphaModifier.reset(0.5f, spriteRenderer.color.a, 0.0f);

        registerModifier(alphaModifier);
        registerModifier(scaleModifier);

        displayed = false;
    }

    public void handleShow() {

        if(displayed) {
            close();
        } else {
            open();
        }
    }

    private void setPosition(float x, float y) {

        tempPosition.x = x;
        tempPosition.y = y;
        tempPosition.z = 1.0f;

        transform.localPosition = tempPosition;
    }

    public void setActive(bool act) {
        gameObject.SetActive(act);
    }
}
