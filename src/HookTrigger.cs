using UnityEngine;

public class HookTrigger : MonoBehaviour
{
    public float anchorDifference;
    public AudioSource audioSource;
    public bool useLimits;
    public int connectedObjectID;
    private bool collideConnected = true;
    private GameScene gameScene;
    private GameObject tempObject;
    private HingeJoint2D tempJoint;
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
            tempObject = coll.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("obj") || coll.gameObject.CompareTag("tnt"))
        {
            tempObject = null;
        }
    }

    public void catchObject()
    {
        tempJoint = gameObject.transform.parent.gameObject.AddComponent<HingeJoint2D>();

        tempJoint.connectedBody = tempObject.GetComponent<Rigidbody2D>();
        tempJoint.anchor = new Vector2(0, anchorDifference);
        Vector3 tempInvers = tempObject.transform.InverseTransformPoint(gameObject.transform.TransformPoint(0, 0, 0));
        tempJoint.connectedAnchor = new Vector2(tempInvers.x, tempInvers.y);
        tempJoint.useLimits = useLimits;
        tempJoint.enableCollision = collideConnected;
        tempObject.GetComponent<BaseObject>().onCatched();
        audioSource.Play();
        connectedObjectID = tempObject.transform.GetInstanceID();
        gameScene.hookedObjects.Add(connectedObjectID);
        if (baseVehicle != null)
        {
            baseVehicle.onObjectAttached();
        }

    }

    public void dropObject()
    {
        Destroy(tempJoint);
        tempJoint = null;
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

        if (tempObject != null && tempJoint == null)
        {
            catchObject();
            gameScene.setCatchControllerTexturePressed(true);
        }
        else if (tempJoint != null)
        {
            dropObject();
            gameScene.setCatchControllerTexturePressed(false);
        }
    }

    public void onObjectDestroyed(int destroyedObjectID)
    {
        if (connectedObjectID == destroyedObjectID)
        {

            Destroy(tempJoint);
            tempJoint = null;
            tempObject = null;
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
            gameScene.setCatchControllerTexturePressed(tempJoint != null);
        }
    }

    public void passGameManager(GameScene gameScene, BaseWheeledVehicle baseVehicle)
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
        if (connectedObjectID != 0)
        {
            gameScene.hookedObjects.Remove(connectedObjectID);
        }
    }
}
