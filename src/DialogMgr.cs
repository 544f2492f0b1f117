using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message to the player.
/// </summary>
public class DialogMgr : MonoBehaviour
{
    public static DialogMgr _Instance;

    [SerializeField] private GameObject m_Dialog;
    [SerializeField] private Text m_Text;

    void Awake()
    {
        _Instance = this;
    }

    public void ShowDialog(string text)
    {
        m_Text.text = text;
        m_Dialog.SetActive(true);
    }
}
