/*
 * Fill level marker that raises its parent 0.002 units per particle collision until its y reaches
 * maxY, then reports filled; going from 0 to 0.1 takes 50 hits.
 */
using UnityEngine;

public class CementSensor : MonoBehaviour {
    public Transform parentTransform;
    public float maxY;

    Vector2 pos; 


    private bool filled;

    private void Start() {
        this.pos = parentTransform.position;
    }

    void OnParticleCollision(GameObject other) {
        if (filled == false) {
            if (pos.y >= maxY) {

                filled = true;
            } else {
                pos.y += 0.002f;
                parentTransform.position = pos;
            }
        }
    }

    public bool isFilled() {
        return this.filled;
    }

    public void setMaxY(float maxY) {
        this.maxY = maxY;
    }
}
