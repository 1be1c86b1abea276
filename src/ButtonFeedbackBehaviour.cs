/*
 * On release, opens a prefilled feedback mail with the OS and device model appended, or shows an
 * alert when no mail account is configured.
 */
using UnityEngine;

public class ButtonFeedbackBehaviour : MonoBehaviour 
{
	void OnTouchExit()
	{
		string email = "feedback@studio.example";
		string subject = "Feedback - Dragon Raid";
		string body = "Leave your comment here: " + "\n\n";                         
		string extra = "\n" + "---------------------------------------" + "\n" +
                         "Version " + "\n" +
                         SystemInfo.operatingSystem + "\n" +
                       SystemInfo.deviceModel;
		
		if(EtceteraBindingZalvedor.isEmailAvailable()){
			EtceteraBindingZalvedor.showMailComposer(email, subject, body + extra, false);
			Debug.Log("composing feedback mail");
		} else {
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Mail not available",
				"Configure your email account to send the message:\n\nSettings > Mail, Contacts, Calendars > Accounts", "OK");
			Debug.Log("mail not available");
		}
	}
	
	/// <summary>
	/// Called back by the mail plugin; only the exact result "Sent" logs a feedback event, so
	/// cancelled or failed mails are not counted.
	/// </summary>
	void mailComposerFinishedEvent(string result){
		Debug.Log("mailComposerFinished : " + result);
		if(result == "Sent") {
			LogEvents.logFeedbackSent();
		}
	}
}
