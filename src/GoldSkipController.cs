/*
 * Runs the level-skip dialog, which has a base page, a success page and a failure page under one
 * parent; m_CurrentEnum tracks which page is showing. The next level of the current world is
 * unlocked either by an SDK unlock callback or by paying 3000 gold. The unlock is written both to
 * GameManager and to PlayerPrefs. ShowSkipBase must run before SkipLevel or BuyNextLevel, because
 * it is where gameManager is fetched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoldSkipController : MonoBehaviour
{
    public static GoldSkipController Instance;

    [SerializeField]
    private GameObject m_SkipFather;
    [SerializeField]
    private GameObject m_SkipBase;
    [SerializeField]
    private GameObject m_SkipSucceed;
    [SerializeField]
    private GameObject m_SkipFaild;
    [SerializeField]
    private GameObject m_btnYes;

    /// <summary>
    /// Records which of the three pages is showing; SkipLevel's callback branches on it.
    /// </summary>
    private SkipEnum m_CurrentEnum;


    private GameManager gameManager;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowSkipBase()
    {
        m_SkipFather.SetActive(true);

        m_SkipBase.SetActive(true);
        m_SkipSucceed.SetActive(false);
        m_SkipFaild.SetActive(false);

        m_CurrentEnum = SkipEnum.SkipBase;


        // The confirm button is hidden, and DelayShowButton is invoked one second later to show it
        // and request the page ad.
        m_btnYes.SetActive(false);
        Invoke("DelayShowButton", 1);

        gameManager = GameManager.getInstance;
    }

    private void DelayShowButton()
    {
        m_btnYes.SetActive(true);

        UnityCallSDK.Instance.GoldSkipPageAd();
    }

    private void ShowSkipSucceed()
    {
        m_SkipFather.SetActive(true);

        m_SkipBase.SetActive(false);
        m_SkipSucceed.SetActive(true);
        m_SkipFaild.SetActive(false);

        m_CurrentEnum = SkipEnum.SkipSucceed;
    }

    private void ShowSkipFaild()
    {
        m_SkipFather.SetActive(true);

        m_SkipBase.SetActive(false);
        m_SkipSucceed.SetActive(false);
        m_SkipFaild.SetActive(true);

        m_CurrentEnum = SkipEnum.SkipFaild;
    }

    public void ClosePage()
    {
        m_SkipFather.SetActive(false);

        m_SkipBase.SetActive(false);
        m_SkipSucceed.SetActive(false);
        m_SkipFaild.SetActive(false);
    }




    /// <summary>
    /// The unlock happens inside the SDK callback, and each call unlocks one level first. From the
    /// base or failure page it then moves to the success page. From the success page it broadcasts
    /// OpenMap, closes the dialog and shows a confirmation message.
    /// </summary>
    public void SkipLevel()
    {
         UnityCallSDK.Instance.UnlockNextLevel(delegate ()
         {
             UnLockNextLevel();

             switch (m_CurrentEnum)
             {
                 case SkipEnum.SkipBase:
                     ShowSkipSucceed();
                     break;
                 case SkipEnum.SkipFaild:
                     ShowSkipSucceed();
                     break;
                 case SkipEnum.SkipSucceed:
                     Messager.Broadcast(GameEvent.OpenMap);
                     ClosePage();
                     DialogMgr._Instance.ShowDialog("关卡解锁成功，返回关卡查看");

                     break;
                 default:
                     break;
             }
         });
      
    }

    /// <summary>
    /// Costs 3000 gold from PlayerPrefs. For example, 4500 leaves 1500 and shows the success page,
    /// while 2999 spends nothing and shows the failure page.
    /// </summary>
    public void BuyNextLevel()
    {
        int coin = PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount);

        if(coin >= 3000)
        {
            coin = coin - 3000;
            PlayerPrefs.SetInt(PlayerPrefsIDS.GoldCount, coin);
            UnLockNextLevel();
            ShowSkipSucceed();
        }
        else
        {
            ShowSkipFaild();
        }
    }




    /// <summary>
    /// Raises the max unlocked level of the world in gameManager.worldID by one and saves it under
    /// that world's prefsWorld key. A world id outside 1–7 changes nothing.
    /// </summary>
    private void UnLockNextLevel()
    {
        switch (gameManager.worldID)
        {
            case 1:
                gameManager.world1MaxUnlockedLevel++;
                PlayerPrefs.SetInt("prefsWorld1", gameManager.world1MaxUnlockedLevel);
                break;
            case 2:
                gameManager.world2MaxUnlockedLevel++;
                PlayerPrefs.SetInt("prefsWorld2", gameManager.world2MaxUnlockedLevel);
                break;
            case 3:
                gameManager.world3MaxUnlockedLevel++;
                PlayerPrefs.SetInt("prefsWorld3", gameManager.world3MaxUnlockedLevel);
                break;
            case 4:
                gameManager.world4MaxUnlockedLevel++;
                PlayerPrefs.SetInt("prefsWorld4", gameManager.world4MaxUnlockedLevel);
                break;
            case 5:
                gameManager.world5MaxUnlockedLevel++;
                PlayerPrefs.SetInt("prefsWorld5", gameManager.world5MaxUnlockedLevel);
                break;
            case 6:
                gameManager.world6MaxUnlockedLevel++;
                PlayerPrefs.SetInt("prefsWorld6", gameManager.world6MaxUnlockedLevel);
                break;
            case 7:
                gameManager.world7MaxUnlockedLevel++;
                PlayerPrefs.SetInt("prefsWorld7", gameManager.world7MaxUnlockedLevel);
                break;
            default:
                break;
        }

    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
