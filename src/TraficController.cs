/*
 * Shows a page centered on the main camera with just one of its Trafics children visible, chosen
 * by the current level.
 */
using UnityEngine;

public class TraficController : MonoBehaviour
{
    public static TraficController Instance;

    public GameObject m_TraficPage;
     public Transform[] Trafics;

    void Awake()
    {
        Instance = this;
    }

    public void ShowTraficWindow(int currentlevel)
    {
        Debug.LogError("my专属测试log------当前关卡：" + currentlevel);
        // Keeps the camera's x and y but sets z to -6.
        m_TraficPage.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,-6);
        m_TraficPage.SetActive(true);
        for(int i=0;i< Trafics.Length; i++)
        {
            // Levels are 1-based: level 1 shows Trafics[0], and a level outside 1 to
            // Trafics.Length hides them all.
            if(i == currentlevel - 1)
            {
                Trafics[i].gameObject.SetActive(true);
            }
            else
            {
                Trafics[i].gameObject.SetActive(false);
            }
        }
    }

    public void HideTraficWindow()
    {
        m_TraficPage.SetActive(false);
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
