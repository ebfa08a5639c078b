/*
 * Fades this object's CanvasGroup from transparent to opaque over roughly `seconds` seconds, then
 * removes this component; if there is no CanvasGroup, it removes itself at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class GUIFadeIn : MonoBehaviour {
	public float seconds = .1f;

	private CanvasGroup fadeCanvasGroup;

	public virtual void Start() {
		gameObject.SetActive(true);
		fadeCanvasGroup = gameObject.GetComponent(typeof(CanvasGroup)) as CanvasGroup;
		if (fadeCanvasGroup) {
			fadeCanvasGroup.alpha = 0;
			StartCoroutine(fadeInRoutine());
		}
		else
			DestroyImmediate(this);
	}

	public virtual IEnumerator fadeInRoutine() {
		var wait = .01f;
		// Per-tick alpha step: with the defaults, .01/.1 gives 0.1, so about ten ticks.
		var inc = wait/seconds;
		while (fadeCanvasGroup.alpha < 1) {
			fadeCanvasGroup.alpha += inc;
			if (fadeCanvasGroup.alpha > 1) fadeCanvasGroup.alpha = 1;
			yield return new WaitForSeconds(wait);
		}
		// Only this component is destroyed; the GameObject stays visible.
		DestroyImmediate(this);
	}
}
