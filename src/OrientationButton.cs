/*
 * Options button that toggles the stored screen orientation. It shows a matching label plus a help
 * line about microphone position, and both texts pass through TextManager.
 */
using UnityEngine;

public class OrientationButton : MonoBehaviour
{
	public TextMesh                             OrientationHelpText;
	public string                               PortraitText = "For devices with\\nmicrophone on top.";
	public string                               InverseText = "For devices with bottom\\nmicrophone.";

	// Use this for initialization
	void Start () {
		// Both the button label and the separate help text get the default font and material
		// before any text is set.
		TextMesh text = GetComponentInChildren<TextMesh>();
		text.font = TextManager.GetDefaultFont(text.font);
		text.renderer.material = TextManager.GetDefaultFontMat(text.renderer.material);
		OrientationHelpText.font = TextManager.GetDefaultFont(OrientationHelpText.font);
		OrientationHelpText.renderer.material = TextManager.GetDefaultFontMat(OrientationHelpText.renderer.material);
		UpdateLabel();
	}
	
	void OnTap()
	{
		Options.toggleOrientation();
		UpdateLabel();
	}
	
	private void UpdateLabel()
	{
		TextMesh text = GetComponentInChildren<TextMesh>();
		ScreenOrientation orientation = Options.getOrientation();
		
		// Any orientation other than Portrait, not just upside down, falls to the second branch.
		if (orientation == ScreenOrientation.Portrait)
		{
			text.text = TextManager.GetText("Portrait");
			OrientationHelpText.text = TextManager.GetText(PortraitText);
		}
		else
		{
			text.text = TextManager.GetText("Upside Down");
			OrientationHelpText.text = TextManager.GetText(InverseText);			
		}
	}

}
