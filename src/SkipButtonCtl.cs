using UnityEngine;

public class SkipButtonCtl : MonoBehaviour
{
    [SerializeField] private GameObject m_Ads;

    void OnEnable()
    {
        // In try mode the button hides itself on every enable.
        if(UnityCallSDK.bTryMode)
        {
            this.gameObject.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        int skipNums = PlayerPrefs.GetInt(PlayerPrefsIDS.FreeSkipLevelNum);
        // The ad marker shows when at least one free skip is stored; read once in Start.
        if (skipNums >= 1)
        {
            m_Ads.SetActive(true);
        }
        else
        {
            m_Ads.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
