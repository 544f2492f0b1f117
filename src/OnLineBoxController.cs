using UnityEngine;

/// <summary>
/// The online reward box the map shows on start.
/// </summary>
public class OnLineBoxController : MonoBehaviour
{
    public static OnLineBoxController Instance;

    [SerializeField] private GameObject m_OnLineBox;
    [SerializeField] private OnLineBoxPageFather m_PageFather;

    void Awake()
    {
        Instance = this;
    }

    public void ShowOnLineBox()
    {
        m_OnLineBox.SetActive(true);
        m_PageFather.ShowGold(0);
    }
}
