// The kept services: share, rate, more games, Umeng analytics and the platform singleton, with the
// Android activity and Umeng as recording stand-ins.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests
{
    static string[] Calls => Host.AndroidCalls.Select(c => c.Key).ToArray();

    [Fact]
    public void ShareSavesTheScreenshotThenOpensTheTweet()
    {
        Scenes.Boot();
        // The share button of the achievement window.
        var window = Scenes.Add<configDetailAchievementItem>(null, "imgWindow");
        var share = Scenes.Button(window.gameObject, "btnShare", window.callback_btnshare);
        Host.Frame();
        Host.AndroidCalls.Clear();

        share.onClick.Invoke();
        Assert.True(SoundManager.instance.btnSource.isPlaying);
        string png = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
        Host.Seconds(0.4f);
        Assert.Empty(Host.AndroidCalls);
        Host.Seconds(0.2f);
        var save = Assert.Single(Host.AndroidCalls);
        Assert.Equal("androidSavePng", save.Key);
        Assert.Equal(new object[] { Path.GetFileNameWithoutExtension(png) }, save.Value);
        Assert.Empty(Host.OpenedUrls);

        Host.Seconds(0.5f);
        Assert.Equal(new[] { "androidSavePng", "request_android_banner" }, Calls);
        string url = Assert.Single(Host.OpenedUrls);
        const string tweet = "http://twitter.com/intent/tweet?text=";
        Assert.StartsWith(tweet, url);
        string query = url.Substring(tweet.Length);
        Assert.Matches("^[A-Za-z0-9%+._~*()!-]*$", query);
        string text = Uri.UnescapeDataString(query.Replace("+", " "));
        Assert.StartsWith("猫が隠れて出てこない", text);
        Assert.EndsWith("\nIOS: https://itunes.apple.com/jp/app/id1449934504" +
            "\nAndroid: https://play.google.com/store/apps/details?id=com.norrevo.catgame", text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RateReachesTheActivityAndMoreGamesDoesNothing()
    {
        Scenes.Boot();
        Host.AndroidCalls.Clear();
        ETModel.rateController.instance.rateInUnity();
        ETModel.moregameController.instance.moregameInUnity();
        ETModel.moregameController.instance.reqIsShowMoreGame();
        Assert.Equal(new[] { "rateme" }, Calls);
        Assert.Empty(Host.OpenedUrls);
    }

    [Fact]
    public void UmengStartsOnTheActivitysChannelAndRecordsTheGame()
    {
        Scenes.Boot();
        Assert.Contains("request_android_umengLogin", Calls);
        Assert.Empty(Umeng.Analytics.Recorded);

        var umeng = umengController.instance;
        umeng.callback_Umeng("googleplay");
        umeng.StartLevel("3");
        umeng.FailLevel("3");
        umeng.FinishLevel("3");
        umeng.UmengEvent("AddVideo");
        umeng.ItemEvent("item02");
        umeng.AchievementGetNum(12);
        umeng.Pay(499, "item02");
        Assert.Equal(new[]
        {
            "StartWithAppKeyAndChannelId YOUR_ANDROID_UMENG_APP_KEY googleplay", "SetLogEnabled false",
            "StartLevel 3", "FailLevel 3", "FinishLevel 3", "Event AddVideo", "Event item02",
            "SetUserLevel 12", "Pay 4.99 AppStore item02 1 0",
        }, Umeng.Analytics.Recorded);
    }

    [Fact]
    public void PlatformControllerIsKeptAcrossScenes()
    {
        Scenes.Boot();
        var kept = platformController.instance;
        SceneManager.LoadScene("01_MenuScene");
        Host.Frame();
        // A second copy destroys itself.
        var copy = new GameObject("platformController").AddComponent<platformController>();
        Host.Frame();
        Assert.True(kept);
        Assert.False(copy);
        Assert.Same(kept, platformController.instance);
    }
}
