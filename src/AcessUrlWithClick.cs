/*
 * Opens a store page when tapped. Start chooses urlGooglePlay or urlAppStore from the build
 * platform. OnTap then shows the no-internet warning, or logs the click and opens that URL.
 */
using UnityEngine;

public class AcessUrlWithClick : MonoBehaviour {
	
	private string url;
	public string urlAppStore;
	public string urlGooglePlay;
	
	private PlataformTarget plataformForBuild;

    public NoInternetWarningButton NoInternetMessage;
	
	// Use this for initialization
	void Start () {
		plataformForBuild = PlataformManager.getPlataformTarget();
		switch (plataformForBuild){
		case PlataformTarget.ANDROID: url = urlGooglePlay;
			break;
		case PlataformTarget.IOS: url = urlAppStore;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// When there is no network, only the warning appears and nothing is logged or opened.
	/// </summary>
	void OnTap(){
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetMessage.enable();
        }
        else
        {
            LogEvents.logMoreGamesCowboyClicked();
            Application.OpenURL(url);
        }
	}
}
