/*
 * Shows the skip-level page, unless a tutorial is showing or the SDK is in try mode, and reveals
 * its close button after a delay. Skipping or closing hides the page and broadcasts SkipThisLevel
 * or SkipClose for listeners.
 */
using UnityEngine;

public class SkipPagManager : MonoBehaviour
{
    public static SkipPagManager Instance;

    [SerializeField] private GameObject m_Page;
    [SerializeField] private GameObject m_ClosePage;
    [SerializeField] private GameObject m_VideoIcon;

    private uint mCloseTimer = 0;
    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        
    }

    void DelayToShowCloseButton()
    {
        TimerScheduler.RemoveTimer(mCloseTimer);
        m_ClosePage.SetActive(true);

        UnityCallSDK.Instance.SkipPageAd();
    }


    public void ShowSkipPage()
    {
        // In these cases the page is not shown, but Close still broadcasts SkipClose, so listeners
        // carry on as after a normal close.
        if(TutorialManager.Instance.CheckTutorialShow() || UnityCallSDK.bTryMode)
        {
            Close();
            return;
        }
        int skipNums = PlayerPrefs.GetInt(PlayerPrefsIDS.FreeSkipLevelNum);
        // The video icon appears only when at least one free skip is stored.
        if (skipNums >= 1)
        {
            m_VideoIcon.SetActive(true);
        }
        else
        {
            m_VideoIcon.SetActive(false);
        }
        m_Page.SetActive(true);
        m_ClosePage.SetActive(false);
        // The close button shows after 2000 ms, as on the sibling pages.
        mCloseTimer = TimerScheduler.AddTimer(2000, 0, DelayToShowCloseButton);
    }


    public void Close()
    {
        m_Page.SetActive(false);
        Messager.Broadcast(GameEvent.SkipClose);
    }

    public void SkipThisLevel()
    {

        Messager.Broadcast(GameEvent.SkipThisLevel);
        m_Page.SetActive(false);


    }




    // Update is called once per frame
    void Update()
    {
        
    }
}
