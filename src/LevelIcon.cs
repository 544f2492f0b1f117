/*
 * Shows one level tile. setup picks the world's sprite, shows the number and enables the collider
 * so taps can hit it. setLocked undoes all three, and onPressed hands the stored level and world
 * to the GameManager.
 */
using UnityEngine;
using TMPro;
public class LevelIcon : MonoBehaviour
{
    public TextMeshPro number;

    public Sprite levelLocked;
    public Sprite level1;
    public Sprite level2;
    public Sprite level3;
    public Sprite level4;
    public Sprite level5;
    public Sprite level6;
    public Sprite level7;

    int levelID;
    int worldID;
    SpriteRenderer spriteRenderer;
    Sprite[] spritesArray;

    BoxCollider2D boxCollider;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        boxCollider = GetComponent<BoxCollider2D>();
        // Index 0 is the locked sprite, so spritesArray[worldID] gives world 3 the level3 sprite,
        // and worldID must lie in 1..7.
        spritesArray = new Sprite[] { levelLocked, level1, level2, level3, level4, level5, level6,level7 };
    }

    public void setup(int levelID, int worldID)
    {
        this.levelID = levelID;
        this.worldID = worldID;
        spriteRenderer.sprite = spritesArray[worldID];
        number.gameObject.SetActive(true);
        boxCollider.enabled = true;
        number.text = levelID.ToString();
    }

    public void setLocked()
    {
        spriteRenderer.sprite = levelLocked;
        number.gameObject.SetActive(false);
        boxCollider.enabled = false;

    }

    public void onPressed(GameManager gameManager)
    {
        gameManager.setLevelWorldID(levelID, worldID);
        UnityCallSDK.bTryMode = false;
    }
}
