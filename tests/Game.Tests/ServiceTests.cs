// The kept services: rate, more games and Umeng analytics, with the Android activity and Umeng as
// recording stand-ins.
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Only the method names of the recorded Android calls, in call order.
    /// </summary>
    static string[] Calls => Host.AndroidCalls.Select(c => c.Key).ToArray();

    [Fact]
    public void RateReachesTheActivityAndMoreGamesDoesNothing()
    {
        Scenes.Boot();
        // Boot has already made calls, among them the Umeng login, so those are cleared first.
        Host.AndroidCalls.Clear();
        ETModel.rateController.instance.rateInUnity();
        ETModel.moregameController.instance.moregameInUnity();
        ETModel.moregameController.instance.reqIsShowMoreGame();
        // Only rate reaches the activity. More games neither calls it nor opens a URL.
        Assert.Equal(new[] { "rateme" }, Calls);
        Assert.Empty(Host.OpenedUrls);
    }

    [Fact]
    public void UmengStartsOnTheActivitysChannel()
    {
        Scenes.Boot();
        Assert.Contains("request_android_umengLogin", Calls);
        // Nothing is recorded until the activity's channel comes back through callback_Umeng.
        Assert.Empty(Umeng.Analytics.Recorded);
        umengController.instance.callback_Umeng("googleplay");
        Assert.Equal("StartWithAppKeyAndChannelId YOUR_ANDROID_UMENG_APP_KEY googleplay", Umeng.Analytics.Recorded.First());
    }
}
