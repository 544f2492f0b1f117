/*
 * Wobbles the object about its local z axis with DOTween, in a loop started on enable and stopped
 * on disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class RotateEffect : MonoBehaviour
{
    void OnEnable()
    {
        this.StartCoroutine("TweenRotate");
    }

    IEnumerator TweenRotate()
    {       
        // Each cycle tilts to -10°, swings to 10° and returns to 0 over 0.4 s, then rests 2 s, so
        // one loop takes 2.4 s.
        while (true)
        {
            transform.DOLocalRotate(new Vector3(0.0f, 0.0f, -10), 0.1f);
            yield return new WaitForSeconds(0.1f);
            transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 10), 0.2f);
            yield return new WaitForSeconds(0.2f);
            transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 0),0.1f);
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(2f);
        }

    }

    void OnDisable()
    {
        this.StopCoroutine("TweenRotate");
    }

}
