/*
 * Moves its object to a requested world point; getGameObject exposes that object.
 */
using UnityEngine;

public class VehicleTargetSensor : MonoBehaviour {

    private float targetX, targetY;
    private Vector2 sensorPosition;

    private void Awake() {
        sensorPosition = transform.position;
    }

    public void setTarget(float targetX, float targetY) {

        sensorPosition.x = targetX;
        sensorPosition.y = targetY;

        // Assigning a Vector2 sets z to 0.
        transform.position = sensorPosition;
    }

    public GameObject getGameObject() {
        return gameObject;
    }
}
