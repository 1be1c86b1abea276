/*
 * Caches the more-games ad page when the scene starts and shows it from ButtonTapped. With no
 * network, the warning is enabled instead.
 */
using UnityEngine;

public class ChartBoostShowMoreGames : MonoBehaviour {
    public NoInternetWarningButton NoInternetAccessMessage;

	// Use this for initialization
	void Start () {
		Debug.Log("Caching MoreGames from ChartBoost");
        ChartBoostBindingZalvedor.cacheMoreApps();
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ButtonTapped()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetAccessMessage.enable();
        }
        else
        {
            Debug.Log("Show MoreGames from ChartBoost");
            ChartBoostBindingZalvedor.showMoreApps();
            // The object is destroyed after the page is shown, so this button works for one tap
            // only.
            Destroy(this.gameObject);
        }
    }
}
