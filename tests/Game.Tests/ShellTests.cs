// The level shell, driven as a player would: the arrows, pause, the item bar, win, lose and tips.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>
/// Each fact builds its level from a fresh boot, then drives it only through presses, taps, drags
/// and Host time. Most facts end by checking that no errors were recorded.
/// </summary>
public class ShellTests
{
    /// <summary>Records the notifications it observes, with their senders.</summary>
    public class Heard : MonoBehaviour
    {
        /// <summary>
        /// names and senders stay parallel: entry i of each list comes from the same post.
        /// </summary>
        public List<string> names = new List<string>();
        public List<Component> senders = new List<Component>();

        public static Heard Of(params string[] names)
        {
            var heard = new GameObject("Heard").AddComponent<Heard>();
            // Each name observed here needs a private method of the same name below, or its posts
            // reach nothing.
            foreach (var name in names) NotificationCenter.DefaultCenter().AddObserver(heard, name);
            return heard;
        }

        /// <summary>
        /// Both lists are filled in one place so they never drift apart.
        /// </summary>
        void Got(string name, Notification note) { names.Add(name); senders.Add(note.sender); }
        void SceneChange(Notification note) => Got("SceneChange", note);
        void onDragEventHandle(Notification note) => Got("onDragEventHandle", note);
        void OnAdShowSuccessCallBack(Notification note) => Got("OnAdShowSuccessCallBack", note);
    }

    /// <summary>A level scene, entered from a fresh start, with the given collectables (name, x, y).</summary>
    static Scenes.Shell Level(int level, params (string name, float x, float y)[] collectables)
    {
        // Boot gives a fresh world with the kept objects, which LevelShell needs for
        // GameManager.instance.
        Scenes.Boot();
        return Scenes.LevelShell(level, s =>
        {
            // Collectables go directly under the Day root. Prop puts them on gameActorLayer with a
            // 1 by 1 collider.
            foreach (var c in collectables) Scenes.Prop<OBJCanPickUpActorController>(s.Day, c.name, c.x, c.y);
        });
    }

    /// <summary>
    /// Reads, for each named button under the layer's "scene" child, whether that button itself is
    /// active.
    /// </summary>
    static bool[] Shown(GameObject layer, params string[] buttons) =>
        buttons.Select(b => layer.transform.Find("scene/" + b).gameObject.activeSelf).ToArray();

    static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void ArrowsMoveTheCameraBetweenTheThreeScenes()
    {
        var s = Level(5);
        var cam = s.Cam;
        var heard = Heard.Of("SceneChange");
        // Reads the left and right arrows afresh on each call.
        bool[] arrows() => new[] { cam.m_btnArrowleft.activeSelf, cam.m_btnArrowright.activeSelf };

        Press(cam.m_btnArrowright);
        // Both arrows are hidden while the camera is moving.
        Assert.Equal(new[] { false, false }, arrows());
        Host.Seconds(0.5f);
        // The right scene's centre is at x = 14.4 and the left scene's at -14.4, with the middle
        // at 0.
        Assert.Equal(14.4f, s.Camera.transform.position.x, 3);
        Assert.Equal(gameCameraController.SceneState.rightScene, cam.m_sceneState);
        // On the right scene only the left arrow shows.
        Assert.Equal(new[] { true, false }, arrows());

        Press(cam.m_btnArrowleft);
        Host.Seconds(0.5f);
        Assert.Equal(gameCameraController.SceneState.middleScene, cam.m_sceneState);
        Assert.Equal(new[] { true, true }, arrows());

        Press(cam.m_btnArrowleft);
        Host.Seconds(0.5f);
        Assert.Equal(-14.4f, s.Camera.transform.position.x, 3);
        Assert.Equal(gameCameraController.SceneState.leftScene, cam.m_sceneState);
        Assert.Equal(new[] { false, true }, arrows());
        // Three moves produced three SceneChange posts.
        Assert.Equal(3, heard.names.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseShowsTheDayAndItsButtonsLeaveOrStay()
    {
        var s = Level(5);
        var cam = s.Cam;
        Press(cam.m_btnPause);
        Host.Frame();
        Assert.True(s.Pause.gameObject.activeSelf);
        // Level 5 shows as "5", without the zero padding of the Day05 object.
        Assert.Equal("5", s.Pause.m_Day.text);
        // Opening pause asks the activity for an in-feed ad and records the event.
        Assert.Equal("request_android_infeedad", Host.AndroidCalls.Last().Key);
        Assert.Contains("Event AddInfeedAd", Umeng.Analytics.Recorded);

        Press(s.Pause.m_btnOk);
        Assert.False(s.Pause.gameObject.activeSelf);
        // Closing with Ok asks for the ad to be hidden.
        Assert.Equal("request_android_hide_infeedad", Host.AndroidCalls.Last().Key);
        Press(cam.m_btnPause);
        Press(s.Pause, "btnBack");
        Assert.False(s.Pause.gameObject.activeSelf);

        Press(cam.m_btnPause);
        Press(s.Pause.m_btnReplay);
        Host.Frame();
        Assert.Equal("01_WhichDayStartScene", Scene());
        // Replay goes back to the day start scene and records a new start of level 5.
        Assert.Contains("StartLevel 5", Umeng.Analytics.Recorded);

        // Replay left the level, so a new shell is built to try the Stage button.
        s = Level(5);
        Press(s.Cam.m_btnPause);
        Press(s.Pause.m_btnStage);
        Host.Frame();
        Assert.Equal("01_MenuScene", Scene());
        Assert.Equal(GameManager.SceneType.scenetype02, GameManager.instance.m_sceneType);
        // Stage returns to the menu in scenetype02 and records level 5 as failed.
        Assert.Contains("FailLevel 5", Umeng.Analytics.Recorded);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TappedItemsFillTheBarUpToFour()
    {
        // Five books two units apart, from x = -4 to x = 4 at y = 4. That is one more than the
        // four slots of the bar.
        var books = Enumerable.Range(1, 5).Select(i => ("Imageitem12book_" + i, -6f + 2 * i, 4f)).ToArray();
        var s = Level(5, books);
        for (int i = 1; i <= 4; i++)
        {
            var prop = s.Day.transform.Find("Imageitem12book_" + i).gameObject;
            Host.Tap(prop);
            // The block is up while the item flies into the bar.
            Assert.True(s.Cam.m_OBJBlock.activeSelf);
            Host.Seconds(0.5f);
            // Unity's bool conversion is false once the tapped prop is destroyed.
            Assert.False(prop);
            Assert.Equal(i, s.Items.Length);
            // A new item goes to the end of the bar and keeps the prefix before its underscore.
            Assert.StartsWith("Imageitem12book_", s.Items[i - 1].name);
            Assert.False(s.Cam.m_OBJBlock.activeSelf);
        }

        // The fifth is refused: it stays in the scene and the tip says so.
        Host.Tap(s.Day.transform.Find("Imageitem12book_5").gameObject);
        Host.Seconds(0.5f);
        Assert.Equal(4, s.Items.Length);
        Assert.NotNull(s.Day.transform.Find("Imageitem12book_5"));
        Assert.True(s.Tips.gameObject.activeSelf);
        Assert.Equal(LocalizationManager.GetInstance.GetValue("notCarryMore"), s.Tips.m_TipsText.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DraggedItemsMeetTargetsComeBackOrGoInTheBin()
    {
        var s = Level(5, ("Imageitem12book_1", -2, 4), ("Imageitem13Saozhou_1", 2, 4));
        var shelf = Scenes.Prop(s.Day, "OBJshelf", -4, -2, 2, 2);
        var heard = Heard.Of("onDragEventHandle");
        // The children are copied with ToArray first, because picking them up destroys them during
        // the loop.
        foreach (Transform prop in s.Day.transform.Cast<Transform>().Where(t => t.name.EndsWith("_1")).ToArray())
        {
            Host.Tap(prop.gameObject);
            Host.Seconds(0.5f);
        }
        // The book is found by its prefix, since its full name changes on return.
        GameObject book() => s.Items.SingleOrDefault(i => i.name.StartsWith("Imageitem12book_"));

        // Dropped on nothing: back to the bar, under a new name.
        string name = book().name;
        // Point (3, 0) has no collider, so the drop meets nothing.
        Host.Drag(book(), Host.ScreenPoint(new Vector3(3, 0, 0)));
        Host.Seconds(0.6f);
        // The returned book has a new name but still counts as one of two items.
        Assert.NotEqual(name, book().name);
        Assert.Equal(2, s.Items.Length);

        // Dropped on the open bin: Yes/No asks; No returns it, Yes removes it.
        var bin = s.Bin.GetComponent<ImgLajitongController>();
        // No comes first, then Yes, so the book is removed only on the second pass.
        foreach (var yes in new[] { false, true })
        {
            Host.Drag(book(), Host.ScreenPoint(s.Bin.transform.position));
            Assert.Equal(ImgLajitongController.ImgLajitongState.lajitong_open, bin.mImgLajitongState);
            Assert.True(s.TipsYN.gameObject.activeSelf);
            Assert.Equal(LocalizationManager.GetInstance.GetValue("AreYouSureToRemoveItem"), s.TipsYN.m_TipsText.text);
            Press(s.TipsYN, yes ? "btnYes" : "btnNo");
            Host.Seconds(0.6f);
            Assert.False(s.TipsYN.gameObject.activeSelf);
            Assert.Equal(ImgLajitongController.ImgLajitongState.lajitong_close, bin.mImgLajitongState);
            // No keeps both items, and Yes leaves only the broom.
            Assert.Equal(yes ? 1 : 2, s.Items.Length);
        }
        Assert.Null(book());

        // Dropped on a level target: the level hears which item met which object.
        Host.Drag(s.Items[0], Host.ScreenPoint(shelf.transform.position));
        Host.Seconds(0.1f);
        // The sender is the collider handler, which holds both the dropped broom and the shelf it
        // met.
        var met = Assert.Single(heard.senders).GetComponent<OBJColliderEventHandle>();
        Assert.StartsWith("Imageitem13Saozhou_", met.selfOBJ.name);
        Assert.Same(shelf, met.otherOBJ);
        // Once used on a target, the broom leaves the bar.
        Assert.Empty(s.Items);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClearingShowsTheClearLayerAndNextGoesOn()
    {
        var s = Level(3);
        GameManager.instance.GameClear();
        var layer = s.Cam.m_OgameClearLayer;
        var buttons = new[] { "btnStage", "btnReplay", "btnNext" };
        Assert.True(layer.activeSelf);
        // The layer appears at once, but its buttons show only after half a second.
        Assert.Equal(new[] { false, false, false }, Shown(layer, buttons));
        Host.Seconds(0.5f);
        Assert.Equal(new[] { true, true, true }, Shown(layer, buttons));
        // Clearing level 3 has already opened level 4 before Next is pressed.
        Assert.Equal(DataManager.instance.strPass, DataManager.instance.getLevelState(4));
        Press(layer.transform.Find("scene/btnNext").gameObject);
        Host.Frame();
        Assert.Equal("01_WhichDayStartScene", Scene());
        Assert.Equal(4, GameManager.instance.m_selectedLevel);

        // Level 20 ends chapter one: 21 stays locked unless bought, and Next goes back to the menu.
        s = Level(20);
        GameManager.instance.GameClear();
        Host.Seconds(0.5f);
        // Clearing 20 leaves 21 closed.
        Assert.Equal(DataManager.instance.strNeedpass, DataManager.instance.getLevelState(21));
        Press(s.Cam.m_OgameClearLayer.transform.Find("scene/btnNext").gameObject);
        Host.Frame();
        Assert.Equal("01_MenuScene", Scene());
        Assert.Equal(GameManager.SceneType.scenetype02, GameManager.instance.m_sceneType);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LosingShowsTheLoseLayerAndTheStoryNewOnce()
    {
        var s = Level(12);
        var window = s.Cam.m_imgWindow.GetComponent<configImgWindowController>();
        // The index comes from the same table the game reads for the ending 12_3.
        int index = int.Parse(AchieveAndLoseManager.GetInstance.GetValue("12_3"));
        GameManager.instance.GameLose(12, 3);
        var layer = s.Cam.m_OgameLoseLayer;
        Assert.True(layer.activeSelf);
        Assert.Equal(new[] { false, false }, Shown(layer, "btnStage", "btnReplay"));
        Host.Seconds(0.5f);
        Assert.Equal(new[] { true, true }, Shown(layer, "btnStage", "btnReplay"));
        // allAchieveKey is zero-based, so index - 1 picks this ending's text.
        Assert.Equal(GameLoseDataController.instance.allAchieveKey[index - 1], window.mText.text);
        Assert.True(window.mNewImage.gameObject.activeSelf);
        var data = DataManager.instance;
        Assert.Equal(data.m_sAchievementUnLockedNew, data.getAchievementStateByIndex(index));
        // Only this achievement has left the locked state.
        Assert.Single(data.getachievementList(), a => a.v_ste != data.m_sAchievementLocked);

        // Once read in the gallery, losing the same way again leaves it read, without the New badge.
        data.setAchieveStateByAchieveIndex(index, data.m_sAchievementUnLockedReaded);
        GameManager.instance.GameLose(12, 3);
        Assert.Equal(data.m_sAchievementUnLockedReaded, data.getAchievementStateByIndex(index));
        Assert.False(window.mNewImage.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TipsShowTheTextAndALockStopsTaps()
    {
        var s = Level(5, ("Imageitem12book_1", 0, 4));
        // The text given is shown unchanged.
        GameManager.instance.GameTips("Look under the bed");
        Assert.True(s.Tips.gameObject.activeSelf);
        Assert.Equal("Look under the bed", s.Tips.m_TipsText.text);
        Press(s.Tips, "btnBack");
        Assert.False(s.Tips.gameObject.activeSelf);

        var book = s.Day.transform.Find("Imageitem12book_1").gameObject;
        // While locked, tapping the book adds nothing. After GameUnLock the same tap picks it up.
        s.Cam.GameLock();
        Host.Tap(book);
        Host.Seconds(0.5f);
        Assert.Empty(s.Items);
        s.Cam.GameUnLock();
        Host.Tap(book);
        Host.Seconds(0.5f);
        Assert.Single(s.Items);
        Assert.Empty(Host.Errors);
    }
}
