/*
 * A persistent singleton that wraps Umeng analytics: on Start it begins a session for the current
 * platform, and it passes level start, fail and finish, custom events, user level and payments
 * straight through to Umeng. On Android it calls a method on the current activity, and
 * callback_Umeng starts the session from C# with the channel string it receives. On iOS it starts
 * directly with the App Store channel. SDK logging is turned on only in debug builds.
 */
using System;
using UnityEngine;

public class umengController : MonoBehaviour
{
    public static umengController instance = null;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        umengLogin();
    }

    public void umengLogin()
    {
        // Only Android and iOS start a session; other platforms, such as the editor, skip it.
        if (Application.platform == RuntimePlatform.Android)
        {
            new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("request_android_umengLogin");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_IOS_UMENG_APP_KEY", "App Store");
            Umeng.Analytics.SetLogEnabled(Debug.isDebugBuild);
        }
    }

    public void callback_Umeng(string param)
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_ANDROID_UMENG_APP_KEY", param);
        Umeng.Analytics.SetLogEnabled(Debug.isDebugBuild);
    }

    public void StartLevel(string level)
    {
        Umeng.GA.StartLevel(level);
    }

    public void FailLevel(string level)
    {
        Umeng.GA.FailLevel(level);
    }

    public void FinishLevel(string level)
    {
        Umeng.GA.FinishLevel(level);
    }

    public void UmengEvent(string key)
    {
        Umeng.Analytics.Event(key);
    }

    /// <summary>
    /// Sends the key the same way as UmengEvent.
    /// </summary>
    public void ItemEvent(string key)
    {
        Umeng.Analytics.Event(key);
    }

    public void AchievementGetNum(int num)
    {
        Umeng.GA.SetUserLevel(num);
    }

    public void Pay(int money, string itemKey)
    {
        // Divides money by 100.0 before reporting, so 600 is sent as 6.0, and it reports AppStore
        // as the pay source for every payment, whatever the platform.
        Umeng.GA.Pay(money / 100.0, Umeng.GA.PaySource.AppStore, itemKey, 1, 0.0);
    }
}
