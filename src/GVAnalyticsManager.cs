/*
 * Keeps one analytics component alive across scenes and sends every event to the analytics
 * singleton as a string name. The first Awake takes the static instance, survives scene loads,
 * turns on full logging and starts a session with the platform keys. Later copies destroy
 * themselves. A switch turns enum events into names, putting a number into the item, level and
 * purchase names. Calls reach the backend only after that first Awake sets the static flag; before
 * that, each call logs an error instead.
 */
using UnityEngine;
using Analytics;
using System;
using System.Diagnostics;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

public class GVAnalyticsManager : MonoBehaviour
{
    public enum GVAnalyticsEvent
    {
        PlayBtn,
        SettingsBtn,
        RateUsBtn,
        RateUsInGame,
        RateUsYes,
        RateUsNo,
        MoreGamesBtn,
        ExitBtn,
        HelpBtn,
        ShopOpen,
        WatchVideoUnlockLvl,
        WatchVideoEarnCoins,
        PlayerPurchased,
        PlayerSelect,
        VehiclePurchased,
        VehicleSelect,
        WeaponPurchased,
        WeaponSelect,
        ToolPurchased,
        ToolSelect,
        ItemPurchased,
        ItemSelect,
        InAppPurchased,
        LevelPlay,
        LevelFailed,
        LevelComplete,
        GameModeSelected
    }

    /// <summary>
    /// This is the static entry point for other scripts. Awake replaces it with the scene component
    /// that passes the duplicate check.
    /// </summary>
    public static GVAnalyticsManager instance = new GVAnalyticsManager();
    /// <summary>
    /// The flag is static so it outlives any single instance. It is set at the end of the first
    /// Awake and never cleared, so it both blocks duplicates and turns logging on.
    /// </summary>
    private static bool isFromAwake;

    [SerializeField]
    [Header("Flurry Settings")]
    private string FlurryiOSApiKey = string.Empty;
    [SerializeField]
    private string FlurryAndroidApiKey = string.Empty;

    void Awake()
    {
        // A second copy, such as one from reloading the scene that holds this object, finds the
        // flag already set and is destroyed before it can start another session.
        if (!isFromAwake)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        IAnalytics analytics = MonoSingleton<Flurry>.Instance;

        analytics.SetLogLevel(LogLevel.All);
        analytics.StartSession(FlurryiOSApiKey, FlurryAndroidApiKey);
        // The flag is set only after the session has started, so any event logged before this
        // point takes the error branch.
        isFromAwake = true;
    }

    void Start()
    {
        // Start runs after this object's Awake, so for the first instance the flag is already set
        // when the launch event is logged.
        LogEvent("GameLaunch");
    }

    [Conditional("UNITY_EDITOR")]
    void Assert(bool condition, string message, Object context)
    {
        if (!condition) { Debug.LogError(message, context); }
    }

    [Conditional("UNITY_EDITOR")]
    void AssertNotNull(object target, string message, Object context)
    {
    }

    public void LogEvent(string EventName)
    {
        if (isFromAwake)
        {
            IAnalytics _instance = MonoSingleton<Flurry>.Instance;
            _instance.LogEvent(EventName);
        }
        else
        {
            Debug.LogError("LOAD SPLASH SCREEN ANALYTICS NOT WORKING...");
        }
    }

    public void LogEvent(GVAnalyticsEvent gvAnalyticsEvent)
    {
        // Without a number, the per-item names get 0: PlayerSelect logs "player-0-selected".
        LogEvent(getStringFromEventType(gvAnalyticsEvent, 0));
    }

    public void LogEvent(GVAnalyticsEvent gvAnalyticsEvent, int number)
    {
        // Math.Abs keeps minus signs out of names: LevelFailed with -3 logs "level-3-failed".
        LogEvent(getStringFromEventType(gvAnalyticsEvent, Mathf.Abs(number)));
    }

    /// <summary>
    /// Every named enum value has a case. The "unrecognized" fallback is reached only by an integer
    /// cast to the enum that matches no named value.
    /// </summary>
    private string getStringFromEventType(GVAnalyticsEvent gvAnalyticsEvent, int number)
    {
        switch (gvAnalyticsEvent)
        {
            case GVAnalyticsEvent.PlayBtn:
                return "play-btn-click";
            case GVAnalyticsEvent.SettingsBtn:
                return "settings-btn-click";
            case GVAnalyticsEvent.RateUsBtn:
                return "rateus-btn-click";
            case GVAnalyticsEvent.MoreGamesBtn:
                return "moregames-btn-click";
            case GVAnalyticsEvent.ExitBtn:
                return "exit-btn-click";
            case GVAnalyticsEvent.HelpBtn:
                return "help-ban-click";
            case GVAnalyticsEvent.RateUsInGame:
                return "rateus-in-game";
            case GVAnalyticsEvent.RateUsYes:
                return "rateus-yes";
            case GVAnalyticsEvent.RateUsNo:
                return "rateus-no";
            case GVAnalyticsEvent.ShopOpen:
                return "shop-open";
            case GVAnalyticsEvent.WatchVideoUnlockLvl:
                return "watch-video-UnlcokLVL";
            case GVAnalyticsEvent.WatchVideoEarnCoins:
                return "watch-video-EarnCoins";
            case GVAnalyticsEvent.PlayerPurchased:
                return "player-" + number + "-purchased";
            case GVAnalyticsEvent.PlayerSelect:
                return "player-" + number + "-selected";
            case GVAnalyticsEvent.VehiclePurchased:
                return "vehicle-" + number + "-purchased";
            case GVAnalyticsEvent.VehicleSelect:
                return "vehicle-" + number + "-selected";
            case GVAnalyticsEvent.WeaponPurchased:
                return "weapon-" + number + "-purchased";
            case GVAnalyticsEvent.WeaponSelect:
                return "weapon-" + number + "-selected";
            case GVAnalyticsEvent.ToolPurchased:
                return "tool-" + number + "-purchased";
            case GVAnalyticsEvent.ToolSelect:
                return "tool-" + number + "-selected";
            case GVAnalyticsEvent.ItemPurchased:
                return "item-" + number + "-purchased";
            case GVAnalyticsEvent.ItemSelect:
                return "item-" + number + "-selected";
            case GVAnalyticsEvent.InAppPurchased:
                // The shop screen passes its 0-based bundle index plus one, so bundle 0 is logged
                // as "iap-bundle-1-purchased".
                return "iap-bundle-" + number + "-purchased";
            case GVAnalyticsEvent.LevelPlay:
                return "level-" + number + "-play";
            case GVAnalyticsEvent.LevelFailed:
                return "level-" + number + "-failed";
            case GVAnalyticsEvent.LevelComplete:
                return "level-" + number + "-complete";
            case GVAnalyticsEvent.GameModeSelected:
                return "gamemode-" + number + "-selected";
        }
        return "unrecognized";
    }
}
