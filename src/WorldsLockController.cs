/*
 * Picks a locked or unlocked sprite for the world in m_WordIndex; the sprite is unlocked when
 * GameManager reports at least one unlocked level there. It refreshes on enable, on start and on
 * every UpdateMap broadcast, listening from Start until the object is destroyed.
 */
using UnityEngine;

public class WorldsLockController : MonoBehaviour
{
    public Sprite m_UnlockSprite;
    public Sprite m_LockedSprite;
    public int m_WordIndex;

    /// <summary>
    /// Cached in OnEnable, which Unity runs before Start, so it is set before any refresh.
    /// </summary>
    SpriteRenderer m_SR;

    void OnLevelUnLock()
    {
        // For example, index 3 with world3MaxUnlockedLevel 0 gets the locked sprite, and 1 or more
        // gets the unlocked one. An index outside 1–7 leaves the sprite as it was.
        switch (m_WordIndex)
        {
            case 1:
                if (GameManager.getInstance.world1MaxUnlockedLevel >= 1)
                {
                    m_SR.sprite = m_UnlockSprite;
                }
                else
                {
                    m_SR.sprite = m_LockedSprite;
                }
                break;
            case 2:

                if (GameManager.getInstance.world2MaxUnlockedLevel >= 1)
                {
                    m_SR.sprite = m_UnlockSprite;
                }
                else
                {
                    m_SR.sprite = m_LockedSprite;
                }
                break;
            case 3:

                if (GameManager.getInstance.world3MaxUnlockedLevel >= 1)
                {
                    m_SR.sprite = m_UnlockSprite;
                }
                else
                {
                    m_SR.sprite = m_LockedSprite;
                }
                break;
            case 4:

                if (GameManager.getInstance.world4MaxUnlockedLevel >= 1)
                {
                    m_SR.sprite = m_UnlockSprite;
                }
                else
                {
                    m_SR.sprite = m_LockedSprite;
                }
                break;
            case 5:

                if (GameManager.getInstance.world5MaxUnlockedLevel >= 1)
                {
                    m_SR.sprite = m_UnlockSprite;
                }
                else
                {
                    m_SR.sprite = m_LockedSprite;
                }
                break;
            case 6:

                if (GameManager.getInstance.world6MaxUnlockedLevel >= 1)
                {
                    m_SR.sprite = m_UnlockSprite;
                }
                else
                {
                    m_SR.sprite = m_LockedSprite;
                }
                break;
            case 7:

                if (GameManager.getInstance.world7MaxUnlockedLevel >= 1)
                {
                    m_SR.sprite = m_UnlockSprite;
                }
                else
                {
                    m_SR.sprite = m_LockedSprite;
                }
                break;
        }
    }

    void OnEnable()
    {
        m_SR = GetComponent<SpriteRenderer>();

        OnLevelUnLock();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Only OnDestroy removes this listener, so it stays registered while the object is
        // disabled and broadcasts still refresh the sprite then.
        Messager.AddListener(GameEvent.UpdateMap, OnLevelUnLock);
        OnLevelUnLock();
        

    }

    void OnDestroy()
    {
        // Pairs with the AddListener call in Start.
        Messager.RemoveListener(GameEvent.UpdateMap, OnLevelUnLock);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
