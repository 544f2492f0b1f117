/*
 * Keeps a health bar floating above its parent object and shrinks its fill sprite's x scale as
 * damage arrives.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public Transform healthTransform;
    Transform parent;
    Vector2 tempScale;
    Vector2 tempPos;
    Quaternion initialRotation;

    void Awake()
    {
        parent = transform.parent;
        initialRotation = transform.rotation;
    }

    void Start()
    {

    }
    void LateUpdate()
    {
        tempPos = parent.position;
        tempPos.y += 0.5f;
        transform.position = tempPos;
        // The rotation is reset every frame so the bar stays level even when the parent rotates;
        // LateUpdate runs after the parent has moved.
        transform.rotation = initialRotation;
    }

    public void reduceHealthPercentage(float percentage)
    {
        tempScale = healthTransform.localScale;
        // The amount is subtracted straight from the scale, clamped at 0: an x scale of 0.3
        // reduced by 0.5 becomes 0.
        if (tempScale.x > 0)
        {
            tempScale.x = Mathf.Max(0, tempScale.x - percentage);
            healthTransform.localScale = tempScale;
        }
        else
        {
            tempScale.x = 0;
            healthTransform.localScale = tempScale;
        }

    }

}
