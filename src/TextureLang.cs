/*
 * At Start, replaces the main texture with Languages/<language>/<texture name> from Resources if a
 * language was set and that resource exists; setLanguage must run first, as AutoLanguage does in
 * Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class TextureLang : MonoBehaviour {

	public static string language = null;
	
	public static void setLanguage(string lang){
		language = lang;
	}
	
	// Use this for initialization
	void Start () {
		
		if(language != null){
			
			Texture2D tex = renderer.material.mainTexture as Texture2D;
			
			if(tex != null){
				string path = "Languages/" + language+"/"+tex.name ;
                Texture localizedTexture = (Texture)Resources.Load(path, typeof(Texture));
                if(localizedTexture != null)
                    renderer.material.mainTexture = localizedTexture;
			}
		}
		
		
	}
	
}
