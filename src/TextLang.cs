/*
 * Translates a TextMesh or GUIText on this object at Start, using its current text as the key, and
 * applies the language's font and material; language is stored by setLanguage but not read here.
 */
using UnityEngine;

public class TextLang : MonoBehaviour {
	public static string language = null;
	
	public static void setLanguage(string lang){
		language = lang;
	}
	
	// Use this for initialization
	void Start () {
		
		TextMesh textMesh = this.GetComponent<TextMesh>();
		
		if(textMesh != null){
            textMesh.text = TextManager.GetText(textMesh.text);
            textMesh.font = TextManager.GetDefaultFont(textMesh.font);
            textMesh.renderer.material = TextManager.GetDefaultFontMat(textMesh.renderer.material);
        }
		
		if(guiText != null){
            guiText.text = TextManager.GetText(guiText.text);
            guiText.font = TextManager.GetDefaultFont(guiText.font);
            guiText.material = TextManager.GetDefaultFontMat(guiText.material);
        }
	}
}
