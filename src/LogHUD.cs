/*
 * Shows a message on a child TextMesh for five seconds, then clears it. Log stops any running
 * LogCo before starting a new one. A newer message therefore restarts the timer instead of being
 * cleared early by an older coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogHUD : MonoBehaviour
{
	private TextMesh text = null;
	void Start()
	{
		text = this.GetComponentInChildren<TextMesh>();
		text.font = TextManager.GetDefaultFont(text.font);
		text.renderer.material = TextManager.GetDefaultFontMat(text.renderer.material);
		text.renderer.material.color = new Color(0f, 32f/255f, 32f/255f, 1f);
	}
	
	public void Log(string logText) {
		StopCoroutine("LogCo");
		StartCoroutine("LogCo", logText);
	}
	
	public IEnumerator LogCo(string logText) {
		text.text = logText;
		float expotime = 5.0f;
 
		yield return new WaitForSeconds(expotime);
		text.text = string.Empty;
	}

}
