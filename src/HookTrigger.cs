/*
 * Gives a vehicle a hook that can grab the tagged object in its trigger and release it again. The
 * trigger callbacks track one object in reach. A catch button press toggles between adding a
 * HingeJoint2D to the parent, pinned at the hook's current point on the object, and destroying
 * that joint. The held object's id is kept in the scene's shared hookedObjects set, and the catch
 * button texture and the vehicle's attach or detach callbacks are updated to match. passGameScene
 * must be called before catching.
 */
using UnityEngine;

public class HookTrigger : MonoBehaviour
{
    public float anchorDifference;
    public AudioSource audioSource;
    public bool useLimits;
    public int connectedObjectID;
    private bool collideConnected = true;
    private GameScene gameScene;
    private GameObject objectInReach;
    private HingeJoint2D hookJoint;
    private BaseWheeledVehicle baseVehicle;



    void Start()
    {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED)
        {
            audioSource.mute = true;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("obj") || coll.gameObject.CompareTag("tnt"))
        {
            // Only one object is tracked: the last one to enter replaces the earlier one.
            objectInReach = coll.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("obj") || coll.gameObject.CompareTag("tnt"))
        {
            // Any tagged object leaving clears the reference, even when a different one is still
            // inside.
            objectInReach = null;
        }
    }

    public void catchObject()
    {
        hookJoint = gameObject.transform.parent.gameObject.AddComponent<HingeJoint2D>();

        hookJoint.connectedBody = objectInReach.GetComponent<Rigidbody2D>();
        hookJoint.anchor = new Vector2(0, anchorDifference);
        // The hook's world origin is mapped into the object's local space, so the joint pins the
        // object where it already touches and it does not jump.
        Vector3 hookPointOnObject = objectInReach.transform.InverseTransformPoint(gameObject.transform.TransformPoint(0, 0, 0));
        hookJoint.connectedAnchor = new Vector2(hookPointOnObject.x, hookPointOnObject.y);
        hookJoint.useLimits = useLimits;
        hookJoint.enableCollision = collideConnected;
        objectInReach.GetComponent<BaseObject>().onCatched();
        audioSource.Play();
        // The transform's instance id is the key shared with hookedObjects and with
        // onObjectDestroyed.
        connectedObjectID = objectInReach.transform.GetInstanceID();
        gameScene.hookedObjects.Add(connectedObjectID);
        if (baseVehicle != null)
        {
            baseVehicle.onObjectAttached();
        }

    }

    public void dropObject()
    {
        Destroy(hookJoint);
        hookJoint = null;
        gameScene.hookedObjects.Remove(connectedObjectID);
        connectedObjectID = 0;
        audioSource.Play();

        if (baseVehicle != null)
        {
            baseVehicle.onObjectDetatched();
        }
    }

    public void onCatchButtonPressed()
    {
        GameObject tempObj = new GameObject();
        tempObj.transform.parent = gameObject.transform;
        tempObj.transform.position = gameObject.transform.position;
        Destroy(tempObj);

        // Catching needs an object in reach and no existing joint; otherwise an existing joint
        // means the press drops the object.
        if (objectInReach != null && hookJoint == null)
        {
            catchObject();
            gameScene.setCatchControllerTexturePressed(true);
        }
        else if (hookJoint != null)
        {
            dropObject();
            gameScene.setCatchControllerTexturePressed(false);
        }
    }

    public void onObjectDestroyed(int destroyedObjectID)
    {
        // The joint is torn down only when the destroyed object is the one held; unlike
        // dropObject, the id stays in hookedObjects and no sound plays.
        if (connectedObjectID == destroyedObjectID)
        {

            Destroy(hookJoint);
            hookJoint = null;
            objectInReach = null;
            connectedObjectID = 0;
            gameScene.setCatchControllerTexturePressed(false);
            if (baseVehicle != null)
            {
                baseVehicle.onObjectDetatched();
            }
        }
    }

    public void onActivateVehicle()
    {
        if (gameScene != null)
        {
            gameScene.setCatchControllerTexturePressed(hookJoint != null);
        }
    }

    public void passGameScene(GameScene gameScene, BaseWheeledVehicle baseVehicle)
    {
        this.gameScene = gameScene;
        this.baseVehicle = baseVehicle;
    }

    public void setCollideConnected(bool collideConnected)
    {
        this.collideConnected = collideConnected;
    }

    public void onVehicleDeleted()
    {
        // An id of 0 means nothing is held.
        if (connectedObjectID != 0)
        {
            gameScene.hookedObjects.Remove(connectedObjectID);
        }
    }
}
