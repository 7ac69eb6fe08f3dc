// Tests of the rules that the game's own added classes carry: notifications, the saved game,
// level opening, texts and the achievement of each lost ending.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact starts with Host.Reset so nothing carries over from another test. The saved-game fact
/// gives Reset a folder so that a second world reads the same PlayerPrefs file.
/// </summary>
public class RulesTests
{
    /// <summary>An observer with the handler shapes the game's scripts use, all private.</summary>
    class Listener : MonoBehaviour
    {
        /// <summary>
        /// Handler names are recorded in call order, so the whole sequence for both listeners can
        /// be compared against one expected array.
        /// </summary>
        public List<string> got = new List<string>();
        /// <summary>
        /// Holds the sender of the last note. A post with a null sender overwrites it with null,
        /// which shows that the second post arrived.
        /// </summary>
        public Component sender;

        /// <summary>
        /// The center gets only the method name from AddObserver, so these private handlers are
        /// reached by that name. Rules_WithNote takes the Notification.
        /// </summary>
        void Rules_WithNote(Notification note) { got.Add("WithNote"); sender = note.sender; }
        /// <summary>
        /// Rules_NoArgument has no parameter, and the test expects the center to call it all the
        /// same.
        /// </summary>
        void Rules_NoArgument() { got.Add("NoArgument"); }
        void Rules_Once(Notification note)
        {
            got.Add("Once");
            // Rules_Once removes itself during the post. This checks that the removal does not
            // disturb the current dispatch and does take effect for the next post.
            NotificationCenter.DefaultCenter().RemoveObserver(this, "Rules_Once");
        }
    }

    /// <summary>
    /// DataManager has to live on a GameObject. Each new one reads the saved state that the restart
    /// test depends on.
    /// </summary>
    static DataManager NewDataManager() => new GameObject("DataManager").AddComponent<DataManager>();

    [Fact]
    public void NotificationsReachTheirHandlers()
    {
        Host.Reset();
        var center = NotificationCenter.DefaultCenter();
        var a = new GameObject("a").AddComponent<Listener>();
        var b = new GameObject("b").AddComponent<Listener>();
        foreach (var l in new[] { a, b })
            foreach (var name in new[] { "Rules_WithNote", "Rules_NoArgument", "Rules_Missing", "Rules_Once" })
                center.AddObserver(l, name);

        // Sent from b's transform, yet a must see that same sender.
        center.PostNotification(b.transform, "Rules_WithNote");
        Assert.Same(b.transform, a.sender);
        center.PostNotification(null, "Rules_WithNote");
        Assert.Null(a.sender);
        center.PostNotification(a, "Rules_NoArgument");
        // No method of that name: nothing happens.
        center.PostNotification(a, "Rules_Missing");
        // Each removes itself while notified, so a second post reaches nobody.
        center.PostNotification(a, "Rules_Once");
        center.PostNotification(a, "Rules_Once");
        var expected = new[] { "WithNote", "WithNote", "NoArgument", "Once" };
        // The expected list holds two WithNote posts and one NoArgument. It holds only one Once,
        // because the second Rules_Once post finds no observer.
        Assert.Equal(expected, a.got);
        Assert.Equal(expected, b.got);

        // A destroyed observer is skipped.
        Object.Destroy(a.gameObject);
        // Destroy takes effect only after a frame, so a counts as gone only after Host.Frame.
        Host.Frame();
        center.PostNotification(null, "Rules_NoArgument");
        // b had four entries, and the NoArgument post adds its fifth. Host.Errors staying empty
        // shows that destroyed a was passed over without throwing.
        Assert.Equal(5, b.got.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SavedGameSurvivesANewDataManager()
    {
        Host.Reset();
        // The folder is kept so that the second Reset points the new world at the same save.
        string folder = Application.persistentDataPath;
        var data = NewDataManager();
        data.ClearLevel(1);
        data.UseATip(2);
        // Achievement 5 is set to unlocked-new, and untouched 6 must still read locked.
        data.setAchieveStateByAchieveIndex(5, data.m_sAchievementUnLockedNew);
        // Comic 1 is set to r, and untouched comic 2 must read l.
        data.setManHua(1, DataManager.ManhuaState.r);

        // The app starts again on the same PlayerPrefs file.
        Host.Reset(folder);
        // This DataManager is built after the restart and must rebuild every checked state from
        // the save alone.
        data = NewDataManager();
        Assert.Equal(data.strPass, data.getLevelState(2));
        Assert.Equal(data.strNeedpass, data.getLevelState(3));
        Assert.Equal(2, data.getTipsState(2));
        // One tip used on level 2 gives state 2, against 3 for untouched level 3.
        Assert.Equal(3, data.getTipsState(3));
        Assert.Equal(data.m_sAchievementUnLockedNew, data.getAchievementStateByIndex(5));
        Assert.Equal(data.m_sAchievementLocked, data.getAchievementStateByIndex(6));
        Assert.Equal(DataManager.ManhuaState.r.ToString(), data.getManhuaState(1));
        Assert.Equal(DataManager.ManhuaState.l.ToString(), data.getManhuaState(2));
        // The list still holds 78 achievements, the same 1 to 78 that the endings fact maps onto.
        Assert.Equal(78, data.getachievementList().Count);
    }

    [Fact]
    public void ClearingALevelOpensTheNextButNotChapterTwo()
    {
        Host.Reset();
        var data = NewDataManager();
        // A fresh save has only level 1 open.
        Assert.Equal(1, data.getLevelMax());
        Assert.Equal(data.strNeedpass, data.getLevelState(2));

        data.ClearLevel(1);
        Assert.Equal(data.strPass, data.getLevelState(2));
        Assert.Equal(2, data.getLevelMax());

        // Clearing each of levels 2 to 20 opens the next one up to 20. Level 21 stays closed.
        for (int level = 2; level <= 20; level++) data.ClearLevel(level);
        Assert.Equal(20, data.getLevelMax());
        Assert.Equal(data.strNeedpass, data.getLevelState(21));

        // Only the chapter-two purchase opens level 21 (lapsLayerController.Callback_buychapterSucc).
        data.Item02Buyed();
        data.setLevelState(21, data.strPass);
        Assert.Equal(21, data.getLevelMax());
        // The last level has no next one to open.
        data.ClearLevel(40);
        Assert.Equal(21, data.getLevelMax());
    }

    [Fact]
    public void AMissingTextKeyGivesKeyIsNull()
    {
        Host.Reset();
        var texts = LocalizationManager.GetInstance;
        // Missing keys return the literal "key is null" rather than throwing. Level 1 has tips
        // only for times 1 to 3, so times 4 is missing.
        Assert.Equal("key is null", texts.GetValue("NoSuchKey"));
        Assert.Equal("key is null", texts.getTipsValueByLevelAndTimes(1, 4));

        // Every key that src reads is there.
        var keys = new List<string> { "AreYouSureToRemoveItem", "skipLevel", "notCarryMore", "day09Battery",
            "Day18HuaPengCount", "day16PasswordWrong", "day36NumWrong", "day40NumWrong", "dayendthe_end",
            "ManhuaNotPlayed", "GetHelpTipsOfAchieve" };
        // D3 pads to three digits, giving AchieveInfo_001 through AchieveInfo_078.
        keys.AddRange(Enumerable.Range(1, 78).Select(i => "AchieveInfo_" + i.ToString("D3")));
        foreach (var key in keys) Assert.NotEqual("key is null", texts.GetValue(key));
        for (int level = 1; level <= 40; level++)
            for (int times = 1; times <= 3; times++)
                Assert.NotEqual("key is null", texts.getTipsValueByLevelAndTimes(level, times));
    }

    [Fact]
    public void EachEndingHasItsOwnAchievement()
    {
        Host.Reset();
        // Each (level, story) pair that src loses with has its own achievement, 1 to 78.
        var stories = "2:1 3:4 4:1 5:1 6:2 7:4 8:1 9:1 10:1 11:4 12:3 13:1 14:2 15:3 16:1 17:1 18:4 19:3 20:4 " +
            "21:1 22:1 23:1 24:2 25:2 26:3 28:2 29:2 30:3 31:1 32:1 33:1 34:1 35:2 37:2 38:2 39:5 40:4";
        // Each pair is expanded to one key per story, and each key is looked up as an index
        // string.
        var indexes = stories.Split(' ').Select(s => s.Split(':').Select(int.Parse).ToArray())
            .SelectMany(p => Enumerable.Range(1, p[1]).Select(story => AchieveAndLoseManager.GetInstance.GetValue(p[0] + "_" + story)))
            .Select(int.Parse).OrderBy(i => i);
        // The sorted indexes must equal 1 to 78 exactly. So no two endings share an achievement,
        // and none is left unused.
        Assert.Equal(Enumerable.Range(1, 78), indexes);
    }
}
