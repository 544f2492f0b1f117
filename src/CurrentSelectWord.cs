/*
 * Highlights a world's selection marker when the last selected level, read from PlayerPrefs, falls
 * in that world's level range. Each instance checks only its own m_WorldIndex.
 */
using UnityEngine;

public class CurrentSelectWord : MonoBehaviour
{
    [SerializeField] private GameObject m_Selected;
    [SerializeField] private int m_WorldIndex = 0;
    // Start is called before the first frame update
    void Start()
    {
        // The marker starts hidden, so a level outside every range leaves it off.
        m_Selected.SetActive(false);

        // Worlds 1 to 6 take blocks of 24 levels: below 25 is world 1, 25–48 is world 2, and so
        // on. For example, level 60 lies in 49–72, so only world 3 shows its marker.
        int selectLevel = PlayerPrefs.GetInt(PlayerPrefsIDS.LastSelectLevel);

        if (selectLevel < 25)
        {
            if (m_WorldIndex == 1)
            {
                m_Selected.SetActive(true);
            }
        }
        else if (selectLevel >= 25 && selectLevel < 49)
        {
            if (m_WorldIndex == 2)
            {
                m_Selected.SetActive(true);
            }
        }
        else if (selectLevel >= 49 && selectLevel < 73)
        {
            if (m_WorldIndex == 3)
            {
                m_Selected.SetActive(true);
            }
        }
        else if (selectLevel >= 73 && selectLevel < 97)
        {
            if (m_WorldIndex == 4)
            {
                m_Selected.SetActive(true);
            }
        }
        else if (selectLevel >= 97 && selectLevel < 121)
        {
            if (m_WorldIndex == 5)
            {
                m_Selected.SetActive(true);
            }
        }
        //第六关间隔一格
        else if (selectLevel >= 121 && selectLevel < 145)
        {
            if (m_WorldIndex == 6)
            {
                m_Selected.SetActive(true);
            }
        }
        else if (selectLevel >= 146 && selectLevel < 169)
        {
            if (m_WorldIndex == 7)
            {
                m_Selected.SetActive(true);
            }
        }
        else if(selectLevel > 1000)
        {
            if(m_WorldIndex == 8)
            {
                m_Selected.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
