/*
 * Pulses the object's scale between (m_XMax, m_YMax) and (m_XMin, m_YMin) in a coroutine, taking
 * 0.3 s each way, for as long as the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TweenEffect1 : MonoBehaviour
{
    public float m_XMax;
    public float m_XMin;
    public float m_YMax;
    public float m_YMin;
    void OnEnable()
    {
        // Started by name so that OnDisable can stop it by the same name.
        this.StartCoroutine("DoTweenEffect");
    }

    void TweenBig()
    {
        transform.DOScale(0.7f, 0.5f).SetUpdate(true).OnComplete(TweenSmall);
    }

    IEnumerator DoTweenEffect()
    {
        while (true)
        {
            transform.DOScaleX(m_XMax, 0.3f);
            transform.DOScaleY(m_YMax, 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOScaleY(m_YMin, 0.3f);
            transform.DOScaleX(m_XMin, 0.3f);
            yield return new WaitForSeconds(0.3f);
        }
    }

    void TweenSmall()
    {
        transform.DOScale(1, 0.5f).SetUpdate(true).OnComplete(TweenBig);
    }

    void OnDisable()
    {
        this.StopCoroutine("DoTweenEffect");
        transform.DOKill();
        // Stopping the loop can leave a tween midway, so running tweens are killed and the scale
        // is set to the minimum, with z at 1.
        transform.localScale = new Vector3(m_XMin,m_YMin,1);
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
