// Hints, rewarded videos, the skip and the ad requests in a level scene. The Android side answers
// by the test calling adController's public callbacks.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class HintTests
{
    static DataManager Data => DataManager.instance;
    static adController Ads => adController.instance;
    static AudioSource Music => SoundManager.instance.bmgSource;
    static string Hint(int level, int times) => LocalizationManager.GetInstance.getTipsValueByLevelAndTimes(level, times);

    /// <summary>A level entered from its intro card, with the music on and the requests so far cleared.</summary>
    static Scenes.Shell Level(int level, int storedHints = 0)
    {
        Scenes.Boot();
        PlayerPrefs.SetInt("noticeLeftNum", storedHints);
        SoundManager.instance.bmgSourcePlay();
        var s = Scenes.LevelShell(level);
        Host.AndroidCalls.Clear();
        Umeng.Analytics.Recorded.Clear();
        return s;
    }

    static void AskVideo(Scenes.Shell s, int button = 1)
    {
        Press(s.Cam.m_btnQuestion);
        Press(s.Question.m_btnYes[button - 1]);
    }

    static string[] Calls() => Host.AndroidCalls.Select(c => c.Key).ToArray();

    [Fact]
    public void TheQuestionButtonUsesAStoredHintBeforeAnAd()
    {
        var s = Level(7, storedHints: 1);
        var label = s.Cam.m_btnQuestion.GetComponentInChildren<Text>();
        Assert.Equal("1", label.text);

        Press(s.Cam.m_btnQuestion);
        Assert.Equal(Hint(7, 3), s.Tips.m_TipsText.text);
        Assert.Equal(2, Data.getTipsState(7));
        Assert.Equal("0", label.text);
        Assert.False(s.Question.gameObject.activeSelf);
        Assert.Empty(Calls());

        Press(s.Cam.m_btnQuestion);
        Assert.True(s.Question.gameObject.activeSelf);
        Assert.Equal(new[] { "request_android_infeedad" }, Calls());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheQuestionLayerAsksForAVideoUnlessTheHintWasBought()
    {
        var s = Level(7);
        bool[] open() => s.Question.m_btnYes.Select(b => b.GetComponent<Button>().interactable).ToArray();
        AskVideo(s);
        Assert.Equal(new[] { true, false, false, false }, open());
        Assert.True(Ads.LoadingCanvas.activeSelf);
        Assert.False(Music.isPlaying);
        Assert.Equal("request_android_video", Calls().Last());
        Assert.Contains("Event AddVideo", Umeng.Analytics.Recorded);
        Ads.callback_video();

        // The first hint was bought: it shows again for free.
        Press(s.Tips, "btnBack");
        int calls = Host.AndroidCalls.Count;
        Press(s.Cam.m_btnQuestion);
        Assert.Equal(new[] { true, true, false, false }, open());
        Press(s.Question.m_btnYes[0]);
        Assert.False(s.Question.gameObject.activeSelf);
        Assert.True(s.Tips.gameObject.activeSelf);
        Assert.Equal(Hint(7, 3), s.Tips.m_TipsText.text);
        Assert.Equal(2, Data.getTipsState(7));
        Assert.Equal(calls + 1, Host.AndroidCalls.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachRewardShowsTheNextHintThenTheSkipOffer()
    {
        var s = Level(7);
        var heard = ShellTests.Heard.Of("OnAdShowSuccessCallBack");
        for (int left = 3; left > 0; left--)
        {
            AskVideo(s, 4 - left);
            Ads.callback_video();
            Host.Frame();
            Assert.False(Ads.LoadingCanvas.activeSelf);
            Assert.True(Music.isPlaying);
            Assert.False(s.Question.gameObject.activeSelf);
            Assert.Equal(Hint(7, left), s.Tips.m_TipsText.text);
            Assert.Equal(left - 1, Data.getTipsState(7));
        }
        AskVideo(s, 4);
        Ads.callback_video();
        // The count stays at 0, and no other level's count moves.
        Assert.Equal(0, Data.getTipsState(7));
        Assert.Equal(3, Data.getTipsState(8));
        Assert.True(s.Skip.gameObject.activeSelf);
        Assert.Equal(LocalizationManager.GetInstance.GetValue("skipLevel"), s.Skip.m_TipsText.text);
        Assert.Equal(4, heard.names.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFailedVideoGivesNothing()
    {
        var s = Level(7);
        var heard = ShellTests.Heard.Of("OnAdShowSuccessCallBack");
        AskVideo(s);
        Host.Seconds(3);
        Assert.False(Ads.LoadingCanvas.activeSelf);
        Ads.callbackfailed_video();
        Host.Frames(2);
        Assert.True(Music.isPlaying);
        Assert.Empty(heard.names);
        Assert.Equal(3, Data.getTipsState(7));
        Assert.False(s.Tips.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SkippingClearsTheLevelAndGoesOn()
    {
        var s = Level(7);
        Data.setTipsState(7, 0);
        AskVideo(s);
        Ads.callback_video();
        Press(s.Skip.btnOK.gameObject);
        Host.Frame();
        Assert.Equal(-1, Data.getTipsState(7));
        Assert.Equal(Data.strPass, Data.getLevelState(8));
        Assert.Equal(8, GameManager.instance.m_selectedLevel);
        Assert.Equal("01_WhichDayStartScene", SceneManager.GetActiveScene().name);

        // A skipped level offers the skip again for free; after level 20 it goes back to the menu.
        s = Level(20);
        Data.setTipsState(20, -1);
        AskVideo(s, 4);
        Assert.DoesNotContain(Calls(), c => c.Contains("video"));
        Press(s.Skip.btnOK.gameObject);
        Host.Frame();
        Assert.Equal(Data.strNeedpass, Data.getLevelState(21));
        Assert.Equal("01_MenuScene", SceneManager.GetActiveScene().name);
        Assert.Equal(GameManager.SceneType.scenetype02, GameManager.instance.m_sceneType);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AdRequestsStopOnceRemoveAdsIsBoughtButRewardsStay()
    {
        var s = Level(7);
        Ads.request_banner();
        Ads.request_InfeedAd();
        Ads.request_loadAD();
        Ads.request_intel();
        Assert.Equal(new[] { "request_android_banner", "request_android_infeedad", "request_android_loadAD", "request_android_intel" }, Calls());
        Assert.Equal(new[] { "Event AddBanner", "Event AddInfeedAd", "Event AddInter" }, Umeng.Analytics.Recorded);
        Ads.callback_intel();
        Host.Frame();
        Assert.False(Ads.LoadingCanvas.activeSelf);
        Assert.Equal(Hint(7, 3), s.Tips.m_TipsText.text);

        // The store reported remove-ads bought (the test's own call): nothing is asked for, and a
        // video or interstitial reward comes at once.
        PlayerPrefs.SetInt("removeADSBuyed", 1);
        Host.AndroidCalls.Clear();
        Umeng.Analytics.Recorded.Clear();
        Ads.request_banner();
        Ads.request_loadAD();
        Ads.request_intel_withNoTips();
        Press(s.Cam.m_btnPause);
        AskVideo(s, 2);
        Assert.Equal(Hint(7, 2), s.Tips.m_TipsText.text);
        Ads.request_intel();
        Assert.Equal(Hint(7, 1), s.Tips.m_TipsText.text);
        Assert.Equal(0, Data.getTipsState(7));
        Assert.Empty(Calls());
        Assert.Empty(Umeng.Analytics.Recorded);
        Assert.False(Ads.LoadingCanvas.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
