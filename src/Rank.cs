/*
 * Keeps a ten-entry high-score table in PlayerPrefs as two parallel arrays, one of scores and one
 * of names, read and written through PlayerPrefsX. Add places a score in descending order and
 * returns its slot. Callers can pass that slot to SetName, GetName and GetPoints. The class also
 * stores a server URL and a refresh deadline. SetTimeServerRefresh writes the deadline,
 * ShouldRefreshServer compares it with the current time, and ResetTimeServerRefresh rebuilds it
 * from the stored interval.
 */
using UnityEngine;
using System;

public class Rank 
{
    public const string lastNameKey = "RankingLastName";
    private const string rankingKey = "Ranking";
    private const string rankingNamesKey = "RankingNames";
    /// <summary>
    /// Length that Add requests from PlayerPrefsX for both arrays, with 0 and the empty string as
    /// the default values.
    /// </summary>
    private const int rankingCount = 10;

    public static void Clear()
    {
        // Deletes only the score and name arrays; the last name, the server URL and the refresh
        // keys are kept.
        while (PlayerPrefs.HasKey(rankingKey))
            PlayerPrefs.DeleteKey(rankingKey);
        while (PlayerPrefs.HasKey(rankingNamesKey))
            PlayerPrefs.DeleteKey(rankingNamesKey);
    }

    /// <summary>
    /// Uso legado. Utilizar na outra sobrecarga Add(name, score).
    /// </summary>
    public static int Add(int score)
    {
        // Uses the name saved by the last SetName call; PlayerPrefs.GetString gives an empty
        // string if none was saved.
        return Add(PlayerPrefs.GetString(lastNameKey), score);
    }

    /// <summary>
    /// Adiciona um jogador na lista de ranking. Se ele não conseguir entrar no ranking então retornará -1.
    /// </summary>
    public static int Add(string name, int score)
    {
        int[] scoreArray = PlayerPrefsX.GetIntArray(rankingKey, 0, rankingCount);
        string[] namesArray = PlayerPrefsX.GetStringArray(rankingNamesKey, string.Empty, rankingCount);

        int[] tempScoreArray = new int[scoreArray.Length];
        string[] tempNamesArray = new string[scoreArray.Length];
        bool wasInserted = false;
        int position = -1;

        // Builds the new table in one pass. Before insertion, each slot is copied unchanged. The
        // first slot holding a strictly lower score takes the new entry. After that, each slot
        // takes the entry above it, so the last entry drops off. Example: scores 50,30,10 with a
        // new score of 30 become 50,30,30 and position 2, because a tie stays above the new entry.
        // A score not above any entry leaves the table as it was, and position stays -1.
        for (int i = 0; i < scoreArray.Length; i++)
        {
            if (!wasInserted)
                if (scoreArray[i] < score)
                {
                    tempScoreArray[i] = score;
                    tempNamesArray[i] = name;
                    wasInserted = true;
                    position = i;
                }
                else
                {
                    tempScoreArray[i] = scoreArray[i];
                    tempNamesArray[i] = namesArray[i];
                }
            else
            {
                // Reading index i - 1 from the original arrays is what shifts the entries down one
                // place.
                tempScoreArray[i] = scoreArray[i - 1];
                tempNamesArray[i] = namesArray[i - 1];
            }
        }

        // Both arrays are written back even when nothing was inserted.
        PlayerPrefsX.SetIntArray(rankingKey, tempScoreArray);
        PlayerPrefsX.SetStringArray(rankingNamesKey, tempNamesArray);

        return position;
    }

    public static int GetPoints(int position)
    {
        // A negative, missing or out-of-range position gives 0, so the -1 returned by Add can be
        // passed in directly.
        if (position < 0)
            return 0;

        int[] intArray = PlayerPrefsX.GetIntArray(rankingKey);
        if (intArray == null)
            return 0;

        if (position >= intArray.Length)
            return 0;

        return intArray[position];
    }

    public static string GetName(int position)
    {
        // Same guards as GetPoints, but the fallback is the empty string.
        if (position < 0)
            return string.Empty;

        string[] stringArray = PlayerPrefsX.GetStringArray(rankingNamesKey);
        if (stringArray == null)
            return string.Empty;

        if (position >= stringArray.Length)
            return string.Empty;

        return stringArray[position];
    }

    public static void SetName(int position, string name)
    {
        if (position < 0)
            return;

        string[] stringArray = PlayerPrefsX.GetStringArray(rankingNamesKey);

        // Positions beyond the stored names array are ignored, and nothing is saved.
        if (position >= stringArray.Length)
            return;

        stringArray[position] = name;
        PlayerPrefsX.SetStringArray(rankingNamesKey, stringArray);

        // Also becomes the default name used by the one-argument Add.
        PlayerPrefs.SetString(lastNameKey, name);
    }

    public static void SetServerURL(string URL)
    {
        PlayerPrefs.SetString("ServerURL", URL);
        PlayerPrefs.Save();
    }

    public static string GetServerURL()
    {
        return PlayerPrefs.GetString("ServerURL", string.Empty);
    }

    public static void SetTimeServerRefresh(float hours)
    {
        // The deadline is now plus the given hours, stored as a local-time string. The interval is
        // kept so ResetTimeServerRefresh can restart the countdown.
        DateTime now = DateTime.Now.AddHours(hours);

        PlayerPrefs.SetString("TimeRefresh", now.ToString());
        PlayerPrefs.SetFloat("TimeRefreshInterval", hours);
    }

    public static void ResetTimeServerRefresh()
    {
        // Does nothing if no interval has ever been stored.
        if(PlayerPrefs.HasKey("TimeRefreshInterval"))
            SetTimeServerRefresh(PlayerPrefs.GetFloat("TimeRefreshInterval"));
    }

    public static bool ShouldRefreshServer()
    {
        if (PlayerPrefs.HasKey("TimeRefresh"))
        {
            DateTime now = DateTime.Now;

            // Parses the string written by SetTimeServerRefresh. The method returns true once that
            // deadline has passed, or when no deadline has been stored at all.
            DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString("TimeRefresh"));

            if (now > oldDate)
                return true;
            else
                return false;
        }
        else
            return true;
    }
}
