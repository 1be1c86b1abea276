/*
 * Shows the flight tutorial text and tells the Controller object that the game started. On first
 * run the text advances through DragonMoved and DragonFired calls; otherwise a short instruction
 * appears at once. Either way an iTween fade starts after time seconds, lasts fadeTime, and calls
 * Hide, which clears FirstOpenDetector.NeedHelp and destroys the hint.
 */
using UnityEngine;

public class Hint : MonoBehaviour {
    
    public TextMesh helpText;
    public float time = 5;
    public float fadeTime= 1f;
    
    /// <summary>
    /// Set only once GameStarted has been sent; read through AllowStart.
    /// </summary>
    bool allowStart = false;
    
    // Use this for initialization
    void Start () {
        // Font and material are swapped for the language's own before the color is set, since
        // assigning a new material would replace the color.
        helpText.font = TextManager.GetDefaultFont(helpText.font);
        helpText.renderer.material = TextManager.GetDefaultFontMat(helpText.renderer.material);
        helpText.renderer.material.color = new Color(0, 0.12549f, 0.12549f, 1);
        
        if(FirstOpenDetector.NeedHelp)
            helpText.text = TextManager.GetText("Learn to fly:\\nTilt the device\\nto move around");
        else {
            iTween.FadeTo(gameObject, iTween.Hash(
                "alpha", 0f,
                "delay", time,
                "time", fadeTime,
                "oncompletetarget", gameObject,
                "oncomplete", "Hide"));
            
            if (Options.IsMicEnabled ()) {
                helpText.text = TextManager.GetText("Tilt to fly\\nTouch or blow \\nin the mic\\nto fire!");
            } else {
                helpText.text = TextManager.GetText("Tilt to fly\\nTouch the screen\\nto fire!");
            }
        
            // Find needs an object named Controller; DontRequireReceiver lets it lack a
            // GameStarted method.
            GameObject.Find("Controller").SendMessage("GameStarted",SendMessageOptions.DontRequireReceiver);
            allowStart = true;
        }
    }
	
	void Update () {
		
	}
    
    void Hide(){
        FirstOpenDetector.NeedHelp = false;
        Destroy(gameObject);
    }
    
    public bool AllowStart{
        get{
            return allowStart;
        }
    }
    
    public void DragonMoved(){
        if (Options.IsMicEnabled ()) {
            helpText.text = TextManager.GetText ("Good! Now\\nBlow in the mic\\nor touch the\\nscreen to fire!");
        } else {
            helpText.text = TextManager.GetText ("Good!\\nNow touch the\\nscreen to fire!");
        }}
    
    public void DragonFired(){
        iTween.FadeTo(gameObject, iTween.Hash(
                "alpha", 0f,
                "delay", time,
                "time", fadeTime,
                "oncompletetarget", gameObject,
                "oncomplete", "Hide"));
        
        helpText.text = TextManager.GetText("Excellent!\\nNow prepare to\\nAttack!");
        
        GameObject.Find("Controller").SendMessage("GameStarted",SendMessageOptions.DontRequireReceiver);
        allowStart = true;
    }
}
