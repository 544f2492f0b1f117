/*
 * Shows a city resource page whose close button appears only after a scheduler timer fires, and
 * grants 2000 gold when the SDK video callback runs. ShowCloseButton and CloseResPage share the
 * timer id, with 0 meaning no timer is pending.
 */
using UnityEngine;

public class CityResPageController : MonoBehaviour
{
    public static CityResPageController Instance;

    [SerializeField]
    private GameObject CityResPage;
    [SerializeField]
    private GameObject m_CloseButton;

    private uint closebuttonTimer = 0;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }


    public void OpenResPage()
    {
        CityResPage.SetActive(true);

        m_CloseButton.SetActive(false);
        // A delay of 2000 is passed to TimerScheduler, and the returned id is kept so that closing
        // early can cancel it.
        closebuttonTimer = TimerScheduler.AddTimer(2000, 0, ShowCloseButton);
    }

    private void ShowCloseButton()
    {
        TimerScheduler.RemoveTimer(closebuttonTimer);
        closebuttonTimer = 0;

        m_CloseButton.SetActive(true);

        UnityCallSDK.Instance.CityPageAd();
    }

    public void CloseResPage()
    {
        if(closebuttonTimer != 0)
        {
            TimerScheduler.RemoveTimer(closebuttonTimer);
            closebuttonTimer = 0;
        }
        CityResPage.SetActive(false);
    }


    public void GetCityRes()
    {
        // The reward is granted only inside the SDK callback: for example, 500 stored gold becomes
        // 2500, then the page closes and the map is reopened.
        UnityCallSDK.Instance.VideoGetCityResource(delegate ()
        {
            int coin = PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount);
            PlayerPrefs.SetInt(PlayerPrefsIDS.GoldCount,coin + 2000);
            DialogMgr._Instance.ShowDialog("领取成功，金币+2000");
            CloseResPage();

            Messager.Broadcast(GameEvent.OpenMap);
        });
    }




    // Update is called once per frame
    void Update()
    {
        
    }
}
