/*
 * Applies the language's font and material to the first TextMesh on this object or its children,
 * sets text_color, and translates its text when ReloadText is set.
 */
using UnityEngine;

public class i18nChangeTextMesh : MonoBehaviour {
    
    public Color text_color;
    public bool ReloadText = true;
    
	// Use this for initialization
	void Start () {
        TextMesh textMesh = GetComponentInChildren<TextMesh>();
        textMesh.font = TextManager.GetDefaultFont(textMesh.font);
        textMesh.renderer.material = TextManager.GetDefaultFontMat(textMesh.renderer.material);
        textMesh.renderer.material.color = text_color;

        if(ReloadText)
            textMesh.text = TextManager.GetText(textMesh.text);

	}
	
	// Update is called once per frame
	void Update () {
	}
}
