/*
 * Chooses a language in Awake and passes its name to TextManager, TextureLang and TextLang before
 * their Start methods read it. The device language is kept only if useSystemLang is set and it
 * appears in AdicionalLanguages; otherwise the default applies.
 */
using UnityEngine;

public class AutoLanguage : MonoBehaviour {
    public SystemLanguage defaultLang;
	public SystemLanguage[] AdicionalLanguages;
    
    public bool useSystemLang;
    
    public bool debugLang;
    public SystemLanguage forceLanguage = SystemLanguage.Unknown;
    
	// Use this for initialization
	void Awake () {
        TextManager.setDebug(debugLang);
        
        SystemLanguage deviceLang;
        
        if(useSystemLang)
            deviceLang = Application.systemLanguage;
        else
            deviceLang = defaultLang;
		
        //Check if the system language isn't listed
		if(useSystemLang && deviceLang != defaultLang) {
			bool found = false;

			foreach(SystemLanguage lang in AdicionalLanguages)
				if(deviceLang == lang)
					found = true;

			if(!found){
				
                Debug.Log("System Language ("+deviceLang+") not Available, using default ("+defaultLang+")");
			
				deviceLang = defaultLang;
			}
		}
         
        // A forced language wins unless it is Unknown or the default; choosing the default loads
        // nothing, so the untranslated text and textures stay.
        if(forceLanguage != defaultLang && forceLanguage != SystemLanguage.Unknown){
            TextManager.LoadLanguage(forceLanguage.ToString());
			TextureLang.setLanguage(forceLanguage.ToString());
			TextLang.setLanguage(forceLanguage.ToString());
        }else if(deviceLang != defaultLang){
            TextManager.LoadLanguage(deviceLang.ToString());
			TextureLang.setLanguage(deviceLang.ToString());
			TextLang.setLanguage(deviceLang.ToString());
        }

	}
	
}
