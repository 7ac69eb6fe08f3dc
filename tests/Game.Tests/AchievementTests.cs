// The achievements in the menu scene: the gallery list, an entry's story in the detail layer, the
// locked entry's rewarded video, the red dot and the count, and the story's share button. An
// achievement is unlocked the way the game does it: an ending lost in its level (GameManager.GameLose).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class AchievementTests
{
    /// <summary>The gallery's parts of 01_MenuScene.</summary>
    class Gallery
    {
        public MenuScene Menu;
        public AchievementLayerController List;
        public configDetailAchievementItem Detail;
        public GameObject Tips;
        public Button Close, Share, Ok, No;
        /// <summary>
        /// Entries are numbered from 1, and entry i is child i - 1 of contentList, so Entry(1) is
        /// child 0.
        /// </summary>
        public achieveButtonStateController Entry(int index) =>
            List.contentList.transform.GetChild(index - 1).GetComponent<achieveButtonStateController>();
    }

    /// <summary>
    /// The key pads the index to three digits, so index 7 reads "AchieveInfo_007".
    /// </summary>
    static string Caption(int index) => LocalizationManager.GetInstance.GetValue("AchieveInfo_" + index.ToString("D3"));
    /// <summary>
    /// allAchievePic is indexed from 0, so achievement 5 is element 4.
    /// </summary>
    static Sprite Picture(int index) => GameLoseDataController.instance.allAchievePic[index - 1];

    /// <summary>Loses the ending in its level scene, until the lose layer's buttons show; gives the achievement's index.</summary>
    static int Lose(int level, int story)
    {
        GameManager.instance.LoadSceneWithNum(level);
        Host.Frame();
        Scenes.LevelShell(level);
        GameManager.instance.GameLose(level, story);
        Host.Seconds(0.5f);
        // The index comes from AchieveAndLoseManager under the key "level_story", so Lose(3, 2)
        // looks up "3_2" and parses its value as an int; a value that is not a number throws a
        // FormatException here.
        return int.Parse(AchieveAndLoseManager.GetInstance.GetValue(level + "_" + story));
    }

    /// <summary>The menu scene with the gallery: the list with its entry prefab (ImageShow with the content
    /// image and its lock overlay, the New badge and the number), the detail layer with its close and share
    /// buttons, and the yes/no layer, both closed at load.</summary>
    static Gallery Load()
    {
        var g = new Gallery();
        g.Menu = MenuScene.Load(s =>
        {
            var prefabs = Scenes.Child(null, "Prefabs");
            // Prefabs is inactive, so the btnAchieve template's achieveButtonStateController never
            // wakes in the scene; only copies that end up under an active parent run.
            prefabs.SetActive(false);
            var entry = Scenes.Button(prefabs, "btnAchieve").gameObject;
            entry.AddComponent<achieveButtonStateController>();
            var show = Scenes.Child(entry, "ImageShow");
            // ImageLock is the first child of ImageContent, which is why the tests reach the lock
            // overlay with GetChild(0).
            Scenes.Child(Scenes.Add<Image>(show, "ImageContent").gameObject, "ImageLock").AddComponent<Image>();
            Scenes.Add<Image>(show, "ImageNew");
            Scenes.Label(show, "textNum");
            g.List = s.Achievement.AddComponent<AchievementLayerController>();
            g.List.btnPrefab = entry;
            g.List.contentList = Scenes.Child(s.Achievement, "contentList");
            // The list and the detail layer share this one material object, so the tests can tell
            // a locked picture by reference with Assert.Same.
            g.List.mMaterial = new Material { name = "gray" };

            var d = g.Detail = Scenes.Add<configDetailAchievementItem>(s.Root, "DetailAchievementLayer");
            d.mTextTips = Scenes.Label(d.gameObject, "Text");
            d.mSprite = Scenes.Add<Image>(d.gameObject, "Image").gameObject;
            Scenes.Add<Image>(d.mSprite, "ImageLock");
            d.mNew = Scenes.Add<Image>(d.gameObject, "ImageNew").gameObject;
            d.mMaterial = g.List.mMaterial;
            g.Close = Scenes.Button(d.gameObject, "btnClose", d.setInVisable);
            g.Share = Scenes.Button(d.gameObject, "btnShare", d.callback_btnshare);

            g.Tips = Scenes.Child(s.Root, "tipsYNLayer");
            var scene = Scenes.Child(g.Tips, "scene");
            g.Ok = Scenes.Button(scene, "btnOk");
            g.No = Scenes.Button(scene, "btnNo");
            Scenes.Label(Scenes.Child(scene, "imgWindow"), "Text");
            d.gameObject.SetActive(false);
            g.Tips.SetActive(false);
        });
        Host.Frame();
        // Each entry's own onClick (the prefab's listener).
        foreach (Transform t in g.List.contentList.transform)
            t.GetComponent<Button>().onClick.AddListener(t.GetComponent<achieveButtonStateController>().OnBtnObjClick);
        return g;
    }

    [Fact]
    public void TheListNumbersEveryAchievementAndLockedOnesLookLocked()
    {
        Scenes.Boot();
        int open = Lose(3, 2);
        var g = Load();
        // One entry per achievement, 78 in all, whether unlocked or not.
        Assert.Equal(78, g.List.contentList.transform.childCount);
        for (int i = 1; i <= 78; i++)
        {
            var entry = g.Entry(i).transform;
            var content = entry.Find("ImageShow/ImageContent").GetComponent<Image>();
            Assert.Equal(i.ToString(), entry.Find("ImageShow/textNum").GetComponent<Text>().text);
            Assert.Same(Picture(i), content.sprite);
            // Only the achievement just unlocked (open, from Lose(3, 2)) shows without the gray
            // material; every other entry carries it.
            Assert.Same(i == open ? null : g.List.mMaterial, content.material);
            Assert.Equal(i != open, content.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(i == open, entry.Find("ImageShow/ImageNew").gameObject.activeSelf);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnUnlockedStoryOpensAndIsReadItsBadgeGoingWhenClosed()
    {
        Scenes.Boot();
        int index = Lose(3, 2);
        var g = Load();
        var data = DataManager.instance;
        var d = g.Detail;
        var entry = g.Entry(index);
        var badge = entry.transform.Find("ImageShow/ImageNew").gameObject;
        Press(entry);
        Assert.True(d.gameObject.activeSelf);
        Assert.Equal(Caption(index), d.mTextTips.text);
        Assert.Same(Picture(index), d.mSprite.GetComponent<Image>().sprite);
        Assert.Null(d.mSprite.GetComponent<Image>().material);
        Assert.True(d.mNew.activeSelf);
        // Opening the story already marks it read, yet the list's New badge stays until the detail
        // layer is closed.
        Assert.Equal(data.m_sAchievementUnLockedReaded, data.getAchievementStateByIndex(index));
        Assert.True(badge.activeSelf);

        Press(g.Close);
        Assert.False(d.gameObject.activeSelf);
        Assert.False(badge.activeSelf);
        // Read: it opens again without the New badge.
        Press(entry);
        Assert.False(d.mNew.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALockedStoryAsksForAVideoWhoseRewardShowsItStillLocked()
    {
        Scenes.Boot();
        var g = Load();
        var data = DataManager.instance;
        var d = g.Detail;
        // No ending has been lost on this fresh save, so entry 5 is still locked and asks for a
        // video instead of opening.
        Press(g.Entry(5));
        Assert.True(g.Tips.activeSelf);
        Assert.Equal(LocalizationManager.GetInstance.GetValue("GetHelpTipsOfAchieve"),
            g.Tips.transform.Find("scene/imgWindow/Text").GetComponent<Text>().text);
        Press(g.No);
        Assert.False(g.Tips.activeSelf);

        // The question belongs to the entry last tapped: Yes asks for one video, for entry 7.
        Press(g.Entry(7));
        // The calls are cleared so that the assertion sees only what pressing OK sends.
        Host.AndroidCalls.Clear();
        Press(g.Ok);
        Assert.Equal(new[] { "request_android_video" }, Host.AndroidCalls.Select(c => c.Key));
        // Until the video's reward arrives, the detail layer has no text.
        Assert.Equal("", d.mTextTips.text);

        // This calls the reward callback directly, as if the video had been watched to its end.
        adController.instance.callback_video();
        Assert.False(g.Tips.activeSelf);
        Assert.True(d.gameObject.activeSelf);
        Assert.Equal(Caption(7), d.mTextTips.text);
        var picture = d.mSprite.GetComponent<Image>();
        Assert.Same(Picture(7), picture.sprite);
        // After the reward the picture still carries the gray material and the lock overlay, and
        // the saved state stays locked.
        Assert.Same(d.mMaterial, picture.material);
        Assert.True(picture.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(d.mNew.activeSelf);
        Assert.Equal(data.m_sAchievementLocked, data.getAchievementStateByIndex(7));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheRedDotShowsWhileAnyIsNewAndTheCountTakesNewAndRead()
    {
        Scenes.Boot();
        var g = Load();
        // The red dot's alpha is the test's sign of visibility: 0 hidden, 1 shown.
        float Dot() => g.Menu.RedPoint.GetComponent<Image>().color.a;
        Assert.Equal(0, Dot());
        Assert.Equal("0", g.Menu.AchievementNum.text);
        Assert.Contains("SetUserLevel 0", Umeng.Analytics.Recorded);

        // Two endings are lost, each in its own level; the gallery is rebuilt afterwards because
        // Lose leaves the menu.
        int first = Lose(3, 2), second = Lose(5, 1);
        g = Load();
        Assert.Equal(1, Dot());
        Assert.Equal("2", g.Menu.AchievementNum.text);
        Assert.Contains("SetUserLevel 2", Umeng.Analytics.Recorded);
        // Read in the gallery, one visit each: back from it the dot stays while one is still New.
        foreach (int index in new[] { first, second })
        {
            g.Menu.Tap("btnAchievement");
            Host.Seconds(1);
            Press(g.Entry(index));
            Press(g.Close);
            g.Menu.Tap("btnAchievementTop");
            // After the first visit the second achievement is still New, so the dot shows (1);
            // after the second visit none is New (0).
            Assert.Equal(index == first ? 1 : 0, Dot());
            Host.Seconds(1);
        }
        Umeng.Analytics.Recorded.Clear();
        g = Load();
        Assert.Equal("2", g.Menu.AchievementNum.text);
        Assert.Contains("SetUserLevel 2", Umeng.Analytics.Recorded);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheStorysShareButtonSavesTheScreenThenTweets()
    {
        Scenes.Boot();
        int index = Lose(3, 2);
        var g = Load();
        Press(g.Entry(index));
        Host.AndroidCalls.Clear();
        // The button sound is stopped first, so isPlaying proves that Share itself played it.
        SoundManager.instance.btnSource.Stop();
        Press(g.Share);
        Assert.True(SoundManager.instance.btnSource.isPlaying);
        // The screenshot file exists at once; its name without the extension is what the save call
        // sends half a second later.
        string png = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
        Host.Seconds(0.5f);
        var call = Assert.Single(Host.AndroidCalls);
        Assert.Equal("androidSavePng", call.Key);
        Assert.Equal(Path.GetFileNameWithoutExtension(png), call.Value[0]);
        // The share URL opens only after a second half-second, after the save call.
        Assert.Empty(Host.OpenedUrls);
        Host.Seconds(0.5f);
        Assert.Equal("request_android_banner", Host.AndroidCalls.Last().Key);
        string url = Assert.Single(Host.OpenedUrls);
        const string tweet = "http://twitter.com/intent/tweet?text=";
        Assert.StartsWith(tweet, url);
        string query = url.Substring(tweet.Length);
        // The query may hold only unreserved characters and percent escapes, with + for spaces.
        Assert.Matches("^[A-Za-z0-9%+._~*()!-]*$", query);
        // Each + is turned into a space before decoding, because UnescapeDataString leaves + as it
        // is.
        string text = Uri.UnescapeDataString(query.Replace("+", " "));
        Assert.StartsWith("猫が隠れて出てこない", text);
        Assert.EndsWith("\nIOS: https://itunes.apple.com/jp/app/id1449934504" +
            "\nAndroid: https://play.google.com/store/apps/details?id=com.norrevo.catgame", text);
        Assert.Empty(Host.Errors);
    }
}
