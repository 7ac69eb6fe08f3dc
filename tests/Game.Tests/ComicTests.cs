// The comics (the help comic, comics 1 to 3 and their gallery), the intro cutscene, the ending and
// the way to the about scene: each scene built as its scene file would hold it, driven by buttons
// and time.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class ComicTests
{
    /// <summary>
    /// Every comic controller built by Comic gets this waittime, in seconds, and the timing tests
    /// step around it.
    /// </summary>
    const float Wait = 5;
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// A comic counts as seen when its saved state equals the name of ManhuaState.r.
    /// </summary>
    static bool Seen(int comic) => DataManager.instance.getManhuaState(comic) == DataManager.ManhuaState.r.ToString();

    /// <summary>A comic scene: its controller (waittime set), the comic's IsLockedController and the
    /// Skip button, woken; gives the Skip button.</summary>
    static Button Comic<T>(int comic) where T : MonoBehaviour
    {
        var root = new GameObject("Spine");
        // The root stays inactive while its parts are added, so the controller wakes only after
        // waittime and the children are in place.
        root.SetActive(false);
        // T is constrained only to MonoBehaviour, so waittime and CallbackSkip are bound at run
        // time; a T lacking either throws when it is reached.
        dynamic c = root.AddComponent<T>();
        c.waittime = Wait;
        Scenes.Add<IsLockedController>(root, "IsLocked").index = comic;
        var skip = Scenes.Button(root, "btnSkip", () => c.CallbackSkip());
        root.SetActive(true);
        // One frame runs so that the controller's Start is called.
        Host.Frame();
        return skip;
    }

    /// <summary>The gallery: comic buttons "1" to "3" (each with its lock overlay), the tips layer,
    /// Back, rate and feedback; loaded as the menu loads it.</summary>
    static GameObject Gallery()
    {
        SceneManager.LoadScene("00_TheManhuaScene");
        // The load takes effect in the frame's end step, which destroys roots not kept on load, so
        // the gallery is built only after that frame.
        Host.Frame();
        var root = new GameObject("TheManhuaScene");
        root.SetActive(false);
        var gallery = root.AddComponent<TheManhuaSceneController>();
        var tips = Scenes.Add<tipsLayerController>(root, "tipLayer");
        tips.m_TipsText = Scenes.Label(tips.gameObject, "Text");
        tips.gameObject.SetActive(false);
        gallery.mTipsLayer = tips.gameObject;
        for (int i = 1; i <= 3; i++)
        {
            var b = Scenes.Button(root, i.ToString());
            b.gameObject.AddComponent<TheManhuaButtonController>();
            Scenes.Child(Scenes.Child(b.gameObject, "Image"), "Lock");
            // b is declared inside the loop, so each listener passes its own button, not the last
            // one.
            b.onClick.AddListener(() => gallery.EnterManhua(b.gameObject));
        }
        Scenes.Button(root, "btnTop", gallery.callback_btnTop);
        Scenes.Button(root, "btnRate", gallery.rate);
        Scenes.Button(root, "btnFeedback", gallery.feedback);
        root.SetActive(true);
        Host.Frame();
        return root;
    }

    [Fact]
    public void HelpComicLoadsTheMenuOnceAfterItsTimeOrOnSkip()
    {
        // The whole scene is booted twice: once letting the timer run out and once pressing Skip.
        foreach (bool skip in new[] { false, true })
        {
            Scenes.Boot();
            int loads = 0;
            UnityAction<Scene, LoadSceneMode> count = (s, m) => loads++;
            SceneManager.sceneLoaded += count;
            try
            {
                var btnSkip = Comic<SpineHelpSceneController>(0);
                Assert.True(SoundManager.instance.bmgSource.isPlaying);
                Assert.True(Seen(0));
                if (skip)
                {
                    btnSkip.onClick.Invoke();
                    Host.Frame();
                }
                else
                {
                    // At 4.8 seconds nothing has loaded yet; 0.3 seconds more passes the 5-second
                    // waittime.
                    Host.Seconds(Wait - 0.2f);
                    Assert.Equal(0, loads);
                    Host.Seconds(0.3f);
                }
                Assert.Equal("01_MenuScene", Scene);
                // Waiting longer than waittime again shows that neither the timer nor Skip
                // triggers a second load.
                Host.Seconds(Wait + 1);
                Assert.Equal(1, loads);
            }
            finally { SceneManager.sceneLoaded -= count; }
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ComicsLeadOnToTheLevelOrBackToTheGallery()
    {
        Scenes.Boot();
        // Level 1 is the highest open level on a new save, so its button is selected.
        var button = MenuScene.Load().Level(1).GetComponent<Button>();

        // Comic 1 is not seen yet: it plays first, then leads on to level 1's intro card.
        button.onClick.Invoke();
        Host.Frame();
        Assert.Equal("00_SpineScene1", Scene);
        Comic<SpineSceneController>(1);
        Assert.True(Seen(1));
        Host.Seconds(Wait + 0.1f);
        Assert.Equal("01_WhichDayStartScene", Scene);

        // Comics 2 and 3, seen before, opened from the gallery go back to it (2 on Skip, 3 after its time).
        DataManager.instance.setManHua(2, DataManager.ManhuaState.r);
        DataManager.instance.setManHua(3, DataManager.ManhuaState.r);
        foreach (int comic in new[] { 2, 3 })
        {
            Press(Gallery(), comic.ToString());
            Host.Frame();
            Assert.Equal("00_SpineScene" + comic, Scene);
            if (comic == 2)
            {
                // Skip is pressed as soon as the comic starts.
                Comic<SpineSceneController>(2).onClick.Invoke();
                Host.Frame();
            }
            else
            {
                Comic<SpineEnd2SceneController>(3);
                // Comic 3 is left to its timer, 0.1 seconds past waittime.
                Host.Seconds(Wait + 0.1f);
            }
            Assert.Equal("00_TheManhuaScene", Scene);
        }

        // About: comic 3 goes to the about scene when mSceneOfLast says BackToMainScene (which
        // nothing in the game sets today).
        GameManager.instance.mSceneOfLast = GameManager.SceneOfLast.BackToMainScene;
        // Skip on comic 3 now leads to the about scene, not the gallery.
        Comic<SpineEnd2SceneController>(3).onClick.Invoke();
        Host.Frame();
        Assert.Equal("00_TheAboutUsScene", Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GalleryTipsOnAnUnseenComicAndGoesBackToTheMenu()
    {
        Scenes.Boot();
        DataManager.instance.setManHua(1, DataManager.ManhuaState.r);
        var gallery = Gallery();
        // Opening the gallery asks the Android side to hide the in-feed ad.
        Assert.Contains(Host.AndroidCalls, c => c.Key == "request_android_hide_infeedad");
        GameObject Lock(string comic) => gallery.transform.Find(comic + "/Image/Lock").gameObject;
        // Comic 1 was marked seen, so its lock is hidden; comic 2 is unseen and stays locked.
        Assert.False(Lock("1").activeSelf);
        Assert.True(Lock("2").activeSelf);

        // A player taps comic 2, not seen yet: the tip says so and the gallery stays.
        Press(gallery, "2");
        Host.Frame();
        var tips = gallery.GetComponent<TheManhuaSceneController>().mTipsLayer;
        Assert.True(tips.activeSelf);
        Assert.Equal(LocalizationManager.GetInstance.GetValue("ManhuaNotPlayed"), tips.GetComponentInChildren<Text>().text);
        Assert.Equal("00_TheManhuaScene", Scene);

        Press(gallery, "btnRate");
        Press(gallery, "btnFeedback");
        // Both buttons open the same page, and each one opens it once.
        Assert.Equal(new[] { "http://www.studio-site.example/", "http://www.studio-site.example/" }, Host.OpenedUrls);

        // Back: the menu opens fresh, with its music (also after the ending, which set scenetype02).
        GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
        Press(gallery, "btnTop");
        Host.Frame();
        Assert.Equal("01_MenuScene", Scene);
        Assert.Equal(GameManager.SceneType.scenetype01, GameManager.instance.m_sceneType);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void IntroPlaysItsTimelineThenTheMenuOrSkips()
    {
        tk2dSpriteAnimator cat = null, girl = null, fridge = null;
        Day00Story story = null;
        // Intro boots afresh and reassigns the captured locals, so the second run checks the new
        // story and actors.
        void Intro()
        {
            Scenes.Boot();
            var root = new GameObject("Day00");
            root.SetActive(false);
            story = root.AddComponent<Day00Story>();
            story.mActorCat = (cat = Scenes.Add<tk2dSpriteAnimator>(root, "cat")).gameObject;
            story.mActorGirl = (girl = Scenes.Add<tk2dSpriteAnimator>(root, "girl")).gameObject;
            story.mActorBingXiang = (fridge = Scenes.Add<tk2dSpriteAnimator>(root, "bingxiang")).gameObject;
            story.mMaoLiang = Scenes.Child(root, "maoliang");
            story.mWhereMyCat = Scenes.Child(root, "whereMyCat");
            story.mMaoLiang.SetActive(false);
            story.mWhereMyCat.SetActive(false);
            root.SetActive(true);
            Host.Frame();
        }

        Intro();
        Assert.True(SoundManager.instance.bmgSource.isPlaying);
        var cues = new (float at, tk2dSpriteAnimator actor, string clip)[]
        {
            (0, cat, "catsleep"), (3, cat, "catJump"), (4, cat, "catRun"), (8, girl, "girlDuanZheMaoLiang"),
            (12, girl, "girlPazhezhao"), (15, girl, "girlDun"), (18, girl, "girlKaibingxiang"), (21, girl, "girlMeizhaodao"),
        };
        foreach (var cue in cues)
        {
            // This steps to 0.1 seconds past each cue. For example, at time 3.1 the next cue at 4
            // needs 0.9 seconds. CurrentClip keeps the last clip's name after the animator's
            // Update stops it, so the check still holds.
            Host.Seconds(cue.at + 0.1f - Time.time);
            Assert.Equal(cue.clip, cue.actor.CurrentClip);
        }
        Assert.Equal("opengate", fridge.CurrentClip);
        Assert.True(story.mMaoLiang.activeSelf && story.mWhereMyCat.activeSelf);
        // At 23.9 seconds no scene has loaded yet (the name is still empty); 0.2 seconds more,
        // past 24, brings the menu.
        Host.Seconds(23.9f - Time.time);
        Assert.Equal("", Scene);
        Host.Seconds(0.2f);
        Assert.Equal("01_MenuScene", Scene);
        Assert.Empty(Host.Errors);

        Intro();
        story.skip();
        Host.Frame();
        Assert.Equal("01_MenuScene", Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EndingCountsTheDaysShowsTheEndAndOkGoesToTheChapterList()
    {
        Scenes.Boot();
        var sound = SoundManager.instance;
        sound.bmgSourcePlay();
        // The end scene: the camera with its tip layer (OK inside), and the story's objects.
        var camera = new GameObject("Main Camera");
        camera.SetActive(false);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var tips = Scenes.Add<tipsLayerController>(camera, "tipLayer");
        tips.m_TipsText = Scenes.Label(tips.gameObject, "Text");
        var back = Scenes.Button(tips.gameObject, "btnBack", tips.callback_BtnBack);
        var ok = Scenes.Button(tips.gameObject, "btnOk");
        tips.gameObject.SetActive(false);
        // The tip layer is handed to the camera's controller; the camera is tagged MainCamera so
        // that Camera.main can find it.
        camera.AddComponent<gameCameraController>().m_OtipLayer = tips.gameObject;
        var root = new GameObject("DayEnd");
        root.SetActive(false);
        var end = root.AddComponent<DayEnd>();
        end.m_OCat = Scenes.Add<tk2dSpriteAnimator>(root, "cat").gameObject;
        end.m_OActorGirl = Scenes.Add<tk2dSpriteAnimator>(root, "girl").gameObject;
        end.m_MenuScene = Scenes.Child(root, "MenuScene");
        end.m_dayTips = Scenes.Label(root, "dayTips");
        end.btnOk = ok;
        end.m_tipsLayer = tips.gameObject;
        camera.SetActive(true);
        root.SetActive(true);
        Host.Frame();

        Assert.False(sound.bmgSource.isPlaying);
        Assert.True(sound.effectEnd.isPlaying);
        Host.Seconds(3.1f);
        Assert.False(end.m_MenuScene.activeSelf);
        // At 3.1 seconds the day counter is somewhere between 10 and 20.
        Assert.InRange(int.Parse(end.m_dayTips.text), 10, 20);
        // OK does nothing before the end tip.
        ok.onClick.Invoke();
        Host.Frame();
        Assert.Equal("", Scene);

        // At about 10 seconds in, the end tip opens with the girl's winning clip.
        Host.Seconds(7.1f);
        Assert.True(tips.gameObject.activeSelf);
        Assert.Equal(LocalizationManager.GetInstance.GetValue("dayendthe_end"), tips.m_TipsText.text);
        Assert.Equal("girlWinGame", end.m_OActorGirl.GetComponent<tk2dSpriteAnimator>().CurrentClip);
        // Back does not close the tip layer in the ending, unlike OK later.
        back.onClick.Invoke();
        Assert.True(tips.gameObject.activeSelf);
        // Thirty-five seconds more leaves the day counter at 201.
        Host.Seconds(35);
        Assert.Equal("201", end.m_dayTips.text);

        ok.onClick.Invoke();
        Host.Frame();
        Assert.Equal("01_MenuScene", Scene);
        // The ending leaves m_sceneType at scenetype02, the case the gallery's Back test sets by
        // hand.
        Assert.Equal(GameManager.SceneType.scenetype02, GameManager.instance.m_sceneType);
        Assert.Empty(Host.Errors);
    }
}
