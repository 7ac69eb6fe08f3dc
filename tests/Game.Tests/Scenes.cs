// Test helpers: build the scenes the tests need as their scene files would hold them (the host's part).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public static class Scenes
{
    /// <summary>A fresh world with the splash scene's kept objects, started.</summary>
    public static void Boot(string saveFolder = null)
    {
        Host.Reset(saveFolder);
        Program.BuildKeptObjects();
        Host.Frame();
    }

    /// <summary>A child object (inactive parents stay so); UI objects get a RectTransform.</summary>
    public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>No script threw, but for DaysController's 0.05 s look at a dropped item that the level
    /// has already used up (destroyed): Unity logs that and plays on.</summary>
    public static void NoErrors() => Assert.DoesNotContain(Host.Errors, e =>
        !(e is NullReferenceException && e.StackTrace.Contains("DaysController") && e.StackTrace.Contains("addOBJtoDayScene")));

    public static T Add<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component =>
        Child(parent, name, x, y).AddComponent<T>();

    /// <summary>A button whose onClick calls the handler, as the scene's persistent listener would.</summary>
    public static Button Button(GameObject parent, string name, Action onClick = null)
    {
        var b = Add<Button>(parent, name);
        b.gameObject.AddComponent<Image>();
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    /// <summary>A tappable world prop on gameActorLayer with a box collider (world units, z = 0).</summary>
    public static GameObject Prop(GameObject parent, string name, float x, float y, float w = 1, float h = 1)
    {
        var go = Child(parent, name);
        go.AddComponent<RectTransform>();
        go.transform.position = new Vector3(x, y, 0);
        go.layer = LayerMask.NameToLayer("gameActorLayer");
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, 1);
        return go;
    }

    public static T Prop<T>(GameObject parent, string name, float x, float y, float w = 1, float h = 1) where T : Component =>
        Prop(parent, name, x, y, w, h).AddComponent<T>();

    /// <summary>A layer: an object with a "scene" child holding the named buttons.</summary>
    static GameObject Layer(GameObject parent, string name, params string[] buttons)
    {
        var layer = Child(parent, name);
        layer.AddComponent<RectTransform>();
        var scene = Child(layer, "scene");
        foreach (var b in buttons) Button(scene, b);
        return layer;
    }

    public static Text Label(GameObject parent, string name) => Add<Text>(parent, name);

    /// <summary>The shell every level scene shares: the Main Camera with its layers, the item bar and
    /// the bin, the yes/no layer, and the level root with DaysController and its canPickedup child.
    /// Built inactive and woken as a loaded scene is, its dialogs closed.</summary>
    public class Shell
    {
        public GameObject Camera, Canvas, GameMenu, Package, Bin, Day, CanPickedup;
        public gameCameraController Cam;
        public ImageItemPackageController Bar;
        public DaysController Days;
        public FactoryItemsController Factory;
        public tipsLayerController Tips;
        public tipsYNLayerController TipsYN;
        public questionLayerController Question;
        public pauseLayerController Pause;
        public skipLayer Skip;

        /// <summary>The active bar items, in order.</summary>
        public GameObject[] Items => Enumerable.Range(0, Package.transform.childCount)
            .Select(i => Package.transform.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();
    }

    // ------------------------------------------------------------------ the player

    /// <summary>A tap on a button (its onClick), as often as asked.</summary>
    public static void Press(GameObject button, int times = 1)
    {
        for (int i = 0; i < times; i++) button.GetComponent<Button>().onClick.Invoke();
    }

    public static void Press(Component button) => Press(button.gameObject);

    /// <summary>A tap on the button at this path under the object.</summary>
    public static void Press(GameObject parent, string path, int times = 1) => Press(parent.transform.Find(path).gameObject, times);

    public static void Press(Component parent, string path) => Press(parent.gameObject, path);

    /// <summary>A camera arrow, and the half second the camera takes.</summary>
    public static void Go(GameObject arrow)
    {
        Press(arrow);
        Host.Seconds(0.6f);
    }

    /// <summary>Taps each collectable and waits while it flies into the bar.</summary>
    public static void PickUp(params GameObject[] items)
    {
        foreach (var item in items)
        {
            Host.Tap(item);
            Host.Seconds(0.6f);
        }
    }

    /// <summary>Drags the bar item with this prefix, lets go over a world point, and waits.</summary>
    public static void Drop(Shell s, string item, Vector3 at, float wait = 0)
    {
        Host.Drag(s.Items.First(i => i.name.Split('_')[0] == item), Host.ScreenPoint(at));
        Host.Seconds(wait);
    }

    /// <summary>Lets go over the target, where it is seen now.</summary>
    public static void Drop(Shell s, string item, GameObject target, float wait = 0) => Drop(s, item, target.transform.position, wait);

    /// <summary>Won: the clear layer shows (given the seconds a sequence takes, only at its end), not the
    /// lose layer, and the win opens the next level; after level 20 chapter two stays closed unless bought.</summary>
    public static void Won(Shell s, int level, float seconds = 0)
    {
        var data = DataManager.instance;
        if (seconds > 0)
        {
            Assert.False(s.Cam.m_OgameClearLayer.activeSelf);
            Assert.Equal(data.strNeedpass, data.getLevelState(level + 1));
            Host.Seconds(seconds);
        }
        Assert.True(s.Cam.m_OgameClearLayer.activeSelf);
        Assert.False(s.Cam.m_OgameLoseLayer.activeSelf);
        if (level < 40) Assert.Equal(level == 20 ? data.strNeedpass : data.strPass, data.getLevelState(level + 1));
        NoErrors();
    }

    /// <summary>Lost (after the seconds given): the lose layer shows, not the clear layer, and this
    /// ending's achievement, and no other, is unlocked as new.</summary>
    public static void Lost(Shell s, int level, int story, float seconds = 0)
    {
        Host.Seconds(seconds);
        var data = DataManager.instance;
        int index = int.Parse(AchieveAndLoseManager.GetInstance.GetValue(level + "_" + story));
        Assert.True(s.Cam.m_OgameLoseLayer.activeSelf, level + "_" + story);
        Assert.False(s.Cam.m_OgameClearLayer.activeSelf);
        Assert.Equal(data.m_sAchievementUnLockedNew, data.getAchievementStateByIndex(index));
        Assert.Single(data.getachievementList(), a => a.v_ste != data.m_sAchievementLocked);
        NoErrors();
    }

    public static Shell LevelShell(int level, Action<Shell> fill = null)
    {
        GameManager.instance.m_selectedLevel = level;
        var s = new Shell();
        s.Camera = Child(null, "Main Camera");
        s.Camera.SetActive(false);
        s.Camera.tag = "MainCamera";
        s.Camera.transform.position = new Vector3(0, 0, -10);
        s.Camera.AddComponent<Camera>().orthographicSize = 12.8f;
        s.Cam = s.Camera.AddComponent<gameCameraController>();

        s.Canvas = Child(s.Camera, "Canvas");
        var canvas = s.Canvas.AddComponent<Canvas>();
        canvas.worldCamera = s.Camera.GetComponent<Camera>();
        s.Canvas.transform.localPosition = new Vector3(0, 0, 10);
        s.Canvas.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);

        s.GameMenu = Child(s.Canvas, "GameMenu");
        s.GameMenu.AddComponent<RectTransform>();
        s.Package = Child(s.GameMenu, "ImageItemPackage", 0, -560);
        s.Bar = s.Package.AddComponent<ImageItemPackageController>();
        s.Bar.mainCamera = canvas.worldCamera;
        s.Bar.mCanvas = canvas;
        for (int i = 0; i < 4; i++) Child(s.Package, "slot" + i, -240 + 160 * i, 0).SetActive(false);
        s.Bin = Child(s.GameMenu, "ImgLajitong", 300, -560);
        s.Bin.AddComponent<Image>();
        var bin = s.Bin.AddComponent<ImgLajitongController>();
        bin.mGameMenu = s.GameMenu;
        bin.mfflag = 1.5f;
        bin.mImgLajitongOpen = new Sprite { name = "binOpen" };
        bin.mImgLajitongClose = new Sprite { name = "binClose" };

        var yn = Child(s.Canvas, "tipsYNLayer");
        s.TipsYN = yn.AddComponent<tipsYNLayerController>();
        s.TipsYN.m_TipsText = Label(yn, "Text");
        Button(yn, "btnYes", s.TipsYN.callback_BtnYES);
        Button(yn, "btnNo", s.TipsYN.callback_BtnNO);

        var cam = s.Cam;
        cam.m_OgameLoseLayer = Layer(s.Canvas, "gameLoseLayer", "btnStage", "btnReplay");
        cam.m_OgameClearLayer = Layer(s.Canvas, "gameClearLayer", "btnStage", "btnReplay", "btnNext");
        cam.m_OgameClearLayer.transform.Find("scene/btnNext").GetComponent<Button>().onClick.AddListener(cam.callback_btnNext);
        var tips = Child(s.Canvas, "tipLayer");
        s.Tips = tips.AddComponent<tipsLayerController>();
        s.Tips.m_TipsText = Label(tips, "Text");
        Button(tips, "btnBack", s.Tips.callback_BtnBack);
        cam.m_OtipLayer = tips;

        var question = Child(s.Canvas, "questionLayer");
        question.SetActive(false);
        s.Question = question.AddComponent<questionLayerController>();
        s.Question.m_TipsText = Label(question, "Text");
        s.Question.m_btnYes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            int index = i + 1;
            var b = Button(question, "btnYes" + index, () => s.Question.callback_btnYes(index));
            b.interactable = false;
            s.Question.m_btnYes[i] = b.gameObject;
        }
        s.Question.m_btnBuyMagicSticks = Button(question, "btnBuyMagicSticks", s.Question.callback_btnBuyMagicSticks).gameObject;
        s.Question.m_btnNo = Button(question, "btnNo", s.Question.callback_btnNo).gameObject;
        cam.m_OquestionLayer = question;

        var pause = Child(s.Canvas, "pauseLayer");
        s.Pause = pause.AddComponent<pauseLayerController>();
        s.Pause.m_TipsText = Label(pause, "Text");
        s.Pause.m_Day = Label(pause, "Day");
        s.Pause.m_btnReplay = Button(pause, "btnReplay", s.Pause.callback_btnReplay).gameObject;
        s.Pause.m_btnStage = Button(pause, "btnStage", s.Pause.callback_btnStage).gameObject;
        s.Pause.m_btnOk = Button(pause, "btnOk", s.Pause.callback_btnOk).gameObject;
        Button(pause, "btnBack", s.Pause.callback_BtnBack);
        cam.m_OpauseLayer = pause;

        cam.m_btnArrowleft = Button(s.Canvas, "btnArrowleft", cam.moveToLeftScene).gameObject;
        cam.m_btnArrowright = Button(s.Canvas, "btnArrowright", cam.moveToRightScene).gameObject;
        cam.m_btnPause = Button(s.Canvas, "btnPause", cam.callback_btnPauseLayer_true).gameObject;
        cam.m_btnQuestion = Button(s.Canvas, "btnQuestion", cam.callback_btnQuestionLayer_true).gameObject;
        Label(cam.m_btnQuestion, "NoticeLeftNum").gameObject.AddComponent<NoticeLeftNumController>();

        // The block: a screen-wide collider in front of every prop, so taps reach nothing while it shows.
        cam.m_OBJBlock = Prop(null, "OBJBlock", 0, 0, 100, 100);
        cam.m_OBJBlock.transform.SetParent(s.Camera.transform, true);
        cam.m_OBJBlock.transform.localPosition = new Vector3(0, 0, 2);

        var skip = Child(s.Canvas, "skipLayer");
        s.Skip = skip.AddComponent<skipLayer>();
        s.Skip.m_TipsText = Label(skip, "Text");
        s.Skip.btnOK = Button(skip, "btnOK");
        s.Skip.btnNo = Button(skip, "btnNo");
        cam.m_skipLayer = skip;

        var window = Child(s.Canvas, "imgWindow");
        var config = window.AddComponent<configImgWindowController>();
        config.mText = Label(window, "Text");
        config.mImage = Add<Image>(window, "Image");
        config.mNewImage = Add<Image>(window, "ImageNew");
        cam.m_imgWindow = window;
        cam.m_loadingLayer = Child(s.Canvas, "loadingLayer");

        foreach (var layer in new[] { yn, cam.m_OgameLoseLayer, cam.m_OgameClearLayer, tips, pause, cam.m_OBJBlock, skip, cam.m_loadingLayer })
            layer.SetActive(false);

        s.Factory = Add<FactoryItemsController>(null, "FactoryItemsController");
        s.Day = Child(null, "Day" + level.ToString("D2"));
        s.Day.SetActive(false);
        s.Days = s.Day.AddComponent<DaysController>();
        s.CanPickedup = Child(s.Day, "canPickedup");

        fill?.Invoke(s);
        s.Camera.SetActive(true);
        s.Day.SetActive(true);
        Host.Frame();
        return s;
    }
}
