// Props that scenes place and no level's code names, and the menu's help animation: each from a
// small scene built as its scene file would hold it (a Main Camera and the prop with its parts),
// woken together, then tapped or left to run.
using UnityEngine;
using Xunit;

public class PropTests
{
    GameObject root;

    /// <summary>An inactive scene root with the Main Camera the props cast their taps from.</summary>
    void Scene()
    {
        Host.Reset();
        root = new GameObject("Scene");
        root.SetActive(false);
        var cam = Scenes.Child(root, "Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 12.8f;
    }

    void Wake()
    {
        root.SetActive(true);
        Host.Frame();
    }

    /// <summary>A tappable tk2d prop with its sound.</summary>
    T Actor<T>(string name, float x, float y) where T : Component
    {
        var go = Scenes.Prop(root, name, x, y);
        go.AddComponent<tk2dSpriteAnimator>();
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    GameObject Hidden(string name)
    {
        var go = Scenes.Child(root, name);
        go.SetActive(false);
        return go;
    }

    static string Clip(Component c) => Clip(c.gameObject);

    static string Clip(GameObject g) => g.GetComponent<tk2dSpriteAnimator>().CurrentClip;

    /// <summary>The turn about z, in degrees from -180 to 180.</summary>
    static float Turn(GameObject g) => (g.transform.localEulerAngles.z + 540) % 360 - 180;

    static bool Sounding(Component c) => c.GetComponent<AudioSource>().isPlaying;

    static void Near(float expected, float actual, float within = 0.01f) => Assert.InRange(actual, expected - within, expected + within);

    [Fact]
    public void TapsToggleClipsAndTheItemsHeld()
    {
        Scene();
        var sofa = Actor<OBJSofaController>("OBJSofa", -6, 6);
        sofa.effect_opengate = sofa.GetComponent<AudioSource>();
        var door = Actor<OBJbangongshidoor>("OBJbangongshidoor", -2, 6);
        door.effect_opengate = door.GetComponent<AudioSource>();
        door.itemsContained = Hidden("doorItems");
        var box = Actor<OBJmaoxiangziController>("OBJmaoxiangzi", 2, 6);
        box.effect_opengate = box.GetComponent<AudioSource>();
        box.itemsContained = Hidden("boxItems");
        var pot = Actor<OBJHuapengSmallController>("OBJHuapengSmall", 6, 6);
        var empty = Scenes.Prop<OBJemptyController>(root, "OBJempty", 0, -6);
        Wake();

        Host.Tap(sofa.gameObject);
        Assert.Equal("opengate", Clip(sofa));
        Assert.True(Sounding(sofa));
        Host.Tap(sofa.gameObject);
        Assert.Equal("closegate", Clip(sofa));

        // The door's items follow its clip 0.3 s later.
        Host.Tap(door.gameObject);
        Assert.Equal("open", Clip(door));
        Assert.True(Sounding(door));
        Assert.False(door.itemsContained.activeSelf);
        Host.Seconds(0.3f);
        Assert.True(door.itemsContained.activeSelf);
        Host.Tap(door.gameObject);
        Assert.Equal("close", Clip(door));
        Host.Seconds(0.3f);
        Assert.False(door.itemsContained.activeSelf);

        // The box: items at 0.2 s, its sound at 0.5 s.
        Host.Tap(box.gameObject);
        Assert.Equal("maoxiangziOpenNoCat", Clip(box));
        Host.Seconds(0.2f);
        Assert.True(box.itemsContained.activeSelf);
        Assert.False(Sounding(box));
        Host.Seconds(0.3f);
        Assert.True(Sounding(box));
        Host.Tap(box.gameObject);
        Assert.Equal("maoxiangziCloseNoCat", Clip(box));
        Host.Seconds(0.2f);
        Assert.False(box.itemsContained.activeSelf);

        Host.Tap(pot.gameObject);
        Assert.Equal("huapengdashu", Clip(pot));
        // The empty prop only logs its taps (its laugh would need a SoundManager here).
        Host.Tap(empty.gameObject);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WindowZonesCycleCurtainGlassAndOpen()
    {
        Scene();
        var w = Scenes.Child(root, "OBJwindow").AddComponent<OBJwindowController>();
        w.effect_opengate = w.gameObject.AddComponent<AudioSource>();
        GameObject Part(string name) => Scenes.Child(w.gameObject, name).AddComponent<tk2dSpriteAnimator>().gameObject;
        w.m_LeftChuanglian = Part("leftChuanglian");
        w.m_LeftBoli = Part("leftBoli");
        w.m_RightChuanglian = Part("rightChuanglian");
        w.m_RightBoli = Part("rightBoli");
        w.m_containedItem = Scenes.Prop(root, "item", -4, 4);
        var left = Scenes.Prop(root, "OBJleftchuanglian", -4, 0).AddComponent<windowsItemContrller>();
        left.whichWindow = "OBJleftchuanglian";
        var right = Scenes.Prop(root, "OBJrightchuanglian", 4, 0).AddComponent<windowsItemContrller>();
        right.whichWindow = "OBJrightchuanglian";
        Wake();
        var item = w.m_containedItem;
        Assert.False(item.GetComponent<BoxCollider>().enabled);

        // The left side plays the "right" clips, and holds the item out only while open.
        var steps = new[] { (w.m_LeftChuanglian, "rightchuanglianopen", false), (w.m_LeftBoli, "rightboliopen", true),
            (w.m_LeftBoli, "rightboli", false), (w.m_LeftChuanglian, "rightchuanglian", false) };
        foreach (var (part, clip, shown) in steps)
        {
            Host.Tap(left.gameObject);
            Assert.Equal(clip, Clip(part));
            Assert.Equal(shown, item.activeSelf);
            Assert.Equal(shown, item.GetComponent<BoxCollider>().enabled);
        }
        Host.Tap(left.gameObject);
        Assert.Equal(OBJwindowController.WindowState.windows_Glass, w.mWindowsLeftState);

        Host.Tap(right.gameObject);
        Assert.Equal("leftchuanglianopen", Clip(w.m_RightChuanglian));
        Host.Tap(right.gameObject);
        Assert.Equal("leftboliopen", Clip(w.m_RightBoli));
        Assert.Equal(OBJwindowController.WindowState.windows_Open, w.mWindowsRightState);
        Assert.Equal(OBJwindowController.WindowState.windows_Glass, w.mWindowsLeftState);
        Assert.False(item.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PropsMoveByThemselves()
    {
        Scene();
        var clock = Scenes.Prop<clockController>(root, "OBJclock", 0, 0);
        clock.mObjshizhen = Scenes.Child(clock.gameObject, "shizhen");
        clock.mObjfenzhen = Scenes.Child(clock.gameObject, "fenzhen");
        clock.effect_clicked = clock.gameObject.AddComponent<AudioSource>();
        var cell = Scenes.Add<cellRandomMoveController>(root, "cell");
        cell.bounds = new Bounds(new Vector3(1, 1, 0), new Vector3(4, 2, 0));
        // Prints three levels under their factory; a stopped factory holds its prints still.
        aCawController Print(bool stop, float x, float y)
        {
            var factory = Scenes.Add<CawFactoryController>(root, "CawFactory");
            factory.stopFlag = stop;
            factory.aCawPrint = Scenes.Child(factory.gameObject, "aCawPrint");
            var go = Scenes.Child(Scenes.Child(factory.aCawPrint, "row"), "aCaw", x, y);
            go.AddComponent<RectTransform>();
            return go.AddComponent<aCawController>();
        }
        var caw = Print(false, -749, -899);
        var held = Print(true, 0, 0);
        var magic = Scenes.Add<ImageMagicAnimController>(root, "ImageMagic");
        var question = Scenes.Add<BtnQuestionAnimaController>(root, "btnQuestion");
        question.delayTime = 1;
        Wake();
        // A print past the far edges wraps round, then drifts 2 a frame and spins.
        Assert.Equal(new Vector3(750, 900, 0), caw.transform.localPosition);
        Host.Seconds(0.6f);
        Assert.Equal(new Vector3(690, 840, 0), caw.transform.localPosition);
        Near(caw.rand * 10 * 31 * Host.FrameTime, Turn(caw.gameObject), 0.1f);
        Assert.Equal(Vector3.zero, held.transform.localPosition);
        // The automatic clock has ticked once (each 0.5 s); a tap does nothing in this mode.
        Near(-0.4f, Turn(clock.mObjfenzhen));
        Near(-1f / 30, Turn(clock.mObjshizhen), 0.001f);
        Host.Tap(clock.gameObject);
        Assert.Equal(0, clock.clickedTimes);
        Assert.False(Sounding(clock));
        // The magic image has grown to 2.6; the question button waits its delay, then pulses.
        Near(2.6f, magic.transform.localScale.x);
        Near(1f, question.transform.localScale.x);
        Host.Seconds(0.9f);
        Near(1.2f, question.transform.localScale.x);

        // The cell keeps drawing new points inside its bounds.
        var seen = cell.transform.localPosition;
        for (int i = 0; i < 3; i++)
        {
            Host.Seconds(3.1f);
            var p = cell.transform.localPosition;
            Assert.InRange(p.x, -1f, 3f);
            Assert.InRange(p.y, 0f, 2f);
            Assert.NotEqual(seen, p);
            seen = p;
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HelpAnimationPlaysItsStepsAndStopPutsAllBack()
    {
        Scene();
        var help = Scenes.Child(root, "imgDoumaobang", 0, 2).AddComponent<HelpLayerImgDoumaobangController>();
        help.tempPos = Scenes.Child(root, "tempPos", 0, 2);
        help.handPos1 = Scenes.Child(root, "handPos1", 1, 1);
        help.handPos2 = Scenes.Child(root, "handPos2", 3, -3);
        help.tempBingxiangPos = Scenes.Child(root, "tempBingxiangPos", 5, 4);
        help.catPos = Scenes.Child(root, "catPos", -4, -2);
        help.lajitongPos = Scenes.Child(root, "lajitongPos", 4, -6);
        help.imgHand = Scenes.Child(root, "imgHand", 0, 0);
        var fridge = Scenes.Add<objBingXiangImgController>(root, "imgBingXiang");
        fridge.img01 = Scenes.Child(fridge.gameObject, "img01");
        fridge.img02 = Scenes.Child(fridge.gameObject, "img02");
        fridge.img02.SetActive(false);
        help.imgBingXiang = fridge.gameObject;
        Wake();
        Assert.False(help.gameObject.activeSelf);

        void At(GameObject expected, GameObject moved) => Assert.True(Vector3.Distance(expected.transform.position, moved.transform.position) < 0.01f);

        // Stopping before any play only puts everything in its place.
        help.stopPlay();
        Host.Seconds(0.1f);
        At(help.handPos2, help.imgHand);
        Assert.Empty(Host.Errors);
        help.playHelp();
        Host.Seconds(0.12f);
        Assert.True(help.gameObject.activeSelf);
        // The hand goes to the fridge and presses it open.
        Host.Seconds(1.9f);
        At(help.tempBingxiangPos, help.imgHand);
        Near(0.7f, help.imgHand.transform.localScale.x);
        Assert.True(fridge.img02.activeSelf);
        // The stick goes to the cat, back, then to the bin.
        Host.Seconds(2.8f);
        At(help.handPos1, help.imgHand);
        At(help.catPos, help.gameObject);
        Host.Seconds(0.6f);
        At(help.tempPos, help.gameObject);
        Host.Seconds(2f);
        At(help.lajitongPos, help.gameObject);
        Host.Seconds(1f);
        At(help.tempPos, help.gameObject);
        At(help.handPos2, help.imgHand);
        Assert.False(fridge.img02.activeSelf);
        Assert.False(help.gameObject.activeSelf);

        // Played again and stopped at the cat: all goes back, and the bin step never comes.
        help.playHelp();
        Host.Seconds(4.9f);
        At(help.catPos, help.gameObject);
        help.stopPlay();
        Host.Seconds(2.5f);
        At(help.tempPos, help.gameObject);
        At(help.handPos2, help.imgHand);
        Near(1f, help.imgHand.transform.localScale.x);
        Assert.False(fridge.img02.activeSelf);
        Assert.False(help.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
