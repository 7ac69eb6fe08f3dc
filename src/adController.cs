/*
 * Keeps one ad bridge alive across scenes and forwards in-feed, banner, interstitial and video ad
 * requests to named Java methods on the current Android activity. Each request is skipped once
 * DataManager reports the remove-ads purchase; for interstitial and video requests (except the
 * interstitial no-tips variant), that purchase instead grants the reward at once. Full-screen
 * requests show LoadingCanvas and stop background music first. The callback_ methods resume music
 * and run reward_logic, which rewards the menu's achievement controller or broadcasts a
 * notification in other scenes; the failed callbacks only hide the canvas.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class adController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and used as the global access point; stays null until some instance
    /// has woken.
    /// </summary>
    public static adController instance = null;

    public GameObject LoadingCanvas;
    public achieveButtonStateController mAchieveButtonStateController;

    private void Awake()
    {
        // Only the first instance is kept and survives scene loads; any later copy destroys its
        // own GameObject.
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

    void Start()
    {
       
        // Replaces any value assigned in the Inspector with the child named LoadingCanvas; if no
        // such child exists, Find returns null and reading .gameObject throws.
        LoadingCanvas = gameObject.transform.Find("LoadingCanvas").gameObject;
    }

    void Update()
    {
        
    }

    public void showLoading()
    {
        LoadingCanvas.SetActive(true);
        pauseMusic();

        // Fallback timer: the canvas hides after 3 seconds even if no ad callback arrives, but
        // music is not resumed on this path.
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(3);
        seq.AppendCallback(() => {
            LoadingCanvas.SetActive(false);
        });
        seq.Play();
    }

    public void hideLoading()
    {
        playMusic();

        // Music resumes at once, while the canvas hides after 0.016 s, roughly one frame at 60
        // fps.
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.016f);
        seq.AppendCallback(() => {
            LoadingCanvas.SetActive(false);
        });
        seq.Play();
    }

    public void request_InfeedAd()
    {

        // A recorded remove-ads purchase skips the request entirely.
        if (!DataManager.instance.isremoveADSBuyed())
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Gets Unity's current activity and calls a no-argument Java method by name, so
                // the string must match the Android side exactly.
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("request_android_infeedad");

                // The analytics event is logged only after the Java call returns without throwing.
                Umeng.Analytics.Event("AddInfeedAd");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }
    }

    public void request_hide_InfeedAd()
    {
        if (!DataManager.instance.isremoveADSBuyed())
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("request_android_hide_infeedad");

            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }
    }

    public void request_banner()
    {
        if (!DataManager.instance.isremoveADSBuyed())
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("request_android_banner");

                Umeng.Analytics.Event("AddBanner");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                
            }
        }
    }

    public void remove_banner()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
    }


    /// <summary>
    /// Rewarded interstitial: with ads removed, the reward is granted directly through
    /// callback_intel.
    /// </summary>
    public void request_intel()
    {
        if (!DataManager.instance.isremoveADSBuyed())
        {
            showLoading();

            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("request_android_intel");

                Umeng.Analytics.Event("AddInter");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }
        else
        {
            callback_intel();
        }
    }

    /// <summary>
    /// Same as request_intel except for the Java method name, and nothing is granted when ads are
    /// removed.
    /// </summary>
    public void request_intel_withNoTips()
    {
        if (!DataManager.instance.isremoveADSBuyed())
        {
            showLoading();

            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("request_android_intel_withNoTips");

                Umeng.Analytics.Event("AddInter");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }

    }

    public void callback_intel()
    {
        hideLoading();

        reward_logic();
    }

    /// <summary>
    /// No reward is given; the canvas and music are restored after a short delay.
    /// </summary>
    public void callbackfailed_intel()
    {
        notReward();
    }

    public void request_loadAD()
    {
        if (!DataManager.instance.isremoveADSBuyed())
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("request_android_loadAD");

            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }
    }

    public void request_video()
    {
        if (!DataManager.instance.isremoveADSBuyed())
        {
            // Music is stopped here and again inside showLoading; the second stop is harmless.
            SoundManager.instance.stopbmgSourcePlay();
            showLoading();
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("request_android_video");

                Umeng.Analytics.Event("AddVideo");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }
        else
        {
            // Ads removed, so the video reward is granted immediately without showing anything.
            callback_video();
        }
    }

    public void request_video_withNoTips()
    {
        if (!DataManager.instance.isremoveADSBuyed())
        {
            SoundManager.instance.stopbmgSourcePlay();
            showLoading();
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("request_android_video_withNoTips");

                Umeng.Analytics.Event("AddVideo");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }
        else
        {
            callback_video();
        }
    }

    public void callback_video()
    {
        hideLoading();

        reward_logic();
    }

    public void callbackfailed_video()
    {
        notReward();
    }

    /// <summary>
    /// Restarts the background music directly, then routes the reward by the active scene's name.
    /// </summary>
    public void reward_logic()
    {
        SoundManager.instance.bmgSource.Play();
        // In the menu scene the reward goes to the achievement controller, and only if one has
        // been assigned; otherwise nothing happens.
        if (SceneManager.GetActiveScene().name == "01_MenuScene")
        {
            if (mAchieveButtonStateController != null) {
                mAchieveButtonStateController.OnAchieveAdCallBack();
            }
        }
        else
        {
            // Other scenes receive a broadcast with a null sender, so listeners must register
            // under exactly this name.
            NotificationCenter.DefaultCenter().PostNotification(null, "OnAdShowSuccessCallBack");
        }
    }

    public void notReward()
    {
        // Two 0.016 s waits chain here: this one, then the one inside hideLoading, so the canvas
        // hides after about 0.032 s.
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.016f);
        seq.AppendCallback(() => {
            hideLoading();
        });
        seq.Play();
    }

    public void pauseMusic()
    {
        SoundManager.instance.stopbmgSourcePlay();
    }

    public void playMusic()
    {
        SoundManager.instance.bmgSourcePlay();
    }
}
