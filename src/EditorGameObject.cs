/*
 * Tags a scene object placed in the level editor with a kind and an ID from EditorObjectsManager,
 * and can show a half-transparent copy of its sprite as a ghost child. Because the component runs
 * in edit mode, deleting the object in the editor calls back into the manager, which drops it from
 * the matching list and renumbers the rest.
 */
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class EditorGameObject : MonoBehaviour {

    public enum EditorObjectType
    {
        VEHICLE, OBJECT, BRICK, FIRE
    };
    public int ID;
    public EditorObjectsManager objectsManager;
    public EditorObjectType objectType;
    public GameObject ghost; //Object preview shown in selected objective

    void OnDestroy()
    {
        if(Application.isEditor && objectsManager != null)
        {
            if (objectType == EditorObjectType.VEHICLE)
            {
                objectsManager.removeVehicle(this);
            }
            else if (objectType == EditorObjectType.OBJECT)
            {
                objectsManager.removeObject(this);
            }
            else if (objectType == EditorObjectType.BRICK)
            {
                objectsManager.removeBrick(this);
            }
            else if (objectType == EditorObjectType.FIRE)
            {
                objectsManager.removeFire(this);
            }
        }
    }

    public void createGhost()
    {
        ghost = new GameObject("ghost");
        // The ghost sits one unit right of and above the object and copies its scale and sprite at
        // half alpha. It is parented to the object so it moves along with it. The object needs a
        // SpriteRenderer.
        ghost.transform.position = new Vector2(gameObject.transform.position.x + 1f, gameObject.transform.position.y + 1f);
        ghost.transform.localScale = gameObject.transform.localScale;
        SpriteRenderer sRenderer = ghost.AddComponent<SpriteRenderer>();
        sRenderer.sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
        Color c = sRenderer.color;
        c.a = 0.5f;
        sRenderer.color = c;
        ghost.transform.parent = gameObject.transform;
    }

    public void destroyGhost()
    {
        DestroyImmediate(ghost);
        ghost = null;
    }

    public void setType(EditorObjectType objectType)
    {
        this.objectType = objectType;
    }

    public void initialize(int ID, EditorObjectsManager objectsManager)
    {
        this.ID = ID;
        this.objectsManager = objectsManager;
    }

    /// <summary>
    /// Called by the manager when an earlier object of the same kind is removed, so IDs stay equal
    /// to list positions.
    /// </summary>
    public void reduceID()
    {
        ID--;
    }

    public int getID()
    {
        return ID;
    }
}
