/*
 * Shows exactly one of two game-over buttons: the more-games button once the water dragon is
 * bought, and the shop button otherwise. GoToShop and GoToMoreGames each log the choice and then
 * load the configured scene.
 */
using UnityEngine;

public class GameOverButtonShopOrMoreGamesBehavior : MonoBehaviour {

    public string ShopSceneName;
    public string MoreGamesSceneName;

    public GameObject ShopButton;
    public GameObject MoreGamesButton;

	// Use this for initialization
	void Start () {
        // Only null names are reported; the error is logged and Start continues.
        if (ShopSceneName == null || MoreGamesSceneName == null)
        {
            Debug.LogError("Error [GameOverButtonShopOrMoreGamesBehavior]: one or more scene names are not defined.");
        }

        if (ShopButton == null || MoreGamesButton == null)
        {
            Debug.LogError("Error [GameOverButtonShopOrMoreGamesBehavior]: one or more scenes transition buttons are not defined.");
        }

        if (ThemeManager.boughtWaterDragon())
        {
            // SetActiveRecursively also switches every child of the button objects.
            ShopButton.SetActiveRecursively(false);
            MoreGamesButton.SetActiveRecursively(true);
        }
        else
        {
            ShopButton.SetActiveRecursively(true);
            MoreGamesButton.SetActiveRecursively(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GoToShop()
    {
        LogEvents.logGameOverToShop();
        TransitionManager.GoToScene(ShopSceneName);
    }

    public void GoToMoreGames()
    {
        LogEvents.logGameOverToMoreGames();
        TransitionManager.GoToScene(MoreGamesSceneName);
    }
}
