/*
 * Fades the CanvasGroup on this object to zero alpha over about `seconds`, then deactivates the
 * object and removes this component. Without a CanvasGroup the component only removes itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Vectrosity;

[System.Serializable]
public class GUIFadeOut : MonoBehaviour
{
    public float seconds = 0.1f;
    private CanvasGroup fadeCanvasGroup;
    public virtual void Start()
    {
        fadeCanvasGroup = (CanvasGroup)gameObject.GetComponent(typeof(CanvasGroup));
        if (fadeCanvasGroup)
            StartCoroutine(fadeOutRoutine());
        else
            Destroy(this);
    }
    public virtual IEnumerator fadeOutRoutine()
    {
        float wait = 0.01f;
        // Alpha drops by inc every wait seconds: with seconds at 0.1, inc is 0.1, so ten steps
        // take alpha from 1 to 0, and frame timing can make each wait longer.
        float inc = wait / seconds;
        while (fadeCanvasGroup.alpha > 0)
        {
            fadeCanvasGroup.alpha = fadeCanvasGroup.alpha - inc;
            if (!(fadeCanvasGroup.alpha >= 0))
                fadeCanvasGroup.alpha = 0;
            yield return new WaitForSeconds(wait);
        }
        gameObject.SetActive(false);
        DestroyImmediate(this);
    }
    #pragma warning disable 1591
    public virtual void Main() { }
    #pragma warning restore 1591
}
