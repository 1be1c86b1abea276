using UnityEngine;

/// <summary>
/// Keeps one best score per dragon in PlayerPrefs next to a hash bound to this device. A value
/// whose hash does not match is read as 0.
/// </summary>
public class SaveHighestScore : MonoBehaviour {

	//Use this method to save the highest score

	//Keys
	static string NormalDragonKey = "NormalDragonScore";
	static string NormalDragonHashKey = "NormalDragonScoreC";
    static string WaterDragonKey = "WaterDragonScore";
    static string WaterDragonHashKey = "WaterDragonScoreC";
    

	//Using Phrase
	static string AppSalt = "RiverDragon";

    //GameCenter Leaderboard names
    static string GameCenterNormalDragon = "normaldragon";
    static string GameCenterWaterDragon = "waterdragon";

	//Get the app salt as one string
	static string getAppSalt(){
		string aux = string.Empty;
		string crypto = "TrueColorAlphaBlended";

		// In C# a char plus a char gives an int, so each step appends the decimal sum of two
		// character codes. crypto must be at least as long as AppSalt, or the index goes out of
		// range.
		for(int i = 0; i < AppSalt.Length; i++)
			aux += AppSalt[i]+crypto[i];

		return aux;
		
	}

	/// <summary>
	/// Returns true only when Score beats the verified stored score and was saved. An equal score
	/// returns false.
	/// </summary>
	public static bool setDragonHighscore(DragonsTypes Dragon, int Score){
		Debug.Log("Found this score: "+Score);
		string ScoreKey = string.Empty;
		string ScoreHashKey = string.Empty;

		switch(Dragon){
			case DragonsTypes.NormalDragon:
				ScoreKey = NormalDragonKey;
				ScoreHashKey = NormalDragonHashKey;
				break;
			case DragonsTypes.WaterDragon:
				ScoreKey = WaterDragonKey;
				ScoreHashKey = WaterDragonHashKey;
				break;
		}

		int highestScore = 0;
		string StoredHash = string.Empty;
		string SavedHash = string.Empty;

		// With no saved keys both hashes stay empty and compare equal, so the best score starts at
		// 0.
		if(PlayerPrefs.HasKey(ScoreKey) && PlayerPrefs.HasKey(ScoreHashKey)){
			 highestScore = PlayerPrefs.GetInt(ScoreKey);
			 StoredHash = HashToPlayerPrefs.hashString(mountHashKey(Dragon, highestScore));
			 SavedHash = PlayerPrefs.GetString(ScoreHashKey);
		}

		//Compare the Hash of the highestScore and the stored hash
		//if they're different, let highestSccore == 0;
		if(StoredHash != SavedHash){
			// A mismatched hash is treated as no score, so the next positive score overwrites the
			// stored value.
			highestScore = 0;
		}

		//If the actual Score is higher than the highest score, then save.
		if(Score > highestScore){
		  	//Create the hash
		   	PlayerPrefs.SetInt(ScoreKey, Score);
		   	PlayerPrefs.SetString(ScoreHashKey, HashToPlayerPrefs.hashString(mountHashKey(Dragon, Score)));
		   	PlayerPrefs.Save();
			Debug.Log("Saving score: "+Score);
			return true;
		}

		return false;
	}


	//Genate the hash that will match the key and that way unlock the highest score
	private static string mountHashKey(DragonsTypes Dragon, int Score){
		//iOS Device unique identifier
		string identifier = SystemInfo.deviceUniqueIdentifier;
		//Device modal
		string deviceModel = SystemInfo.deviceModel;
		//Salt tha the Dragon is using
		string chosenDragonKey = string.Empty;
		//Getting the string version of Dragon
		switch(Dragon){
			case DragonsTypes.NormalDragon: chosenDragonKey = "NrmlDragon";
			break;
			case DragonsTypes.WaterDragon: chosenDragonKey = "WterDragon";
			break;

		}
		//Mount the Key
		string aux = "zalveDorHighscoreHashSalt" + Score + getAppSalt() + chosenDragonKey + identifier + deviceModel;
		// Changing any part of this string or its order makes every existing saved score fail its
		// check and read as 0. The device identifier and model are included, so a copied save does
		// not match on a device where they differ.
		return aux;
	}

	public static int getHighestScore(DragonsTypes Dragon){
		
		string ScoreKey = string.Empty;
		string ScoreHashKey = string.Empty;
		
		switch(Dragon){
			case DragonsTypes.NormalDragon:
				ScoreKey = NormalDragonKey;
				ScoreHashKey = NormalDragonHashKey;
				break;
			case DragonsTypes.WaterDragon:
				ScoreKey = WaterDragonKey;
				ScoreHashKey = WaterDragonHashKey;
				break;
		}
		
		//If doesn't have any key, return 0
		//False cases too.
		if(PlayerPrefs.HasKey(ScoreKey) && PlayerPrefs.HasKey(ScoreHashKey)){
			int highestScore = PlayerPrefs.GetInt(ScoreKey);
			string StoredHash = HashToPlayerPrefs.hashString(mountHashKey(Dragon, highestScore));
			string SavedHash = PlayerPrefs.GetString(ScoreHashKey);


			//Compare the Hash of the highestScore and the stored hash
			//if they're different, let highestSccore == 0;
			if(StoredHash != SavedHash)
				highestScore = 0;
			
			return highestScore;
		}

		return 0;
	}
    
    /// <summary>
    /// Both boards are reported every time, including 0 for a dragon with no valid score.
    /// </summary>
    public static void sendHighscoresToGamecenter(){
        
        int highestScoreNormalDragon = SaveHighestScore.getHighestScore(DragonsTypes.NormalDragon);
        int highestScoreWaterDragon = SaveHighestScore.getHighestScore(DragonsTypes.WaterDragon);

        //Send to the Gamecenter to compare with other players record
        GameCenter.ReportScore(highestScoreNormalDragon, GameCenterNormalDragon);
        GameCenter.ReportScore(highestScoreWaterDragon, GameCenterWaterDragon);
    }
    
    //Used to clear the saved highest scores
    public static void clear(){
        // Value and hash keys are removed together, so getHighestScore then returns 0 for both
        // dragons.
        PlayerPrefs.DeleteKey(NormalDragonKey);
		PlayerPrefs.DeleteKey(NormalDragonHashKey);
		PlayerPrefs.DeleteKey(WaterDragonKey);
		PlayerPrefs.DeleteKey(WaterDragonHashKey);
	
        PlayerPrefs.Save();
    }
}
