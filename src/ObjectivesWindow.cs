/*
 * Message panel that shows each objective's prompt and triggers tutorial hints. Opening attaches
 * it to the main camera at local (0,0,1) and, from the second open on, animates its scale and
 * alpha up over 0.5. Closing detaches it, animates both down to zero and may show a
 * TutorialManager step chosen by GameManager.levelToLoad and words in the last message. The close
 * button appears only after the 2000 timer set in Start fires. While shown, touches close it only
 * through a hit on the object named MYCloseTips.
 */
using System;
using TMPro;
using UnityEngine;

public class ObjectivesWindow : CustomMonoBehaviour
{
	public TextMeshPro text;
	public TipWindow tipWindow;
	private ScaleModifier3D scaleModifier;
	private AlphaModifier alphaModifier;
	private Vector3 tempPosition;
	private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Counts opens; the first open skips hiding the tip and the grow animation.
    /// </summary>
    private int timesRunned = 0;

    [SerializeField]
    private GameObject m_CloseButton;
    uint timer;
	void Awake()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		// The modifiers are built here but only take effect once open or close registers them.
		scaleModifier = new ScaleModifier3D(this.transform, 0.3f, 0f, 1f);
		alphaModifier = new AlphaModifier(this.spriteRenderer, 0.3f, 0f, 1f);
		this.tempPosition = this.transform.position;
        m_CloseButton.SetActive(false);
	}
    private void Start()
    {
        timer = TimerScheduler.AddTimer(2000, 0, ShowButton);
    }
    private void ShowButton()
    {
        TimerScheduler.RemoveTimer(timer);
        m_CloseButton.SetActive(true);
        UnityCallSDK.Instance.TipsAd();
    }
    private string message;
    void Update()
	{
		this.updateModifiers();
	}       

	public void displayMessage(string message)
	{
		this.text.text = message;
        this.message = message;
        this.open();
    }

    /// <summary>
    /// Starts true to match the window being visible before the first open.
    /// </summary>
    bool displayed = true;

    /// <summary>
    /// While shown, each touch in its Began phase is raycast at its world point, and only a hit on
    /// MYCloseTips closes the window, and only once the close button is visible. While hidden, any
    /// call hides the tutorial instead.
    /// </summary>
    public void handleOnSceneTouch()
    {
        if (displayed)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                
                //获取点击的位置
                var touchWorldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                //创建一个对象模拟不同手指位置(Vector2比Vector3更适合鼠标或者手指的点击位置)
                Vector2 touchPos = new Vector2(touchWorldPos.x, touchWorldPos.y);
                Vector2 direction = Vector2.zero;

                //申明一个点击射线的对象
                RaycastHit2D hit = Physics2D.Raycast(touchPos, direction);//模拟手指位置，发送射线
                Touch touch = Input.GetTouch(i);
                //检测手指有沒有开始触摸
                if (touch.phase == TouchPhase.Began)
                {
                    //碰到碰撞器，并且射线可以直接打到对象，返回碰撞体的大小(模拟手指或鼠标可以触发碰撞器)
                    if (hit.transform != null && Physics2D.Raycast(hit.transform.position, hit.transform.forward))
                    {
                        string objectName = hit.transform.gameObject.name;
                        if (objectName == "MYCloseTips")
                        {
                            if (this.m_CloseButton.activeSelf)
                            {
                                this.close();
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (TutorialManager.Instance)
            {
                TutorialManager.Instance.HideTutorial(false);
            }

        }

    }

    private void open()
    {
        if(timesRunned > 0)
            tipWindow.hideTipIfShown();
        
		this.clearModifiers();
		// Parenting the panel to the camera keeps it fixed on screen while the camera moves.
		this.transform.parent = Camera.main.transform;
		this.setPosition(0f, 0f);
        if (timesRunned > 0)
        {
            // Animates from the current scale and alpha rather than from zero, so reopening during
            // a close continues from where it is.
            this.scaleModifier.reset(0.5f, this.transform.localScale.x, 1f);
            this.alphaModifier.reset(0.5f, this.spriteRenderer.color.a, 1f);
            this.registerModifier(this.alphaModifier);
            this.registerModifier(this.scaleModifier);
        }

        this.displayed = true;
        timesRunned++;

        // This static flag is set while the window is open and cleared by close.
        UnityCallSDK.bShowMask = true;
    }

	private void close()
	{
        UnityCallSDK.bShowMask = false;

		this.clearModifiers();
        this.transform.parent = null;
		// Shrinks and fades from the current values to zero over 0.5, then the panel stays
		// detached until the next open.
		this.scaleModifier.reset(0.5f, this.transform.localScale.x, 0f);
		this.alphaModifier.reset(0.5f, this.spriteRenderer.color.a, 0f);
		this.registerModifier(this.alphaModifier);
		this.registerModifier(this.scaleModifier);
        this.displayed = false;
        Debug.Log("my专属测试log------" + message);

        // Levels "1" and "2" always show their hint. Levels "3", "4", "6" and "7" show one only
        // when the closed message contains the listed substring, and any other level shows none.
        switch (GameManager.getInstance.levelToLoad)
        {
            case "1":
                TutorialManager.Instance.ShowTutorial(TutorialStep.Move, "点击左下角方向键\n控制卡车移动", "");
                break;
            case "2":
                TutorialManager.Instance.ShowTutorial(TutorialStep.AdjustRight, "在右下角调整铲车角度，\n将石头平整填入坑中", "");
                break;
            case "3":
                if(this.message.Contains("黄色的洞里"))
                    TutorialManager.Instance.ShowTutorial(TutorialStep.AdjustLeft, "点击左侧长条将卡车内\n的货物倾倒出去", "");
                break;
            case "4":
                if (this.message.Contains("火焰"))
                    TutorialManager.Instance.ShowTutorial(TutorialStep.AdjustLeft, "点击此处调整水枪角度", "5_1");
                break;
            case "6":
                if (this.message.Contains("填满"))
                    TutorialManager.Instance.ShowTutorial(TutorialStep.Catch, "按住此按钮倾倒水泥", "");
                break;
            case "7":
                if (this.message.Contains("翻斗车"))
                    TutorialManager.Instance.ShowTutorial(TutorialStep.AdjustLeft, "点击这里调整\n车厢高度", "");
                break;
            case "8":
                break;
            case "10":
                break;
            default:
                break;
        }
    }

	public void handleShow()
	{
		if (this.displayed)
		{
			this.close();
		}
		else
		{
			this.open();
		}
	}

	/// <summary>
	/// The z of 1 places the panel one unit along the camera's forward axis, since it is parented
	/// to the camera.
	/// </summary>
	private void setPosition(float x, float y)
	{
		this.tempPosition.x = x;
		this.tempPosition.y = y;
		this.tempPosition.z = 1f;
		this.transform.localPosition = this.tempPosition;
	}

    public void setActive(bool act)
    {
		gameObject.SetActive(act);
    }
}
