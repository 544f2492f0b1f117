/*
 * Shows one-time tutorial overlays: a common panel with tip text, plus at most one step panel.
 * Each tip shows only once ever, because its text is stored as a PlayerPrefs flag. The message
 * field chains steps, so HideTutorial opens the next step named by the message given to
 * ShowTutorial. CheckTutorialShow lets other pages, such as the skip page, hold back while any
 * panel is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;

    [SerializeField]
    private GameObject m_StepMove;

    [SerializeField]
    private GameObject m_StepChange;

    [SerializeField]
    private GameObject m_StepAdjustLeft;

    [SerializeField]
    private GameObject m_StepAdjustRight;

    [SerializeField]
    private GameObject m_StepCatch;

    [SerializeField]
    private GameObject m_CommonTutorial;

    [SerializeField]
    private Text m_TipsTxt;
    [SerializeField]
    private Text m_TipsTxt1;
    [SerializeField]
    private Text m_TipsTxt2;

    /// <summary>
    /// Key of the step to show after the current one is hidden; an empty value ends the chain.
    /// </summary>
    public string message;

    void Awake()
    {
        // Only the first instance to wake becomes Instance; later ones leave it unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
    }



    public void ShowTutorial(TutorialStep step, string tipsMsg ,string message = "")
    {
        // tipsMsg doubles as the PlayerPrefs key, so a given tip text shows only once. On a repeat
        // call nothing changes, including message.
        if (PlayerPrefs.GetInt(tipsMsg, 0) == 1)
        {
            return;
        }
        PlayerPrefs.SetInt(tipsMsg, 1);

        m_CommonTutorial.SetActive(true);

        // None hides every step panel but leaves the common panel on.
        switch (step)
        {
            case TutorialStep.None:
                m_StepMove.SetActive(false);
                m_StepChange.SetActive(false);
                m_StepAdjustLeft.SetActive(false);
                m_StepAdjustRight.SetActive(false);

                m_StepCatch.SetActive(false);
                break;
            case TutorialStep.Move:
                m_StepMove.SetActive(true);
                m_StepChange.SetActive(false);
                m_StepAdjustLeft.SetActive(false);
                m_StepAdjustRight.SetActive(false);

                m_StepCatch.SetActive(false);
                break;
            case TutorialStep.Change:
                m_StepMove.SetActive(false);
                m_StepChange.SetActive(true);
                m_StepAdjustLeft.SetActive(false);
                m_StepAdjustRight.SetActive(false);

                m_StepCatch.SetActive(false);
                break;
            case TutorialStep.AdjustLeft:
                m_StepMove.SetActive(false);
                m_StepChange.SetActive(false);
                m_StepAdjustLeft.SetActive(true);
                m_StepAdjustRight.SetActive(false);

                m_StepCatch.SetActive(false);
                // AdjustLeft and Catch show their step panel without the common panel, switching
                // off the common panel that was turned on above.
                m_CommonTutorial.SetActive(false);
                break;
            case TutorialStep.AdjustRight:
                m_StepMove.SetActive(false);
                m_StepChange.SetActive(false);
                m_StepAdjustLeft.SetActive(false);
                m_StepAdjustRight.SetActive(true);

                m_StepCatch.SetActive(false);
                break;
            case TutorialStep.Catch:
                m_StepMove.SetActive(false);
                m_StepChange.SetActive(false);
                m_StepAdjustLeft.SetActive(false);
                m_StepAdjustRight.SetActive(false);

                m_StepCatch.SetActive(true);
                m_CommonTutorial.SetActive(false);
                break;
        }

        m_TipsTxt.text = tipsMsg;
        m_TipsTxt1.text = tipsMsg;
        m_TipsTxt2.text = tipsMsg;
        this.message = message;
    }


    /// <summary>
    /// 检测是否有教学显示状态
    /// 谨慎使用 请使用每关新教程时 的相关逻辑
    /// </summary>
    public bool CheckTutorialShow()
    {
        if (m_StepMove.activeSelf || m_StepChange.activeSelf || m_StepAdjustLeft.activeSelf || m_StepAdjustRight.activeSelf || m_StepCatch.activeSelf || m_CommonTutorial.activeSelf)
        {
            return true;
        }

        return false;
    }
   
    /// <summary>
    /// 隐藏教程
    /// </summary>
    public void HideTutorial(bool bPauseHide = false)
    {
        m_StepMove.SetActive(false);
        m_StepChange.SetActive(false);
        m_StepAdjustLeft.SetActive(false);
        m_StepAdjustRight.SetActive(false);

        m_StepCatch.SetActive(false);
        m_CommonTutorial.SetActive(false);

        // 如果是暂停情况隐藏教程 就直接返回
        if (bPauseHide)
            return;

        // A pause-hide returns before this point and leaves message intact, so the next normal
        // hide resumes the chain.
        if (!string.IsNullOrEmpty(message))
        {
            // For example, message "3_2" shows AdjustRight with message "3_3". Hiding that shows
            // Catch with an empty message, which ends the chain.
            switch (message)
            {
                case "3_2":
                    ShowTutorial(TutorialStep.AdjustRight, "点击这里调整吊车，\n下方吊钩到货物处", "3_3");
                    break;
                case "3_3":
                    ShowTutorial(TutorialStep.Catch, "随后点击此处抓取/放开货物", "");
                    break;
                case "5_1":
                    ShowTutorial(TutorialStep.Catch, "按住此按钮喷水", "");
                    break;
            }
        }
    }

    /// <summary>
    /// Unlike ShowTutorial, this skips the once-only flag and sets only the first text field.
    /// </summary>
    public void ShowCommonTutorial(string tipsMsg)
    {
        m_CommonTutorial.SetActive(true);
        m_TipsTxt.text = tipsMsg;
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
