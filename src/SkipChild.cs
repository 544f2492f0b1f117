/*
 * Hides a close button whenever the object is enabled and shows it after a scheduler timer fires.
 * The timer id is kept so that disabling first can remove it.
 */
using UnityEngine;

public class SkipChild : MonoBehaviour
{
    [SerializeField] private GameObject m_CloseButton;

    private uint closeTimer = 0;
    void OnEnable()
    {
        
            m_CloseButton.SetActive(false);
            closeTimer = TimerScheduler.AddTimer(2000, 0, DelayShowButton);
        
    }

    private void DelayShowButton()
    {
        m_CloseButton.SetActive(true);
        TimerScheduler.RemoveTimer(closeTimer);
        // Zero marks that no timer is pending, so OnDisable skips the removal.
        closeTimer = 0;
    }

    void OnDisable()
    {
        if(closeTimer != 0)
        {
            TimerScheduler.RemoveTimer(closeTimer);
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
