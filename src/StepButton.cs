/*
 * Tells the feature once when the slider joint's translation drops to 0.16 or below, and once when
 * it rises above that again. The pressed flag stops each event from repeating every frame.
 */
using UnityEngine;

public class StepButton : MonoBehaviour {
    public SliderJoint2D sliderJoint;
    public BaseActivatedFeature feature;

    private float topAngle;
    private bool pressed;

    private void Update() {
        if (sliderJoint.jointTranslation <= 0.16f) {
            if (!pressed) {
                feature.onButtonActivated();
                pressed = true;
            }
        }
        else if (pressed) {
            feature.onButtonDeactivated();
            pressed = false;
        }
    }

    public void addControlledFeature(BaseActivatedFeature feature) {
        this.feature = feature;
    }
}
