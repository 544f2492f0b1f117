/*
 * Builds a scrolling layered background for the camera. Awake loads the current world's three
 * background sprites and sky colour, sizes them to the screen, and sets up every parallax element.
 * Each LateUpdate then pins the static background to the camera's x position and lets each element
 * move its pair of tiles. A ParallaxElement keeps its sprite and a clone side by side and moves
 * both by the camera's movement times its factor plus its own speed. It jumps whichever tile has
 * left the view to the far side of the other, so the strip repeats.
 */
using System.Collections.Generic;
using UnityEngine;

using com.zenmevio.constructioncity2;

public class ParallaxBackground : MonoBehaviour
{
    [Tooltip("Game object used for static image in the background")]
    public GameObject parallaxBackground;
    [Tooltip("The elements in the parallax.")]
    public List<ParallaxElement> parallaxElements;

    public SpriteRenderer bg1;
    public SpriteRenderer bg2;
    public SpriteRenderer bg3;

    /// <summary>
    /// Cached in Awake from Camera.main; the static background follows this transform's x.
    /// </summary>
    private Transform cameraTransform;

    private Transform backgroundTransform;
    /// <summary>
    /// Copy of the background position taken once in Awake; only x is rewritten each frame, so y
    /// and z keep their scene values.
    /// </summary>
    private Vector3 backgroundPosition;
    private int parallaxElementsCount;

    void Awake()
    {
        // Sprites are loaded before the resize calls below, so the sizing acts on the current
        // world's images in bg1 to bg3.
        setBackgroundGfx(GameManager.getInstance.worldID);
        Utils.ResizeSpriteToScreen(bg1);
        Utils.ResizeSpriteWidthToScreen(bg2);
        Utils.ResizeSpriteWidthToScreen(bg3);

        cameraTransform = Camera.main.transform;
        
        backgroundTransform = parallaxBackground.transform;
        backgroundPosition = parallaxBackground.transform.position;
        // The count is cached here, so elements added to the list after Awake are neither set up
        // nor updated.
        parallaxElementsCount = parallaxElements.Count;

        // Each element reads Camera.main and its own sprite bounds in setup, so this runs after
        // the camera and sprites are in place.
        setupElements();
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the camera has already moved for this frame when the
    /// layers follow it.
    /// </summary>
    void LateUpdate()
    {
        updateStaticElement();
        updateDynamicElements();
    }
    
    /// <summary>
    /// Only direct children of this object get the material, each through its SpriteRenderer;
    /// deeper descendants are left as they are.
    /// </summary>
    public void setNightMode(Material nightMaterial)
    {
        foreach (Transform t in gameObject.transform)
        {
            t.gameObject.GetComponent<SpriteRenderer>().material = nightMaterial;
        }
    }

    /// <summary>
    /// Resource paths follow gfx/game/world/&lt;id&gt;/bgN, so world 2 loads gfx/game/world/2/bg1,
    /// bg2 and bg3. Fetching the colour also repositions bg2 and bg3 for that world as a side
    /// effect.
    /// </summary>
    private void setBackgroundGfx(int worldID)
    {
        Camera.main.backgroundColor = getWorldBackgroundColor(worldID);
        bg1.sprite = Resources.Load<Sprite>("gfx/game/world/" + worldID + "/" + "bg1");
        bg2.sprite = Resources.Load<Sprite>("gfx/game/world/" + worldID + "/" + "bg2");
        bg3.sprite = Resources.Load<Sprite>("gfx/game/world/" + worldID + "/" + "bg3");
    }

    /// <summary>
    /// Besides returning the camera clear colour, most cases move bg2 and bg3 to fixed heights
    /// while keeping their x. World 3 and any unlisted id leave positions alone, and unlisted ids
    /// get white.
    /// </summary>
    private Color getWorldBackgroundColor(int worldID)
    {
        switch (worldID)
        {
            case 1:
                bg2.transform.position = new Vector3(bg2.transform.position.x, -0.77f, 0);
                bg3.transform.position = new Vector3(bg3.transform.position.x, -0.77f, 0);
                return new Color(0.51f, 0.808f, 0.839f, 1);
            case 2:
                bg2.transform.position = new Vector3(bg2.transform.position.x, 1, 0);
                bg3.transform.position = new Vector3(bg3.transform.position.x, -1.5f, 0);
                return new Color(0.165f, 0.584f, 0.882f, 0.02f);
            case 3:
                return new Color(0.153f, 0.416f, 0.824f, 0.02f);
            case 4:
                bg2.transform.position = new Vector3(bg2.transform.position.x, 0.5f, 0);
                bg3.transform.position = new Vector3(bg3.transform.position.x, -1.325f, 0);
                return new Color(0.102f, 0.141f, 0.38f, 0.02f);
            case 5:
                bg2.transform.position = new Vector3(bg2.transform.position.x, 0.3f, 0);
                bg3.transform.position = new Vector3(bg3.transform.position.x, -0.91f, 0);
                return new Color(0.082f, 0.78f, 1, 1);
            case 6:
                bg2.transform.position = new Vector3(bg2.transform.position.x, -2.29f, 0);
                bg3.transform.position = new Vector3(bg3.transform.position.x, -2.42f, 0);
                return new Color(0.165f, 0.8f, 0.945f, 1);
            case 7:
                bg2.transform.position = new Vector3(bg2.transform.position.x, 0.59f, 0);
                bg3.transform.position = new Vector3(bg3.transform.position.x, -1.58f, 0);
                return new Color(0.165f, 0.477f, 0.882f, 1);
            default:
                return Color.white;
        }
    }

    private void setupElements()
    {
        for (var i = 0; i < parallaxElementsCount; i++)
            parallaxElements[i].setup();
    }

    /// <summary>
    /// Only x tracks the camera; y and z stay at the values cached in Awake.
    /// </summary>
    private void updateStaticElement()
    {
        backgroundPosition.x = cameraTransform.position.x;
        backgroundTransform.position = backgroundPosition;
    }

    private void updateDynamicElements()
    {
        for (var i = 0; i < parallaxElementsCount; i++)
            parallaxElements[i].updateSelf();
    }

    /// <summary>
    /// Serializable so its public fields can be edited per entry in the parallaxElements list.
    /// </summary>
    [System.Serializable]
    public class ParallaxElement
    {
        [Tooltip("The game object used for parallax layer.")]
        public GameObject parallaxObject;
        [Tooltip("The speed at which this object moves in relation to the speed of the parallax.")]
        [Range(-20, 20)]
        public float parallaxSpeed;
        [Tooltip("The parallax factor, 0 means normal speed, 1 means no movement, any other idicates slower/faster movement (ie. depth)")]
        public float parallaxFactor;

        /// <summary>
        /// Second copy of parallaxObject placed directly beside it; the two tiles leapfrog each
        /// other.
        /// </summary>
        GameObject clone;
        SpriteRenderer parallaxObjectRenderer;
        Camera mainCamera;
        /// <summary>
        /// Half the sprite's world width, read from its renderer bounds in setup.
        /// </summary>
        float extentsX;
        /// <summary>
        /// 1 when parallaxObject is the next tile to recycle, -1 when the clone is; kept in step
        /// with the two transform fields below.
        /// </summary>
        int idToBechanged;
        Transform transformToBeChanged;
        Transform opositeTransform;
        float previousX;
        /// <summary>
        /// Half of the camera's visible width in world units, since orthographicSize is half the
        /// view height.
        /// </summary>
        float screenWidth;

        MoveDirection moveDirection;

        enum MoveDirection { LEFT, RIGHT };

        /// <summary>
        /// Moves both tiles by camDelta * parallaxFactor + deltaTime * parallaxSpeed. For example,
        /// a camera step of 0.5 with factor 0.8 and speed 0 moves the tiles 0.4, so they fall 0.1
        /// behind the camera. A change in camera direction swaps which tile is recycled, and that
        /// tile only jumps once it is wholly out of view.
        /// </summary>
        public void updateSelf()
        {
            float movement = Time.deltaTime * parallaxSpeed;
            float tempX = mainCamera.transform.position.x;
            float camDistanceX = tempX - previousX;
            float distanceX = camDistanceX * parallaxFactor + movement;

            int signOfDif = 1;

            parallaxObject.transform.Translate(distanceX, 0, 0);
            clone.transform.Translate(distanceX, 0, 0);

            // A camera that did not move counts as moving left, so a still camera on the first
            // frame flips a RIGHT state set in setup.
            if (tempX - previousX > 0)
            {
                signOfDif = -1;
                if (moveDirection == MoveDirection.LEFT)
                {
                    moveDirection = MoveDirection.RIGHT;
                    swapReferences(idToBechanged);
                }
            }
            else
            {
                signOfDif = 1;
                if (moveDirection == MoveDirection.RIGHT)
                {
                    moveDirection = MoveDirection.LEFT;
                    swapReferences(idToBechanged);
                }
            }

            previousX = tempX;

            // Moving right (signOfDif -1) puts the tile at opposite.x + 2*extentsX, and moving
            // left puts it at opposite.x - 2*extentsX, one tile width past its partner. The roles
            // then swap so the other tile is recycled next.
            if (!isVisible(transformToBeChanged.position.x))
            {
                
                var temp = transformToBeChanged.position;
                temp.x = opositeTransform.position.x - signOfDif * extentsX * 2;  
                transformToBeChanged.position = temp;
                if (idToBechanged > 0)
                {
                    transformToBeChanged = clone.transform;
                    opositeTransform = parallaxObject.transform;
                    idToBechanged = -1;
                }
                else
                {
                    transformToBeChanged = parallaxObject.transform;
                    opositeTransform = clone.transform;
                    idToBechanged = 1;
                }
            }
        }

        /// <summary>
        /// Shifts parallaxObject right by extentsX and places the clone 2*extentsX left of that, so
        /// the pair meet at the original x. For example, x 0 and extents 5 give tiles at 5 and -5,
        /// covering -10 to 10. A positive parallaxSpeed starts with the original as the tile to
        /// recycle; zero or negative starts with the clone.
        /// </summary>
        public void setup()
        {
            float aspectRatio = (float)Screen.width / Screen.height;
            float orthographicHeight = Camera.main.orthographicSize;
            screenWidth = orthographicHeight * aspectRatio;
            mainCamera = Camera.main;
            previousX = mainCamera.transform.position.x;
            Vector3 tempPos;

            parallaxObjectRenderer = parallaxObject.GetComponent<SpriteRenderer>();
            extentsX = parallaxObjectRenderer.bounds.extents.x;
            tempPos = parallaxObject.transform.position;
            tempPos.x += extentsX;
            parallaxObject.transform.position = tempPos;

            clone = Instantiate(parallaxObject);
            tempPos.x -= (extentsX * 2);
            clone.transform.position = tempPos;
            // The clone shares the original's parent, so Translate moves both tiles in the same
            // space.
            clone.transform.parent = parallaxObject.transform.parent;

            if (parallaxSpeed > 0)
            {
                idToBechanged = 1;
                transformToBeChanged = parallaxObject.transform;
                opositeTransform = clone.transform;

                moveDirection = MoveDirection.LEFT;
            }
            else
            {
                idToBechanged = -1;
                transformToBeChanged = clone.transform;
                opositeTransform = parallaxObject.transform;

                moveDirection = MoveDirection.RIGHT;
            }
        }

        /// <summary>
        /// Hands the recycle role to the other tile from the one named by id: 1 means
        /// parallaxObject, any other value means the clone.
        /// </summary>
        void swapReferences(int id)
        {
            if (id == 1)
            {
                idToBechanged = -1;
                transformToBeChanged = clone.transform;
                opositeTransform = parallaxObject.transform;
            }
            else
            {
                idToBechanged = 1;
                transformToBeChanged = parallaxObject.transform;
                opositeTransform = clone.transform;
            }
        }

        /// <summary>
        /// A tile is visible when its span posX±extentsX overlaps camera x±screenWidth. For
        /// example, with the camera at 0, screenWidth 8.9 and extents 5, a tile at 13 is visible
        /// and one at 14 is not.
        /// </summary>
        bool isVisible(float posX)
        {
            if (mainCamera.transform.position.x + screenWidth < posX - extentsX || mainCamera.transform.position.x - screenWidth > posX + extentsX)
                return false;
            return true;
        }
    }
}
