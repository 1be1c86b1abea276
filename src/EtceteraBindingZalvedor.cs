/*
 * Static front for native alerts, review prompts, a progress indicator and the mail composer,
 * choosing the action from PlataformManager's target on each call. Only Android reaches the
 * Etcetera plugin. The editor logs for some calls, and the iOS branches do nothing.
 */
using UnityEngine;

public class EtceteraBindingZalvedor : MonoBehaviour
{
	public static void showAlertWithTitleMessageAndButton (string title, string message, string buttonTitle)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			EtceteraAndroid.showAlert (title, message, buttonTitle);
			break;
        
		case PlataformTarget.EDITOR:
			// In the editor the alert is only logged as title and message, so the button title
			// never appears there.
			Debug.Log (title + ": " + message);
			break;
		}
	}
    
	public static void askForReview (int launchCount, int hoursBetweenPrompts, string title, string message, string storeURI)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			// Logs the arguments on Android before forwarding, so the values sent to the plugin
			// can be checked in the device log.
			Debug.Log (">>> askForReview(" + launchCount + "," + hoursBetweenPrompts + "," + hoursBetweenPrompts + "," + title + "," + message + "," + storeURI + ")");
			EtceteraAndroid.askForReview (launchCount, hoursBetweenPrompts, hoursBetweenPrompts, title, message, false);
			break;
        
		case PlataformTarget.EDITOR:
			Debug.Log ("CALL ASK FOR REVIEW");
			break;
		}
	}
    
	public static void showActivityView ()
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			// On Android nothing is shown here, while hideActivityView below still dismisses the
			// plugin's progress dialog.
			break;
	        
		case PlataformTarget.EDITOR:
			Debug.Log ("The loading progress is not visible in editor");
			break;
		}
	}
    
	public static void hideActivityView ()
	{
		// There is no editor branch, so in the editor this call is silent.
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			EtceteraAndroid.hideProgressDialog ();
			break;
		}
	}
    
	public static void showMailComposer (string toAddress, string subject, string body, bool isHTML)
	{
		// Callers can check isEmailAvailable first, since only its Android answer leads to a
		// composer here.
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			EtceteraAndroid.showEmailComposer (toAddress, subject, body, isHTML);
			break;
		}
	}
    
	public static bool isEmailAvailable ()
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
	            
			break;
        
		case PlataformTarget.ANDROID:	
			// Android's composer is a system intent, so there is nothing to ask.
			return true;
		}
        
		// iOS and the editor have no mail.
		return false;
        
	}
}
