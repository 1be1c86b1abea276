/*
 * Keeps two player settings in PlayerPrefs: whether the microphone is enabled and whether the
 * screen runs portrait or upside-down portrait. Reads fill in a missing key on first use. The
 * toggles read the current value, flip it and write it back.
 */
using UnityEngine;

public class Options {
	// MIC
	private const string MIC_ENABLED_KEY = "MicEnabled";

	private Options() {} // hide constructor
	
	public static bool IsMicEnabled()
    {
        // A missing key is written as 0 first, so the first read on a fresh install returns false
        // and the default of 1 below never applies.
        if (!PlayerPrefs.HasKey(MIC_ENABLED_KEY))
        {
            DisableMic();
        }
		return PlayerPrefs.GetInt(MIC_ENABLED_KEY, 1) == 1;
	}
	
    public static void EnableMic()
    {
        PlayerPrefs.SetInt(MIC_ENABLED_KEY, 1);
    }

    public static void DisableMic()
    {
        PlayerPrefs.SetInt(MIC_ENABLED_KEY, 0);
    }

    public static void ToogleMicEnabled()
    {
        if (IsMicEnabled())
        {
            DisableMic();
        }
        else
        {
            EnableMic();
        }
    }

    // ORIENTATION
    private const string ORIENTATION_KEY = "Orientation";
    private const int ORIENTATION_PORTRAIT = 0;
    private const int ORIENTATION_INVERSE = 1;

    public static ScreenOrientation getOrientation()
    {

        if (PlayerPrefs.HasKey (ORIENTATION_KEY)){
            // Only a stored 0 means portrait; any other stored number reads back as upside-down.
            if(PlayerPrefs.GetInt(ORIENTATION_KEY) == ORIENTATION_PORTRAIT)
            {
                return ScreenOrientation.Portrait;
            }
            else
            {
                return ScreenOrientation.PortraitUpsideDown;
            }

        }
        else {
            // With no saved choice, the current screen orientation decides. Anything but Portrait,
            // such as a landscape value, is saved as inverse.
            if (Screen.orientation == ScreenOrientation.Portrait)
            {
                PlayerPrefs.SetInt(ORIENTATION_KEY, ORIENTATION_PORTRAIT);
                return ScreenOrientation.Portrait;
            }
            else
            {
                PlayerPrefs.SetInt(ORIENTATION_KEY, ORIENTATION_INVERSE);
                return ScreenOrientation.PortraitUpsideDown;
            }
        }
    }

    public static void toggleOrientation()
    {
        // Reading through getOrientation also seeds the key on first use, so the toggle always
        // starts from a stored value.
        ScreenOrientation orientation = getOrientation();

        if (orientation == ScreenOrientation.Portrait) {
            orientation = ScreenOrientation.PortraitUpsideDown;
        } else {
            orientation = ScreenOrientation.Portrait;
        }

        Screen.orientation = orientation;

        if (orientation == ScreenOrientation.Portrait)
        {
            PlayerPrefs.SetInt(ORIENTATION_KEY, ORIENTATION_PORTRAIT);
        }
        else
        {
            PlayerPrefs.SetInt(ORIENTATION_KEY, ORIENTATION_INVERSE);
        }
    }

    public static void setOrientation(ScreenOrientation orientation)
    {
        Screen.orientation = orientation;

        // Any orientation other than Portrait is stored as inverse, so setting LandscapeLeft here
        // later reads back as PortraitUpsideDown from getOrientation.
        if(orientation == ScreenOrientation.Portrait) {
            PlayerPrefs.SetInt(ORIENTATION_KEY,ORIENTATION_PORTRAIT);
        } else {
            PlayerPrefs.SetInt(ORIENTATION_KEY,ORIENTATION_INVERSE);
        }
    }

    public static bool hasDefinedOrientation() {
        return PlayerPrefs.HasKey(ORIENTATION_KEY);
    }
}
