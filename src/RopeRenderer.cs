/*
 * Draws the rope between an arm and a hook joined by a DistanceJoint2D as a two-point line on the
 * vehicle. createRope places an empty connector object at each joint anchor and parents it to the
 * arm or hook so it follows them. updateRope must then be called each frame to copy the
 * connectors' positions into the line.
 */
using UnityEngine;

public class RopeRenderer {

    DistanceJoint2D distanceJoint;
    GameObject vehicle;
    GameObject armConnector, hookConnector;
    Transform arm, hook;
    float armAnchorX, armAnchorY;
    float hookAnchorX, hookAnchorY;
	LineRenderer lineRenderer;
    float armRotation;
    int direction;

	string ropeColour = "black";

    public RopeRenderer(DistanceJoint2D distanceJoint, GameObject vehicle, float armRotation, string ropeColour, int direction)
    {
        this.distanceJoint = distanceJoint;
        this.vehicle = vehicle;
        this.armRotation = armRotation;
	    this.ropeColour = ropeColour;
        this.direction = direction;
        createRope();
    }

    void createRope()
    {
        lineRenderer = vehicle.AddComponent<LineRenderer>();
        // The material is loaded from Resources at materials/<ropeColour>, for example
        // materials/black.
        lineRenderer.material = (Material)Resources.Load("materials/" + ropeColour, typeof(Material));
        lineRenderer.SetWidth(0.02f, 0.02f);
        lineRenderer.SetVertexCount(2);
        lineRenderer.useLightProbes = false;
        lineRenderer.receiveShadows = false;
        lineRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        lineRenderer.sortingLayerName = "bottom";

        arm = distanceJoint.gameObject.transform;
        hook = distanceJoint.connectedBody.gameObject.transform;
        
        Vector3 tempAnchor = new Vector3(distanceJoint.anchor.x, distanceJoint.anchor.y, 0);
        // The arm anchor is rotated by armRotation degrees about z; for example, anchor (1, 0) at
        // 90 degrees becomes about (0, 1).
        tempAnchor = Quaternion.Euler(0, 0, armRotation) * tempAnchor;
        armAnchorX = tempAnchor.x;
        armAnchorY = tempAnchor.y;

        hookAnchorX = distanceJoint.connectedAnchor.x;
        hookAnchorY = distanceJoint.connectedAnchor.y;

        armConnector = new GameObject("armConnector");
        armConnector.transform.parent = arm;
        // Anchor x offsets are multiplied by -direction. For example, an arm at (2, 3) with
        // rotated anchor (0.5, 0.2) and direction 1 gets its connector at (1.5, 3.2).
        armConnector.transform.position = new Vector3(arm.position.x + (armAnchorX * -direction), arm.position.y + armAnchorY, 0);

        hookConnector = new GameObject("hookConnector");
        hookConnector.transform.parent = hook;
        hookConnector.transform.position = new Vector3(hook.position.x + (hookAnchorX * -direction), hook.position.y + hookAnchorY, 0);
    }

	public void setMaterial(Material material){
		lineRenderer.material = material;
	}

    public void updateRope()
    {
        lineRenderer.SetPosition(0, armConnector.transform.position);
        lineRenderer.SetPosition(1, hookConnector.transform.position);
    }
}
