/*
 * Marks a hole to be filled. setEnabled shows or hides the marker and starts or stops a yellow
 * fade coroutine, which Update restarts each time a cycle ends. objectsLoaded reports whether the
 * required objects all rest inside the box and none is still held by a hook.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HoleFillSensor : MonoBehaviour
{
    public BoxCollider2D boxCollider;
    public SpriteRenderer spriteRenderer;
    bool runLoopingAnimation;
    bool animationFinished;
    private Color colourFrom = new Color(1f, 0.931f, 0f, 0.3f);
    private Color colourTo = new Color(1f, 0.931f, 0f, 0.1f);
    private GameScene gameScene;
    private Coroutine loopingCoroutine;

    void Awake()
    {
        // The marker stays hidden until setEnabled(true) is called.
        spriteRenderer.enabled = false;
    }

    void Start()
    {
        gameScene = GameReferencesManager.getInstance.getGameScene();
    }
    void Update()
    {
        runAnimation();
    }

    private void startLoopingAnimation()
    {
        runLoopingAnimation = true;
        loopingCoroutine = StartCoroutine(loopingAnimation());
    }

    private void stopLoopingAnimation()
    {
        runLoopingAnimation = false;
        if (loopingCoroutine != null)
        {
            StopCoroutine(loopingCoroutine);
            loopingCoroutine = null;
        }
        // The colour is reset because the coroutine may have stopped partway through a fade.
        spriteRenderer.color = Color.white;
    }

    private void runAnimation()
    {
        // Update starts a new fade cycle only after the previous coroutine has set
        // animationFinished, so cycles never overlap.
        if (runLoopingAnimation && animationFinished)
        {
            loopingCoroutine = StartCoroutine(loopingAnimation());
        }
    }

    private IEnumerator loopingAnimation()
    {
        animationFinished = false;
        float progress = 0f;
        // Each half of the fade advances by this step every 0.04 s until progress reaches 1, first
        // fading toward the fainter colour and then back.
        float increment = 0.19999999f;
        while (progress < 1f)
        {
            spriteRenderer.color = Color.Lerp(colourFrom, colourTo, progress);
            progress += increment;
            yield return new WaitForSeconds(0.04f);
        }
        progress = 0f;
        while (progress < 1f)
        {
            spriteRenderer.color = Color.Lerp(colourTo, colourFrom, progress);
            progress += increment;
            yield return new WaitForSeconds(0.04f);
        }
        animationFinished = true;
    }

    public void setEnabled(bool enabled)
    {
        spriteRenderer.enabled = enabled;
        if (enabled)
        {
            startLoopingAnimation();
        }
        else
        {
            stopLoopingAnimation();
        }
    }

    public bool objectsLoaded(List<BaseObject> objects, int objectsCount)
    {
        // Only the first objectsCount entries are checked, and a count of 0 returns true.
        for (int i = 0; i < objectsCount; i++)
        {
            BaseObject baseObject = objects[i];
            if (!boxCollider.IsTouching(baseObject.mainCollider))
            {
                return false;
            }
            // hookedObjects holds transform instance ids added by HookTrigger, so this compares
            // against the object's instanceID.
            if (gameScene.hookedObjects.Contains(baseObject.instanceID))
            {
                return false;
            }
        }
        return true;
    }


}
