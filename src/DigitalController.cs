/*
 * Turns a press-and-drag on an on-screen pad into one of eight directions and sends it to the
 * GameScene. The constructor caches both sprite renderers and their colors, sets both sprites to
 * full alpha, and reads the pad base's radius from its child circle collider. A button-down call
 * sets the clicked flag. While the flag is set, each drag call picks the 45-degree sector of the
 * pointer around the base center, snaps the stick to the rim in that sector and forwards a
 * direction of -1, 0 or 1 per axis. A button-up call recenters the stick and forwards (0, 0). Drag
 * calls made before a button-down do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using com.zenmevio.constructioncity2;

public class DigitalController : BaseController
{
    private float offset45;
    private float baseRadius;
    /// <summary>
    /// Gates onGetMouseButton, so drag input counts only between a button-down and a button-up.
    /// </summary>
    private bool clicked = false;

    private GameObject padStick;
    private GameObject padBase;
    private GameScene gameScene;

    /// <summary>
    /// The last direction forwarded; it persists between drag calls and is reset to zero only on
    /// button-up.
    /// </summary>
    private float dirX = 0;
    private float dirY = 0;

    private Color padBaseTempColor;
    private Color padStickTenpColor;
    
    SpriteRenderer padBaseSpriteRenderer;
    SpriteRenderer padStickSpriteRenderer;

    public DigitalController (GameObject padBase, GameObject padStick, GameScene gameScene)
    {
        this.padBase = padBase;
        this.padStick = padStick;
        this.gameScene = gameScene;

        padBaseSpriteRenderer = padBase.GetComponent <SpriteRenderer> ();
        padStickSpriteRenderer = padStick.GetComponent <SpriteRenderer> ();
        padBaseTempColor = padBaseSpriteRenderer.color;
        padStickTenpColor = padStickSpriteRenderer.color;
        Utils.setAlpha (padBaseSpriteRenderer, padBaseTempColor, 1);
        Utils.setAlpha (padStickSpriteRenderer, padStickTenpColor, 1);

        baseRadius = padBase.GetComponentInChildren<CircleCollider2D>().radius;
        // The x and y of a rim point at 45 degrees, so a diagonal stick stays at the same distance
        // as a straight one; a radius of 2 gives about 1.414 on each axis.
        offset45 = baseRadius / Mathf.Sqrt (2);
    }

    /**
     * Bind this method to OnMouseDown event of the Button
     * */
    public void onGetMouseButtonDown ()
    {
        clicked = true;

        Utils.setAlpha (padBaseSpriteRenderer, padBaseTempColor, 1);
        Utils.setAlpha (padStickSpriteRenderer, padStickTenpColor, 1);
    }

    /**
     * Bind this method to OnMouseUp event of the Button
     * */
    public void onGetMouseButtonUp ()
    {
        clicked = false;
        // Returns the stick to the base center, keeping the same z of 1 that drag positions use.
        padStick.transform.localPosition = new Vector3 (0, 0, 1);

        Utils.setAlpha (padBaseSpriteRenderer, padBaseTempColor, 1);
        Utils.setAlpha (padStickSpriteRenderer, padStickTenpColor, 1);

        // Zeroing before applyForced makes release send (0, 0) to the scene.
        dirX = 0;
        dirY = 0;
        applyForced ();
    }

    /**
     * Bind this method to OnMouse event of the Button
     * */
    public void onGetMouseButton (Vector2 mousePos2D)
    {
        if (clicked)
        {
            float dy = mousePos2D.y - padBase.transform.position.y;
            float dx = mousePos2D.x - padBase.transform.position.x;
            // Atan only covers -PI/2..PI/2, so the branches below shift the angle into the range
            // 0..2PI.
            float angRadians = Mathf.Atan (dy / dx);

            // For dx < 0 adding PI gives an angle between PI/2 and 3PI/2. For dx >= 0 with dy < 0,
            // adding 2PI gives an angle between 3PI/2 and 2PI. For example, dx = -1, dy = -1 gives
            // atan(1) = PI/4, then 5PI/4, which selects the down-left sector.
            if (dx < 0)
            {
                angRadians += Mathf.PI;
            }
            else if (dy < 0)
            {
                angRadians += Mathf.PI * 2;
            }

            float PI = Mathf.PI;
            float stickPosX = 0;
            float stickPosY = 0;

            // The right sector straddles zero, so it joins two ranges; && binds tighter than ||,
            // which groups each pair of comparisons correctly.
            if (angRadians > (PI * 15 / 8) && angRadians < (PI * 2) || (angRadians >= 0 && angRadians <= PI/8))
            {
                stickPosX = baseRadius;
                stickPosY = 0;
                dirX = 1;
                dirY = 0;
            }
            else if (angRadians > PI/8 && angRadians <= (PI * 3/8))
            {
                stickPosX = offset45;
                stickPosY = offset45;
                dirX = 1;
                dirY = 1;
            }
            else if (angRadians > (PI * 3/8) && angRadians <= (PI * 5/8))
            {
                stickPosX = 0;
                stickPosY = baseRadius;
                dirX = 0;
                dirY = 1;
            }
            else if (angRadians > (PI * 5/8) && angRadians <= (PI * 7/8))
            {
                stickPosX = -offset45;
                stickPosY = offset45;
                dirX = -1;
                dirY = 1;
            }
            else if (angRadians > (PI * 7/8) && angRadians <= (PI * 9/8))
            {
                stickPosX = -baseRadius;
                stickPosY = 0;
                dirX = -1;
                dirY = 0;
            }
            else if (angRadians > (PI * 9/8) && angRadians <= (PI * 11/8))
            {
                stickPosX = -offset45;
                stickPosY = -offset45;
                dirX = -1;
                dirY = -1;
            }
            else if (angRadians > (PI * 11/8) && angRadians <= (PI * 13/8))
            {
                stickPosX = 0;
                stickPosY = -baseRadius;
                dirX = 0;
                dirY = -1;
            }
            else if (angRadians > (PI * 13/8) && angRadians <= (PI * 15/8))
            {
                stickPosX = offset45;
                stickPosY = -offset45;
                dirX = 1;
                dirY = -1;
            }

            // Places the stick on the base rim, not under the pointer, so its distance from center
            // is always baseRadius.
            padStick.transform.localPosition = new Vector3 (stickPosX, stickPosY, 1);

            // Fires on every drag call, even when the direction has not changed.
            applyForced ();
        }
    }

    void applyForced ()
    {
        gameScene.handleDigitalController (dirX, dirY);
    }
}
