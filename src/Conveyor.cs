/*
 * Belt made of five rigidbody segments that are all given the same velocity every physics step.
 * The one segment nearest the exit edge is tracked. When it passes that edge it is moved back to
 * the entry edge and the next index in the cycle becomes tracked, so the segments loop endlessly.
 * direction is fixed at -1 here, so the belt runs left.
 */
using UnityEngine;
using System.Collections.Generic;

public class Conveyor : MonoBehaviour {

    public Transform[] segments = new Transform[5];
    public GameObject left;
    public GameObject right;

    

    private float startPosX;
    private float endPosX;

    private int direction = -1;
    int currentSegmentIndex;

    Transform lastSegment;

    /// <summary>
    /// Reused position for moved segments; only x changes, so each one re-enters at local y -0.02.
    /// </summary>
    Vector2 tempPos = new Vector2(0, -0.02f);

    private List<Rigidbody2D> bodies;

    Vector2 segmentVelocity;


    void Awake() {
        this.initialize();
    }

    void FixedUpdate()
    {
        moveSegments();
        if (direction == 1) {
            if (lastSegment.localPosition.x >= endPosX) {
                this.tempPos.x = startPosX;
                this.lastSegment.localPosition = tempPos;
                setNextSegmentRight();
            }
        } else if (direction == -1) {
            if (lastSegment.localPosition.x <= endPosX) {


                this.tempPos.x = startPosX;
                this.lastSegment.localPosition = tempPos;
                setNextSegmentLeft();
            }
        }
    }

    private void moveSegments() {
        // Fixed at indices 0 to 4, so segments must hold at least five entries.
        for (int i = 0; i <= 4; i++) {
            this.bodies[i].velocity = segmentVelocity;
        }
    }

    void initialize() {
        this.segmentVelocity = new Vector2(0.5f * direction, 0);

        this.bodies = new List<Rigidbody2D>();
        for (int i = 0; i <= 4; i++) {
            this.bodies.Add(segments[i].GetComponent<Rigidbody2D>());
        }

        if (direction == 1) {
            this.endPosX = right.transform.localPosition.x;
            this.startPosX = left.transform.localPosition.x + 0.1f;
            this.lastSegment = segments[4];
            this.currentSegmentIndex = 4;
        }
        else {
            this.endPosX = left.transform.localPosition.x;
            // The entry point sits 0.1 inside the right marker, and the first tracked segment is
            // index 0.
            this.startPosX = right.transform.localPosition.x - 0.1f;
            this.lastSegment = segments[0];
            this.currentSegmentIndex = 0;
        }
    }

    

    private void setNextSegmentRight() {
        if (currentSegmentIndex == 0) {
            currentSegmentIndex = 4;
            lastSegment = segments[4];
        } else {
            currentSegmentIndex -= 1;
            lastSegment = segments[currentSegmentIndex];
        }
    }

    /// <summary>
    /// Leftward order cycles 0, 1, 2, 3, 4 and back to 0, so index 0 must start leftmost and each
    /// next index sit to its right.
    /// </summary>
    private void setNextSegmentLeft() {
        if (currentSegmentIndex == 4) {
            currentSegmentIndex = 0;
            lastSegment = segments[0];
        } else {
            currentSegmentIndex += 1;
            lastSegment = segments[currentSegmentIndex];
        }
    }
}
