/*
 * Persistent singleton offering a web text fetch and a share flow. shareBtn plays a sound, hides
 * the banner and captures a screenshot. After 0.5 s it hands the file name to an Android activity
 * method, and after another 0.5 s it restores the banner and opens a tweet page with fixed text
 * and both store links.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using DG.Tweening;
using UnityEngine.Events;
using LitJson;

public class httpController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later duplicates destroy their own GameObject.
    /// </summary>
    static public httpController instance = null;
    public readonly int m_adValue = 30;

    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWITTER_LANGUAGE = "jp";
    private readonly string APP_STORE_LINK_IOS = "https://itunes.apple.com/jp/app/id1449934504";
    public readonly string APP_STORE_LINK_ANDROID = "https://play.google.com/store/apps/details?id=com.norrevo.catgame";

    private readonly string twitterNameParamter = string.Empty;
    private readonly string twitterDescriptionParam = "猫が隠れて出てこない、探しを手伝って～\n#うち猫 #うちの猫は隠れん坊が上手すぎる～\n";
    private string _cptrAddr;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Runs for duplicates too, but their GameObject is already queued for destruction.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Coroutine that waits for the GET, calls c_action with the body and true on success or false
    /// on a network or HTTP error, then disposes the request.
    /// </summary>
    IEnumerator GetHttpText(string c_string, System.Action<string, bool> c_action)
    {
        UnityWebRequest www = UnityWebRequest.Get(c_string);

        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            c_action(www.downloadHandler.text, false);
        }
        else
        {
            c_action(www.downloadHandler.text, true);
        }
        www.Dispose();
    }
    public void shareToTwitter()
    {
        // The whole message, store links included, is escaped into one text parameter.
        Application.OpenURL(TWITTER_ADDRESS +
                    "?text=" + WWW.EscapeURL(twitterNameParamter + twitterDescriptionParam + "IOS: " + APP_STORE_LINK_IOS + "\nAndroid: " + APP_STORE_LINK_ANDROID));
    }
    public void shareBtn()
    {
        SoundManager.instance.effect_btnSource();
        adController.instance.remove_banner();

        // File time gives a numeric name that differs between presses.
        string PngFileName = System.DateTime.Now.ToFileTime().ToString();
        ScreenCapture.CaptureScreenshot(PngFileName + ".png");

        // CaptureScreenshot writes its file later in the frame, so saving waits 0.5 s and the
        // banner and share page follow 0.5 s after that.
        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
         {
             SavePng(PngFileName);
         }).AppendInterval(0.5f).AppendCallback(() =>
         {
             adController.instance.request_banner();
             shareToTwitter();

         }).Play();
    }
    public void SavePng(string name)
    {
        // Calls androidSavePng on the current Unity activity with the name lacking ".png"; the
        // Java bridge exists only on Android.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("androidSavePng", name);
        jo.Dispose();
        jc.Dispose();
    }
}
