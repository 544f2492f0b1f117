using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class TweenEffect : MonoBehaviour
{
    void OnEnable()
    {
        TweenBig();
    }

    void TweenBig()
    {
        // Unscaled time via SetUpdate(true), so it keeps pulsing while paused; the two callbacks
        // loop forever between 1.1 and 1.
        transform.DOScale(1.1f, 0.3f).SetUpdate(true).OnComplete(TweenSmall);
    }

    void TweenSmall()
    {
        transform.DOScale(1, 0.3f).SetUpdate(true).OnComplete(TweenBig);
    }

    IEnumerator DoTweenEffect()
    {
        while(true)
        {
            transform.DOScale(1.1f, 0.3f).SetUpdate(true);
            yield return new WaitForSeconds(0.3f);
            transform.DOScale(1, 0.3f).SetUpdate(true);
            yield return new WaitForSeconds(0.3f);
        }
    }
    void OnDisable()
    {
        // Stops the pulse chain, so enabling again starts only one, and restores scale after a
        // pulse is cut off midway.
        transform.DOKill();
        transform.localScale = Vector3.one;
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
