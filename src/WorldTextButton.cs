/*
 * World-space text button that grows to scale 1.2 with an elastic ease while pressed and shrinks
 * back to 1.0 on release. Both moves start from the current x scale, so a quick tap reverses
 * smoothly. The clicked flag limits shrinking to a button this one saw pressed.
 */
using UnityEngine;

public class WorldTextButton : CustomMonoBehaviour {

    private ScaleModifier3D mScaleModifier;
    private bool clicked;

    private void Awake() {

        mScaleModifier = new ScaleModifier3D(transform, 0.8f, 1.0f, 1.2f, EaseElasticOut.getInstance);
    }

    private void Update() {

        updateModifiers();
    }

    public void onSelected() {

        unregisterModifier(mScaleModifier);

        // The modifier is taken off before its reset and put back afterwards, so the same instance
        // restarts from the new values.
        mScaleModifier.reset(0.8f, transform.localScale.x, 1.2f);

        registerModifier(mScaleModifier);

        clicked = true;
    }

    public void onUnselected() {

        unregisterModifier(mScaleModifier);

        mScaleModifier.reset(0.8f, transform.localScale.x, 1.0f);

        registerModifier(mScaleModifier);

        clicked = false;
    }

    public void onFingerPressed() {

        onSelected();
    }

    public void onFingerMoved() {

    }

    public void onFingerReleased() {

        if(clicked) {
            onUnselected();
        }
    }
}
