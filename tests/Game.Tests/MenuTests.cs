// The menu scene, level select and the level intro card, driven as a player would: button taps
// (onClick) and time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>
/// Each test first calls Scenes.Boot, drives scenes only through button taps and Host time, and
/// ends by asserting that Host.Errors stayed empty.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Reads the world x, so a panel that moves only with its parent layer still shows the shift.
    /// </summary>
    static float X(GameObject go) => go.transform.position.x;
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MenuStartsRefreshedAndEachSlideBlocksInputUntilItEnds()
    {
        Scenes.Boot();
        var data = DataManager.instance;
        // Achievement 4 is left new (unread) and 9 read, so the menu should wake with its red dot
        // opaque (alpha 1) and a count of "2".
        data.setAchieveStateByAchieveIndex(4, data.m_sAchievementUnLockedNew);
        data.setAchieveStateByAchieveIndex(9, data.m_sAchievementUnLockedReaded);
        // Cleared before the load, so the calls asserted below are only those the menu makes on
        // waking.
        Host.AndroidCalls.Clear();
        var s = MenuScene.Load();
        var m = s.Menu;
        Assert.Equal(1, s.RedPoint.GetComponent<Image>().color.a);
        Assert.Equal("2", s.AchievementNum.text);
        Assert.True(SoundManager.instance.bmgSource.isPlaying);
        Assert.Equal(new[] { "request_android_banner", "request_android_loadAD", "request_android_hide_infeedad" },
            Host.AndroidCalls.Select(c => c.Key));

        // Records the x of each moved object, taps, then checks that the block layer stays up
        // through 0.9 s, is gone at 1 s, and that every object moved by exactly dx.
        void Slide(string button, float dx, params GameObject[] moved)
        {
            var from = moved.Select(X).ToArray();
            s.Tap(button);
            Assert.True(s.Block.activeSelf);
            Host.Seconds(0.9f);
            Assert.True(s.Block.activeSelf);
            Host.Seconds(0.1f);
            Assert.False(s.Block.activeSelf);
            Assert.Equal(from.Select(x => x + dx), moved.Select(X));
        }
        var layers = new[] { s.Main, s.Select, s.Achievement };
        // Start moves all three layers by -8: Main goes from 0 to -8 and Select from +8 to 0.
        Slide("btnStart", -8, layers);
        // A chapter slides its level panel in, the chapter list and the pet out.
        foreach (var (chapter, panel) in new[] { ("btnChapter01", m.PanelButtonChapter01), ("btnChapter02", m.PanelButtonChapter02) })
        {
            // A chapter's level panel sits at +8 inside Select, so -8 brings it to 0 while the
            // list and pet leave the view.
            Slide(chapter, -8, panel, m.PanelButtonChapter03, m.m_ActorChongwu);
            Slide("btnTop", 8, panel, m.PanelButtonChapter03, m.m_ActorChongwu);
        }
        Slide("btnTop", 8, layers);
        // The chapter list slides out as far as it slid in, so it rests on its layer again.
        Assert.Equal(X(s.Select), X(m.PanelButtonChapter03), 3);
        // The gallery sits at -8, so +8 brings it to 0 and moves Main to +8.
        Slide("btnAchievement", 8, layers);
        // Seen in the gallery: coming back clears the red dot.
        data.setAchieveStateByAchieveIndex(4, data.m_sAchievementUnLockedReaded);
        Slide("btnAchievementTop", -8, layers);
        // The net shift is -8 +8 +8 -8 = 0, so Main is back where it started.
        Assert.Equal(0, X(s.Main));
        Assert.Equal(0, s.RedPoint.GetComponent<Image>().color.a);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BackFromALevelTheMenuOpensOnTheChapterListWithoutMusic()
    {
        Scenes.Boot();
        // With this scene type set before the load, the menu should slide to the select layer on
        // its own. The block is up at once, and after 1 s Select rests at 0 with no music.
        GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
        var s = MenuScene.Load();
        Assert.True(s.Block.activeSelf);
        Host.Seconds(1);
        Assert.Equal(0, X(s.Select));
        Assert.False(s.Block.activeSelf);
        Assert.False(SoundManager.instance.bmgSource.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MenuButtonsOpenTheirLayersAndScenes()
    {
        Scenes.Boot();
        var s = MenuScene.Load();
        s.Tap("btnSetting");
        s.Tap("btnShop");
        Assert.True(s.Setting.activeSelf);
        Assert.True(s.Shop.activeSelf);
        // Each button loads another scene, so each gets a freshly loaded menu. Host.Frame lets the
        // load take effect before the active scene name is read.
        foreach (var (button, scene) in new[] { ("btnHelp", "00_TheHelpSceneSpine"), ("btnDonghua", "00_TheManhuaScene"),
            ("btnContinue", "03_EndScene"), ("btnAbout", "00_TheAboutUsScene") })
        {
            MenuScene.Load().Tap(button);
            Host.Frame();
            Assert.Equal(scene, Scene);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALevelButtonShowsItsStateAndTheSecondTapStartsTheLevel()
    {
        Scenes.Boot();
        // With levels 1 and 2 cleared, 3 is the highest open level and 4 stays locked.
        DataManager.instance.ClearLevel(1);
        DataManager.instance.ClearLevel(2);
        var s = MenuScene.Load();
        var open = s.Level(2);
        var locked = s.Level(4);
        var picture = s.Actor.GetComponent<Image>();
        Assert.True(open.Text_blue.activeSelf && !open.Text_gray.activeSelf);
        Assert.True(!locked.Text_blue.activeSelf && locked.Text_gray.activeSelf);
        // The marker and the picture sit on the highest open level.
        Assert.Equal(s.Level(3).transform.position, s.Marker.transform.position);
        Assert.Equal("tip3", picture.sprite.name);

        // A locked level ignores taps.
        s.OpenChapter(1);
        // Two presses are made, because on an open level the second press starts it. A locked
        // level must do neither.
        Press(locked);
        Press(locked);
        Host.Frame();
        Assert.Equal(s.Level(3).transform.position, s.Marker.transform.position);
        Assert.Equal("01_MenuScene", Scene);

        // The first press on an open level only moves the marker and the picture to it. The second
        // press on the same level loads the level.
        Press(open);
        Host.Frame();
        Assert.Equal(open.transform.position, s.Marker.transform.position);
        Assert.Equal("tip2", picture.sprite.name);
        Assert.Equal("01_MenuScene", Scene);
        Press(open);
        Host.Frame();
        Assert.Equal("01_WhichDayStartScene", Scene);
        Assert.Equal(2, GameManager.instance.m_selectedLevel);
        Assert.Equal(GameManager.SceneOfLast.BackToWhichDayScene, GameManager.instance.mSceneOfLast);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Levels1And21StartWithTheirComicWhileItIsUnseen()
    {
        Scenes.Boot();
        DataManager.instance.setLevelState(21, DataManager.instance.strPass);
        var s = MenuScene.Load();
        // Level 21 is the highest open level, so the marker is there already and one tap starts it.
        s.OpenChapter(2);
        Press(s.Level(21));
        Host.Frame();
        Assert.Equal("00_SpineScene2", Scene);
        Assert.Equal(21, GameManager.instance.m_selectedLevel);
        Assert.Equal(GameManager.SceneOfLast.BackToWhichDayScene, GameManager.instance.mSceneOfLast);

        // Level 21 stays the highest open level after the reload, so level 1 needs one press to
        // take the marker and a second to start.
        s = MenuScene.Load();
        s.OpenChapter(1);
        Press(s.Level(1));
        Press(s.Level(1));
        Host.Frame();
        Assert.Equal("00_SpineScene1", Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASkippedLevelShowsItsBadge()
    {
        Scenes.Boot();
        // A tips state of -1 marks the level skipped. Level 3 is index 2 in chapter 1. Level 25 is
        // index 4 in each panel that starts at 21.
        DataManager.instance.setTipsState(3, -1);
        DataManager.instance.setTipsState(25, -1);
        var s = MenuScene.Load();
        // Child 2 is ImageBadge, because Panel adds Text_blue, Text_gray and the badge in that
        // order.
        int[] Badges(List<GameObject> buttons) =>
            Enumerable.Range(0, 20).Where(i => buttons[i].transform.GetChild(2).gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { 2 }, Badges(s.Chapter1.mBtnList));
        foreach (var panel in new[] { s.Chapter2.mBtnList, s.Chapter3.mBtnList, s.Help.mBtnList })
            Assert.Equal(new[] { 4 }, Badges(panel));
        Assert.Empty(Host.Errors);
    }

    /// <summary>01_WhichDayStartScene: the day card (its picture optional) and the curtain.</summary>
    static WhichDayStartController IntroCard(int level, bool picture = true)
    {
        // Set before the load, so the card built below shows this level when it wakes.
        GameManager.instance.m_selectedLevel = level;
        SceneManager.LoadScene("01_WhichDayStartScene");
        Host.Frame();
        var canvas = Scenes.Child(null, "Canvas");
        // Kept inactive while fields are assigned, so the components added to it don't wake until
        // the card and curtain are fully wired.
        canvas.SetActive(false);
        var card = Scenes.Add<WhichDayStartController>(canvas, "WhichDayStart");
        card.m_whichday = Scenes.Label(card.gameObject, "TextDay");
        if (picture) card.m_tipsImage = MenuScene.TipImage(card.gameObject).gameObject;
        Scenes.Add<imgMengbanController>(canvas, "imgMengban");
        canvas.SetActive(true);
        Host.Frame();
        return card;
    }

    [Fact]
    public void TheIntroCardShowsTheDayAndLoadsItThreeSecondsLater()
    {
        Scenes.Boot();
        Host.AndroidCalls.Clear();
        var card = IntroCard(7);
        Assert.Equal("7", card.m_whichday.text);
        Assert.Equal("tip7", card.m_tipsImage.GetComponent<Image>().sprite.name);
        Assert.True(SoundManager.instance.bmgSource.isPlaying);
        Assert.Equal(new[] { "request_android_loadAD", "request_android_hide_infeedad" }, Host.AndroidCalls.Select(c => c.Key));
        // At 2.9 s the card is still up. By 3.1 s the day scene has loaded, its name padding the
        // level to two digits: 7 becomes "Day07".
        Host.Seconds(2.9f);
        Assert.Equal("01_WhichDayStartScene", Scene);
        Host.Seconds(0.2f);
        Assert.Equal("Day07", Scene);

        // Past the last level (allLevel) the card stays.
        IntroCard(41, picture: false);
        Host.Seconds(3.5f);
        Assert.Equal("01_WhichDayStartScene", Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AScreenOfRatioPoint51OrLessGetsTheLargerViewOnBlack()
    {
        Scenes.Boot();
        // 540/1080 = 0.5, which is within 0.51, so it gets size 11.8 on black. 720/1280 = 0.5625
        // keeps 12.8 and a background that isn't black.
        foreach (var (w, h, size) in new[] { (540, 1080, 11.8f), (720, 1280, 12.8f) })
        {
            Host.ScreenWidth = w;
            Host.ScreenHeight = h;
            // Built inactive, so the controller wakes with the tag, camera and starting size
            // already set.
            var go = Scenes.Child(null, "Main Camera");
            go.SetActive(false);
            go.tag = "MainCamera";
            var camera = go.AddComponent<Camera>();
            camera.orthographicSize = 12.8f;
            go.AddComponent<ResolutionRatioController>();
            go.SetActive(true);
            Host.Frame();
            Assert.Equal(size, camera.orthographicSize);
            Assert.Equal(w == 540, camera.backgroundColor == new Color(0, 0, 0, 1));
            // Destroyed and a frame run, so the next pass's new camera is the only "Main Camera"
            // left.
            Object.Destroy(go);
            Host.Frame();
        }
        Assert.Empty(Host.Errors);
    }
}
