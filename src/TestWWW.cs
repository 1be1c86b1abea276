/*
 * Downloads the text at url in a Start coroutine and shows it on this object's TextMesh, or
 * "Error!" on failure.
 */
using UnityEngine;
using System.Collections;

public class TestWWW : MonoBehaviour {

	public string url = "http://demo.example/DragonRaid/test.txt";

	IEnumerator Start () {
		TextMesh label = GetComponent<TextMesh>();
		
		WWW www = new WWW(url);
		
		yield return www;

		if (www.isDone && string.IsNullOrEmpty(www.error)) {
			label.text = www.text;
		} else {
			label.text = "Error!";
		}
	}
	
	void Update () {
	
	}
} 
