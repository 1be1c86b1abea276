/*
 * Static helpers that send named analytics events through FlurryBindingZalvedor, each with at most
 * one key/value parameter built by mountKeyValuePair. Keeping names as constants sends identical
 * strings from every call site. Gameplay is logged as a pair of calls: logGameplayStart passes
 * true as the third argument and logGameplayEnd closes it with endTimedEvent. Scores are reported
 * as range buckets rather than raw values, and scores from 10000 up also log a count in thousands.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogEvents {

    /// <summary>
    /// The same event name is used to open and to close the gameplay event, so both calls must keep
    /// it identical.
    /// </summary>
    private const string evt_gameplay = "Gameplay";
    private const string evtprm_dragon = "Dragon";

    // Normal dragon easter egg
    private const string evt_normal_dragon_easter_egg = "Normal Dragon Easter Egg";

    // Game Score
    private const string evt_game_score = "Game Score";
    private const string evtprm_game_score = "Score";
    private const string evtprmv_game_score_negative = "NEGATIVE";
    private const string evtprmv_game_score_over_max_granularity = "Over max granularity";
    private const string evtprmv_game_score_way_too_high = "SCORE WAY TOO HIGH";
    /// <summary>
    /// Scores above this limit are reported with the way-too-high label instead of a range.
    /// </summary>
    private const int score_way_too_high = 500000;

    // Big Scores
    private const string evt_big_score = "BIG Scores!";
    private const string evtprm_big_score = "Scores";
    /// <summary>
    /// Also the upper bound of the (9000; 10000] bucket and the threshold for logBigScore.
    /// </summary>
    private const int big_score_min = 10000;
    private const int big_score_granularity = 1000;

    // More Games
    private const string evt_moregames = "More Games";
    private const string evtprm_mg_origin = "Origin";
    private const string evtprmv_mg_gameover = "Game Over";
    private const string evtprmv_mg_mainmenu = "Main Menu";

    // Shop
    private const string evt_shop = "Shop";
    private const string evtprm_shop_origin = "Origin";
    private const string evtprmv_shop_gameover = "Game Over";
    private const string evtprmv_shop_mainmenu = "Main Menu";

    // More Games Tapped Stuff
    private const string evt_mg_game_tap = "More games Game Tapped";
    private const string evtprm_mggt_game = "Game";
    private const string evtprmv_mggt_bitsy_spider = "Bitsy Spider";
    private const string evtprmv_mggt_cowboy = "Cowboy vs Aliens vs Ninjas";

    // Water Dragon In App Purchase Stuff
    private const string evt_buy_water_dragon_attempt = "Attempt to buy water dragon";
    private const string evtprm_bwda_failure = "Failed";
	
	private const string evt_buy_water_dragon_button_clicked = "Buy Water Dragon Button OR Banner Clicked";
	private const string evtprm_bwdbc_item = "Origin";
	private const string evtprmv_bwdbc_banner = "Banner";
	private const string evtprmv_bwdbc_button_buy = "Button Buy";
	
	private const string evt_buy_button_clicked = "Buy BUTTTON Clicked";
	
	private const string evt_purchase_ok = "Purchase OK";

    // ChartBoost
    private const string evt_banner_CB = "ChartBoost";

    // Feedback
    private const string evt_feedback_sent = "FeedbackSent";

    // Gift
    private const string evt_gift = "ClickGift";
    private const string evt_gift_get = "GiftGet";

    /// <summary>
    /// Any dragon type other than the two listed is reported as "Missing".
    /// </summary>
    private static string getDragonString() {
        switch (ThemeManager.getCurrentDragon()) {
            case DragonsTypes.NormalDragon:
                return "NormalDragon";
            case DragonsTypes.WaterDragon:
                return "WaterDragon";
            default:
                return "Missing";
        }
    }

    /// <summary>
    /// Builds a new single-entry dictionary on each call, so callers never share parameter maps.
    /// </summary>
    private static Dictionary<string, string> mountKeyValuePair(string key, string pair_value) {
        Dictionary<string, string> ret = new Dictionary<string, string>();
        ret.Add(key, pair_value);

        return ret;
    }

    /// <summary>
    /// Passing true here pairs the event with endTimedEvent in logGameplayEnd. The dragon parameter
    /// is read again at the end, so it reflects the dragon current at that moment.
    /// </summary>
    public static void logGameplayStart() {
        FlurryBindingZalvedor.logEventWithParameters(evt_gameplay, mountKeyValuePair(evtprm_dragon, getDragonString()), true);
    }

    public static void logGameplayEnd() {
        FlurryBindingZalvedor.endTimedEvent(evt_gameplay, mountKeyValuePair(evtprm_dragon, getDragonString()));
    }

    public static void logGameOverToShop() {
        FlurryBindingZalvedor.logEventWithParameters(evt_shop, mountKeyValuePair(evtprm_shop_origin, evtprmv_shop_gameover), false);
    }

    public static void logGameOverToMoreGames() {
        FlurryBindingZalvedor.logEventWithParameters(evt_moregames, mountKeyValuePair(evtprm_mg_origin, evtprmv_mg_gameover), false);
    }

    public static void logMainMenuToShop() {
        FlurryBindingZalvedor.logEventWithParameters(evt_shop, mountKeyValuePair(evtprm_shop_origin, evtprmv_shop_mainmenu), false);
    }

    public static void logMainMenuToMoreGames() {
        FlurryBindingZalvedor.logEventWithParameters(evt_moregames, mountKeyValuePair(evtprm_mg_origin, evtprmv_mg_mainmenu), false);
    }
	
	public static void logBuyWaterDragonButtonClickedBanner() {
		FlurryBindingZalvedor.logEventWithParameters(evt_buy_water_dragon_button_clicked, mountKeyValuePair(evtprm_bwdbc_item, evtprmv_bwdbc_banner), false);
	}
	
	public static void logBuyWaterDragonButtonClickedBuyButton() {
		FlurryBindingZalvedor.logEventWithParameters(evt_buy_water_dragon_button_clicked, mountKeyValuePair(evtprm_bwdbc_item, evtprmv_bwdbc_button_buy), false);
	}
	
	public static void logBuyButtonClicked() {
		FlurryBindingZalvedor.logEvent(evt_buy_button_clicked, false);
	}

    public static void logWaterDragonSuccessfullyBought() {
        FlurryBindingZalvedor.logEvent(evt_purchase_ok, false);
    }

    /// <summary>
    /// The error text is sent unchanged as the parameter value.
    /// </summary>
    public static void logWaterDragonBuyingFailed(string error) {
        FlurryBindingZalvedor.logEventWithParameters(evt_buy_water_dragon_attempt, mountKeyValuePair(evtprm_bwda_failure, error), false);
    }

    public static void logNormalDragonEasterEggActivation() {
        FlurryBindingZalvedor.logEvent(evt_normal_dragon_easter_egg, false);
    }

    public static void logMoreGamesBitsySpiderClicked() {
        FlurryBindingZalvedor.logEventWithParameters(evt_mg_game_tap, mountKeyValuePair(evtprm_mggt_game, evtprmv_mggt_bitsy_spider), false);
    }

    public static void logMoreGamesCowboyClicked() {
        FlurryBindingZalvedor.logEventWithParameters(evt_mg_game_tap, mountKeyValuePair(evtprm_mggt_game, evtprmv_mggt_cowboy), false);
    }

    public static void logFeedbackSent() {
        Debug.Log("logFeedbackSent()");
        FlurryBindingZalvedor.logEvent(evt_feedback_sent, false);
    }

    /// <summary>
    /// Formats a half-open range label, for example "(100; 500]".
    /// </summary>
    private static string toScoreGran(int lv, int rv) {
        return "(" + lv + "; " + rv + "]";
    }

    /// <summary>
    /// Writes str only when the score lies in the range and otherwise leaves it untouched. Because
    /// the ranges don't overlap, at most one call in a chain sets it.
    /// </summary>
    private static void makeScoreGranularity(ref string str, int score, int lv, int rv) {
        if (score > lv && score <= rv) {
            str = toScoreGran(lv, rv);
        }
    }

    public static void logClickGift() {
        Debug.Log("logClickGift()");
        FlurryBindingZalvedor.logEvent(evt_gift, false);
    }

    public static void logGiftGet() {
        Debug.Log("logGiftGet()");
        FlurryBindingZalvedor.logEvent(evt_gift_get, false);
    }

#region LESS EVENTS
    /// <summary>
    /// The ranges are contiguous from -1 to 500000, so every score from 0 to 500000 gets exactly
    /// one label. For example, 0 gives "(-1; 0]", 250 gives "(100; 500]" and 500000 gives "(100000;
    /// 500000]". A score of -5 gives NEGATIVE, and 500001 gives the way-too-high label.
    /// </summary>
    public static void logGameScore(int score) {
        string grain = string.Empty;
        if (score < 0) {
            grain = evtprmv_game_score_negative;
        } else if (score > score_way_too_high) {
            grain = evtprmv_game_score_way_too_high;
        } else {
            makeScoreGranularity(ref grain, score, -1, 0);
            makeScoreGranularity(ref grain, score, 0, 100);
            makeScoreGranularity(ref grain, score, 100, 500);
            makeScoreGranularity(ref grain, score, 500, big_score_granularity);
            makeScoreGranularity(ref grain, score, big_score_granularity, 2000);
            makeScoreGranularity(ref grain, score, 2000, 3000);
            makeScoreGranularity(ref grain, score, 3000, 4000);
            makeScoreGranularity(ref grain, score, 4000, 5000);
            makeScoreGranularity(ref grain, score, 5000, 6000);
            makeScoreGranularity(ref grain, score, 6000, 7000);
            makeScoreGranularity(ref grain, score, 7000, 8000);
            makeScoreGranularity(ref grain, score, 8000, 9000);
            makeScoreGranularity(ref grain, score, 9000, big_score_min);
            makeScoreGranularity(ref grain, score, big_score_min, 100000);
            makeScoreGranularity(ref grain, score, 100000, score_way_too_high);
        }

        FlurryBindingZalvedor.logEventWithParameters(evt_game_score, mountKeyValuePair(evtprm_game_score, grain), false);

        // Every game score also goes through the big-score check, so scores from 10000 up produce
        // two events.
        logBigScore(score);
    }

    public static void logBigScore(int score) {
        if (score < big_score_min) {
            return;
        }

        // Rounds down to whole thousands. For example, 12345 becomes (12345 - 345) / 1000 = 12,
        // which is sent as "12".
        int nearest_lv = (score - (score % big_score_granularity)) / big_score_granularity;

        FlurryBindingZalvedor.logEventWithParameters(evt_big_score, mountKeyValuePair(evtprm_big_score, nearest_lv.ToString()), false);
    }
#endregion

    // ChartBoost Stuff
    public static void ChartBoostOnMainMenu() {
        // The ChartBoost event uses its own name as the parameter key, and the placement goes in
        // the value.
        FlurryBindingZalvedor.logEventWithParameters(evt_banner_CB, mountKeyValuePair(evt_banner_CB, "OnMainMenu"), false);
    }

    public static void ChartBoostOnLevels() {
        FlurryBindingZalvedor.logEventWithParameters(evt_banner_CB, mountKeyValuePair(evt_banner_CB, "OnLevels"), false);
    }
}
