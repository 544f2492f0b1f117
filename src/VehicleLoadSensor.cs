using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Box trigger on a loadable vehicle that reports whether a set of objects counts as loaded.
/// objectsLoaded checks the first objectsCount entries, which must not exceed the list's size. It
/// returns false at the first entry that is not touching the box or whose instance ID is in the
/// scene's hookedObjects. A count of 0 returns true.
/// </summary>
public class VehicleLoadSensor : MonoBehaviour {

    public BaseLoadableVehicle parentVehicle;

    private BoxCollider2D boxCollider;
    private GameScene gameScene;

    private void Awake() {

        boxCollider = gameObject.GetComponent<BoxCollider2D>();
    }

    private void Start() {
        gameScene = GameReferencesManager.getInstance.getGameScene();

    }

    public bool objectsLoaded(List<BaseObject> objects, int objectsCount) {
        for (int i = 0; i < objectsCount; i++) {
            BaseObject currentObject = objects[i];

            if (!boxCollider.IsTouching(currentObject.mainCollider)) {
                return false;
            }

            if (gameScene.hookedObjects.Contains(currentObject.instanceID)) {
                return false;
            }
        }
        return true;
    }
}
