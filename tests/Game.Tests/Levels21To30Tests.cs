// Levels 21 to 30 played as a player would: each scene "DayNN" is the level shell plus the level's
// own objects, built here as the scene file would hold them; then taps on props, items picked up
// into the bar and dragged onto their targets, buttons and time, to a win or to a loss.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>
/// Each test gets a new instance under xUnit, boots a fresh world in Start, and reaches that world
/// through the field s; every helper below reads s, so none of them can be used before Start has
/// run.
/// </summary>
public class Levels21To30Tests
{
    /// <summary>
    /// Set inside the LevelShell callback in Start, before Build runs, because Build and the
    /// helpers default their parent to s.Day and look objects up under it.
    /// </summary>
    Scenes.Shell s;

    // ------------------------------------------------------------------ building the scenes

    GameObject P(string name, float x, float y, GameObject parent = null) => Scenes.Prop(parent ?? s.Day, name, x, y);

    /// <summary>A tk2d actor: a prop with its sprite and animator.</summary>
    GameObject Actor(string name, float x, float y, GameObject parent = null)
    {
        var go = P(name, x, y, parent);
        go.AddComponent<tk2dSprite>();
        go.AddComponent<tk2dSpriteAnimator>();
        return go;
    }

    /// <summary>An item lying in the scene, picked up into the bar by a tap.</summary>
    GameObject Item(string name, float x, float y, GameObject parent = null)
    {
        var go = P(name, x, y, parent);
        go.AddComponent<OBJCanPickUpActorController>();
        return go;
    }

    /// <summary>
    /// A plain child with no position given; active false builds the parts a level shows only
    /// later, such as an open cage door or a hidden layer.
    /// </summary>
    GameObject Obj(string name, bool active = true, GameObject parent = null)
    {
        var go = Scenes.Child(parent ?? s.Day, name);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds the component to go itself and returns it, so a build line can create, assign and
    /// configure in one expression.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>
    /// Always named OBJCat, which is the path the tests tap; level 27 builds its cat with Obj
    /// instead and gives it no controller.
    /// </summary>
    GameObject Cat(float x, float y)
    {
        var cat = Actor("OBJCat", x, y);
        cat.AddComponent<OBJCatController>();
        return cat;
    }

    /// <summary>A cage: open and closed doors, bars, and its lock as child 3.</summary>
    GameObject Cage(string name, float x, float y)
    {
        var cage = P(name, x, y);
        var c = cage.AddComponent<OBJlongziController>();
        // The children go in the order openDoor, closeDoor, bars, lock, which puts the lock at
        // index 3; the door states start as a shut cage.
        c.openDoor = Obj("openDoor", false, cage);
        c.closeDoor = Obj("closeDoor", true, cage);
        Obj("bars", true, cage);
        Obj("lock", true, cage);
        c.effect_opengate = cage.AddComponent<AudioSource>();
        return cage;
    }

    /// <summary>A spray: the can (with its sound) and the water sprite as child n.</summary>
    GameObject Spray(string name, int water)
    {
        var spray = Obj(name, false);
        spray.AddComponent<AudioSource>();
        // With water set to 1, head comes first and the water sprite is child 1 (huasa); with 0
        // the water is child 0 (the two Day 25 sprays).
        if (water == 1) Obj("head", true, spray);
        Scenes.Add<tk2dSprite>(spray, "water");
        return spray;
    }

    /// <summary>
    /// Adds the level's DayNN controller to the level root and fills the fields it names; there is
    /// one case for each of levels 21 to 30, and any other number adds nothing.
    /// </summary>
    void Build(int level)
    {
        var day = s.Day;
        switch (level)
        {
            case 21:
            {
                var c = Add<Day21Controller>(day);
                c.m_ODashu = Actor("OBJdashu", 5, 4);
                c.m_ODashu.AddComponent<OBJdashuController>();
                c.m_maoxiangzi = Actor("OBJmaoxiangzi", 0, 0);
                c.m_Locker = Actor("OBJlocker", 0, -2);
                c.m_guizi = Actor("OBJguizi", -4, 3);
                // The magnet sits in the cupboard; the key lies under a box on the left, out of reach.
                c.m_citie = Item("Imageitem34CiTie", -4, 4.2f);
                c.m_guizi.AddComponent<OBJguiziCanCloseController>().itemsContained = c.m_citie;
                // The key's collider starts off, so tapping it does nothing until the magnet
                // dropped on the nearby OBJempty has done its work.
                c.m_Boxkey = Item("Imageitem33key", -13, -6);
                c.m_Boxkey.GetComponent<BoxCollider>().enabled = false;
                P("OBJempty", -11, -5);
                // The hammer is not needed to win; the loss test drops it on the locker.
                Item("Imageitem16Chuizi", 4, -4);
                break;
            }
            case 22:
            {
                var c = Add<Day22Controller>(day);
                c.m_OCat = Cat(3, -3);
                c.m_OActorGirl = Actor("OBJActorGirl", -3, 4);
                c.m_OXiaoxindihuaNolabel = Actor("OBJXiaoxindihuaNolabel", -3, -1);
                c.m_OXiaoxindihuaNolabel.AddComponent<OBJxiaoxindihuaController>();
                // Drop target on the floor; the loss test lays the sign here before labelling it
                // with the little man.
                P("OBJempty", -3, -3);
                Item("Imageitem35xiaoxindihua", 4, 3);
                Item("Imageitem37xiaoren", 4, 5);
                break;
            }
            case 23:
            {
                var c = Add<Day23Controller>(day);
                c.m_ODogLongzi = Cage("OBJlongzi", -4, 4);
                c.mOBJdogdemu = Actor("OBJdogdemu", -4, 6);
                c.mOBJdogdemu.AddComponent<AudioSource>();
                c.m_OELongzi = Cage("OBJlongzi02", 0, 4);
                c.mOBJE = Item("Imageitem38e", 0, 6);
                // The man and the second floor spot sit in the right-hand scene (x 16 and 13.3),
                // so the E has to be carried there with the right arrow.
                c.m_ODashu = Actor("OBJdashu", 16, -2);
                P("OBJempty", 13.3f, -0.9f);
                // The cat waits in the crack until the hammer opens it.
                c.m_OCat = Cat(-3, -3.5f);
                c.m_OCat.SetActive(false);
                var crack = Actor("OBJLiefeng", -3, -2);
                crack.AddComponent<OBJliefengController>().itemsContained = c.m_OCat;
                c.m_OActorGirl = Actor("OBJActorGirl", 3, -4);
                Item("Imageitem33key", 4, 1);
                Item("Imageitem16Chuizi", 4, -1);
                break;
            }
            case 24:
            {
                var c = Add<Day24Controller>(day);
                // Built as an actor with a sound, not as an item: it is a drop target for the cat
                // food and the pear.
                c.mOBJE = Actor("Imageitem38e", 3, 0);
                c.mOBJE.AddComponent<AudioSource>();
                c.m_OShit = Actor("OBJshit", -2, -3.4f);
                c.m_OShit.AddComponent<OBJshitController>();
                // It slides out at z = 2, so its collider reaches back to the items dropped at z = 0.
                c.m_OShit.GetComponent<BoxCollider>().size = new Vector3(1, 1, 5);
                c.m_OShit.GetComponent<BoxCollider>().enabled = false;
                // Water at child index 1, after the head.
                c.m_Ohuasa = Spray("huasa", 1);
                c.m_Okey = Item("Imageitem33key", 4, 4);
                // Hidden until the shower has washed it out; the win test picks it up 3.5 s after
                // the shower head is dropped on OBJshit.
                c.m_Okey.SetActive(false);
                c.m_OELongzi = Cage("OBJlongzi02", -4, 3);
                c.m_OCat = Cat(-4, 5);
                Item("Imageitem39eliang", 5, -4);
                Item("Imageitem40pengtou", 5, -6);
                Item("Imageitem08Maoliang", 0, 6);
                break;
            }
            case 25:
            {
                var c = Add<Day25Controller>(day);
                // Level 25's controller takes the shell's game camera; level 29 does the same.
                c.m_gameCamera = s.Camera;
                c.m_OActorGirl = Actor("OBJActorGirl", 3, -1);
                c.m_OActorGirl.AddComponent<OBJGirlController>();
                // Hidden magnet child on the girl; the blue magnet is dropped on her in the win
                // test.
                Obj("citie", false, c.m_OActorGirl);
                c.m_ODemuDog = Actor("OBJdogdemu", -3, -1);
                c.m_ODemuDog.AddComponent<AudioSource>();
                Obj("normal", true, c.m_ODemuDog);
                Obj("angry", false, c.m_ODemuDog);
                c.m_OpengwuguanDog = Spray("pengwuguanDog", 0);
                c.m_Opengwuguan = Spray("pengwuguan", 0);
                c.m_OCat = Cat(-4, 6);
                Item("Imageitem42lansepengtuliao", 4, 4);
                Item("Imageitem34CiTieBlue", 4, 6);
                break;
            }
            case 26:
            {
                var c = Add<Day26Controller>(day);
                P("OBJXianweijing", -5, -2).AddComponent<OBJXianweijingController>();
                c.m_xianweijingOBJLayer = Obj("xianweijingOBJLayer", false);
                // i = 1, 2, 3 places the cells at x = -3, 0, 3 inside the hidden layer, so the
                // tests reach them by the path xianweijingOBJLayer/Imageitem45cell0N.
                for (int i = 1; i <= 3; i++) Item("Imageitem45cell0" + i, 3 * i - 6, 5, c.m_xianweijingOBJLayer);
                c.m_Oshiguanjia = Actor("OBJShiguanjia", 0, -2);
                c.m_Oshiguanjia.AddComponent<AudioSource>();
                c.m_Oshiguanjia.AddComponent<OBJShiguanjiaController>().Day26 = day;
                c.m_Ohuapeng = Actor("OBJHuapengSmall", 4, -2);
                c.m_Ohuapeng.AddComponent<AudioSource>();
                c.m_Ohuapeng.AddComponent<OBJHuapengSmallController>();
                c.m_ODonghua43shoushudao = Obj("Donghua43shoushudao");
                // A plain prop without the pickup controller; the win test drags it from the bar
                // after the scalpel has cut the mushroom.
                c.Imageitem44qiepianmogu = P("Imageitem44qiepianmogu", 4, -4);
                Item("Imageitem43shoushudao", -4, 2);
                break;
            }
            case 27:
            {
                var c = Add<Day27Controller>(day);
                var w = Add<OBJwindow27Controller>(c.m_OBJWindow = Obj("OBJWindow"));
                foreach (var side in new[] { "left", "right" })
                {
                    var curtain = Actor("OBJ" + side + "chuanglian", side == "left" ? -4 : 4, 5);
                    // whichWindow takes the curtain's own name, "OBJleftchuanglian" or
                    // "OBJrightchuanglian", which is also the path the win test taps.
                    curtain.AddComponent<windowsItemContrller>().whichWindow = curtain.name;
                    // Each glass is a child of the window, named leftBoli or rightBoli.
                    var glass = Scenes.Add<tk2dSpriteAnimator>(w.gameObject, side + "Boli").gameObject;
                    if (side == "left") { w.m_LeftChuanglian = curtain; w.m_LeftBoli = glass; }
                    else { w.m_RightChuanglian = curtain; w.m_RightBoli = glass; }
                }
                w.m_containedItem = Item("Imageitem46qiqiu01", -4, 3);
                c.m_Imageitem46qiqiu02 = Item("Imageitem46qiqiu02", 4, 3);
                c.m_Imageitem46qiqiu02.AddComponent<Animation>();
                Item("Imageitem46qiqiu03", 0, -5);
                var dashu = P("OBJdashu", 0, 1);
                // Three hidden balloon children, qiqiu0 to qiqiu2, under the man, one for each
                // balloon dropped on him.
                for (int i = 0; i < 3; i++) Obj("qiqiu" + i, false, dashu);
                c.m_SpriteZhuziLeft = Scenes.Add<Animation>(day, "zhuziLeft").gameObject;
                c.m_SpriteZhuziRight = Scenes.Add<Animation>(day, "zhuziRight").gameObject;
                c.m_OActorGirl = Actor("OBJActorGirl", -3, -3);
                c.m_OCat = Obj("OBJCat");
                break;
            }
            case 28:
            {
                var c = Add<Day28Controller>(day);
                c.m_OCat = Cat(0, -2);
                Obj("aixin", false, c.m_OCat);
                Obj("jump", false, c.m_OCat);
                c.m_OActorGirl = Actor("OBJActorGirl", 4, -4);
                P("OBJdashu", -4, 2);
                P("OBJempty", 4, 2);
                Item("Imageitem49baimao", -4, 5);
                Item("Imageitem05Zhentou02", 0, 5);
                Item("Imageitem47aixin", 4, 5);
                break;
            }
            case 29:
            {
                var c = Add<Day29Controller>(day);
                c.m_gameCamera = s.Camera;
                var scale = Obj("OBJTizhongcheng");
                scale.AddComponent<OBJTiZhongChengController>().OBJJiantou = Obj("jiantou", true, scale);
                c.m_OTizhongcheng = scale;
                c.m_OCat = Cat(0, -2);
                Obj("fuhao", false, c.m_OCat);
                // The balloons the cat is tied to, above it.
                var group = P("qiqiugroup", 0, 0, c.m_OCat);
                group.AddComponent<qiqiugroupcontroller>();
                group.SetActive(false);
                // i = 0, 1, 2 sets the balloons at x = -1, 0, 1 in the group, each with its own
                // AudioSource.
                for (int i = 0; i < 3; i++) Add<AudioSource>(Actor("qiqiu" + i, i - 1, 1, group));
                c.m_girl02 = Actor("girl02", 4, -5);
                // The safe holds the dart; its panel takes the code 0-2-5.
                var dart = Item("Imageitem48feibiao", -4, 5);
                dart.SetActive(false);
                c.m_baoxianxiang = Actor("OBJBaoxiangui", -4, 3);
                c.m_baoxianxiang.AddComponent<OBJBaoxianguiController>().m_contained = dart;
                var panel = Scenes.Add<baoxianguiLayerController>(s.Canvas, "baoxianguiLayer");
                // Each wheel is a button labelled "0" whose click passes the button itself to
                // callback_btnItem, so one callback serves all three wheels.
                GameObject Wheel(string name)
                {
                    var b = Scenes.Button(panel.gameObject, name);
                    Scenes.Label(b.gameObject, "Text").text = "0";
                    b.onClick.AddListener(() => panel.callback_btnItem(b.gameObject));
                    return b.gameObject;
                }
                panel.m_btnItem01 = Wheel("btnItem01");
                panel.m_btnItem02 = Wheel("btnItem02");
                panel.m_btnItem03 = Wheel("btnItem03");
                // m_item01 keeps its field default; the win test presses wheel 02 two times and
                // wheel 03 five times to match these values.
                panel.m_item02 = 2;
                panel.m_item03 = 5;
                panel.m_btnOk = Scenes.Button(panel.gameObject, "btnOk", panel.callback_btnOk).gameObject;
                // Hidden until the safe is tapped; the win test asserts that it is active after
                // that tap.
                panel.gameObject.SetActive(false);
                c.m_baoxianguiLayer = panel.gameObject;
                Item("Imageitem46qiqiu04", 4, 4);
                break;
            }
            case 30:
            {
                var c = Add<Day30Controller>(day);
                GameObject Box(string name, float x)
                {
                    var box = Actor(name, x, 0);
                    box.AddComponent<OBJdashuController>();
                    // The pickup controller starts disabled, so a box cannot be carried off by a
                    // tap; tapping an untaped box is level 30's loss.
                    box.AddComponent<OBJCanPickUpActorController>().enabled = false;
                    return box;
                }
                c.m_Obox01 = Box("Imageitem31Xiangzibox", -4);
                c.m_Obox02 = Box("Imageitem31Xiangzibox02", 0);
                c.m_Obox03 = Box("Imageitem31Xiangzibox03", 4);
                // On the right: the X-ray table, its switch and the TV.
                c.m_Xguangji = P("OBJXguangji", 13.2f, -0.5f);
                c.m_XguangjiKaiguan = P("OBJXguangjikaiguan", 17, 3);
                c.m_XguangjiKaiguan.AddComponent<tk2dSprite>();
                c.m_XguangjiKaiguan.AddComponent<OBJXguangjikaiguanController>().clickedsound = c.m_XguangjiKaiguan.AddComponent<AudioSource>();
                // Three TV pictures; after the X-ray the win test reads their sprite alpha to see
                // which one is shown.
                var tv = Add<OBJTVcontroller>(c.m_OBJTV = Obj("OBJTV"));
                tv.content01 = Scenes.Add<tk2dSprite>(tv.gameObject, "dog").gameObject;
                tv.content02 = Scenes.Add<tk2dSprite>(tv.gameObject, "cat").gameObject;
                tv.content03 = Scenes.Add<tk2dSprite>(tv.gameObject, "dashu").gameObject;
                Item("Imageitem30Jiaodai", -4, 4);
                Item("Imageitem43shoushudao", 4, 4);
                break;
            }
        }
    }

    void Start(int level)
    {
        Scenes.Boot();
        // Level 21 opens only once chapter two is marked bought and level 21 is set to passed in
        // the saved data.
        if (level == 21)
        {
            // Chapter two was bought: the saved game has the flag and level 21 open.
            DataManager.instance.Item02Buyed();
            DataManager.instance.setLevelState(21, DataManager.instance.strPass);
        }
        // s is assigned before Build, and Build fills s.Day through it.
        Scenes.LevelShell(level, shell => { s = shell; Build(level); });
    }

    // ------------------------------------------------------------------ playing

    GameObject O(string path) => s.Day.transform.Find(path).gameObject;

    /// <summary>
    /// Paths are resolved under the level root, so a child such as OBJCat/qiqiugroup needs its full
    /// path.
    /// </summary>
    void Tap(string path) => Host.Tap(O(path));

    /// <summary>Taps an item and waits while it flies into the bar.</summary>
    void Pick(string path) => PickUp(O(path));

    /// <summary>Drags the bar item with this prefix onto the target.</summary>
    void Drop(string item, string target) => Drop(item, O(target));

    /// <summary>
    /// Qualified on purpose: inside this class an unqualified Drop with these arguments would find
    /// this method itself and call it again, not the static Scenes helper.
    /// </summary>
    void Drop(string item, GameObject target) => Scenes.Drop(s, item, target);

    // ------------------------------------------------------------------ the wins

    [Fact]
    public void Day21TheMagnetPullsOutTheKeyThatOpensTheCatBox()
    {
        Start(21);
        // The cupboard starts open with the magnet out of reach: closing and opening it frees it.
        Tap("OBJguizi");
        // The second tap opens the cupboard again, which frees the magnet.
        Tap("OBJguizi");
        Host.Seconds(0.2f);
        Pick("Imageitem34CiTie");
        // The key and its OBJempty lie in the left scene (x -13 and -11).
        Go(s.Cam.m_btnArrowleft);
        Drop("Imageitem34CiTie", "OBJempty");
        Host.Seconds(1.6f);
        // The key is taken only after the magnet has been dropped and 1.6 s have passed.
        Pick("Imageitem33key");
        // The locker is back in the middle scene.
        Go(s.Cam.m_btnArrowright);
        Drop("Imageitem33key", "OBJlocker");
        Won(s, 21, 2.5f);
    }

    [Fact]
    public void Day22TheCatCallsTheGirlOverTheFloorWithoutTheSign()
    {
        Start(22);
        // A single tap on the cat is enough while the sign is still unlabelled.
        Tap("OBJCat");
        Won(s, 22, 5.1f);
    }

    [Fact]
    public void Day23TheHammerOpensTheCrackOnceTheDoctorMoves()
    {
        Start(23);
        Pick("Imageitem33key");
        Pick("Imageitem16Chuizi");
        // The key goes to the E's cage, OBJlongzi02, which frees the E; the dog's cage OBJlongzi
        // is the loss.
        Drop("Imageitem33key", "OBJlongzi02");
        Pick("Imageitem38e");
        // The E is taken to the man's side, at x 13.3.
        Go(s.Cam.m_btnArrowright);
        Drop("Imageitem38e", "OBJempty");
        Host.Seconds(0.6f);
        Go(s.Cam.m_btnArrowleft);
        // Only after the man has moved does the hammer on the crack let the hidden cat out.
        Drop("Imageitem16Chuizi", "OBJLiefeng");
        Host.Seconds(0.8f);
        Tap("OBJCat");
        Won(s, 23, 3.3f);
    }

    [Fact]
    public void Day24TheShowerWashesOutTheKeyOfTheCatsCage()
    {
        Start(24);
        Pick("Imageitem39eliang");
        Pick("Imageitem40pengtou");
        // The pear comes first, and the shower head goes on the shit 1.6 s later.
        Drop("Imageitem39eliang", "Imageitem38e");
        Host.Seconds(1.6f);
        Drop("Imageitem40pengtou", "OBJshit");
        Host.Seconds(3.5f);
        Pick("Imageitem33key");
        Drop("Imageitem33key", "OBJlongzi02");
        Won(s, 24, 1.6f);
    }

    [Fact]
    public void Day25TheSprayedDogRunsOffAndTheCatComesDown()
    {
        Start(25);
        Pick("Imageitem42lansepengtuliao");
        Pick("Imageitem34CiTieBlue");
        Drop("Imageitem42lansepengtuliao", "OBJdogdemu");
        Host.Seconds(1.7f);
        Drop("Imageitem34CiTieBlue", "OBJActorGirl");
        // Input stays locked while the magnet plays out, so no later spray can turn the dog.
        Assert.True(s.Cam.m_OBJBlock.activeSelf);
        Won(s, 25, 5.2f);
    }

    [Fact]
    public void Day26TheCatCellAndTheMushroomSliceInTheTubeRack()
    {
        Start(26);
        // The microscope tap shows the layer that holds the cells.
        Tap("OBJXianweijing");
        Pick("xianweijingOBJLayer/Imageitem45cell03");
        Drop("Imageitem45cell03", "OBJShiguanjia");
        Pick("Imageitem43shoushudao");
        Drop("Imageitem43shoushudao", "OBJHuapengSmall");
        // The scalpel cuts for 0.8 s, then the slice flies into the bar.
        Host.Seconds(1.4f);
        // The slice is in the bar by now, after the 1.4 s wait.
        Drop("Imageitem44qiepianmogu", "OBJShiguanjia");
        Won(s, 26, 1.9f);
    }

    [Fact]
    public void Day27ThreeBalloonsLiftTheDoctor()
    {
        Start(27);
        // Curtain, then glass: the left window gives a balloon at once, the right one lets a
        // balloon float in 13 s later.
        Tap("OBJrightchuanglian");
        Tap("OBJrightchuanglian");
        Tap("OBJleftchuanglian");
        Tap("OBJleftchuanglian");
        // Just past the 13 s the right window needs before its balloon floats in.
        Host.Seconds(13.1f);
        foreach (var balloon in new[] { "Imageitem46qiqiu01", "Imageitem46qiqiu02", "Imageitem46qiqiu03" })
            Pick(balloon);
        foreach (var balloon in new[] { "Imageitem46qiqiu01", "Imageitem46qiqiu02", "Imageitem46qiqiu03" })
            Drop(balloon, "OBJdashu");
        Won(s, 27, 5.2f);
    }

    [Fact]
    public void Day28TheHeartBringsTheCatDownOntoThePillow()
    {
        Start(28);
        Pick("Imageitem49baimao");
        Pick("Imageitem05Zhentou02");
        Pick("Imageitem47aixin");
        // The heart before the white hair is handed back, and the cat still takes it later.
        Drop("Imageitem47aixin", "OBJCat");
        Host.Seconds(0.6f);
        // Bar items are matched by name prefix, so the returned heart is found with StartsWith.
        Assert.Contains(s.Items, i => i.name.StartsWith("Imageitem47aixin"));
        // The rejected drop leaves input unlocked.
        Assert.False(s.Cam.m_OBJBlock.activeSelf);
        Drop("Imageitem49baimao", "OBJdashu");
        Drop("Imageitem05Zhentou02", "OBJempty");
        Drop("Imageitem47aixin", "OBJCat");
        Won(s, 28, 4.2f);
    }

    [Fact]
    public void Day29TheDartFromTheSafeBringsTheFloatingCatDown()
    {
        Start(29);
        Tap("OBJBaoxiangui");
        var panel = s.Day.GetComponent<Day29Controller>().m_baoxianguiLayer.GetComponent<baoxianguiLayerController>();
        Assert.True(panel.gameObject.activeSelf);
        // Each press turns a wheel one digit: 2 presses and 5 presses give 0-2-5.
        Press(panel.m_btnItem02, 2);
        Press(panel.m_btnItem03, 5);
        Press(panel.m_btnOk);
        Host.Seconds(0.3f);
        // The dart is shown once the safe opens.
        Pick("Imageitem48feibiao");
        Pick("Imageitem46qiqiu04");
        Drop("Imageitem46qiqiu04", "OBJCat");
        // Two balloons burst: the cat floats down on the last one.
        Drop("Imageitem48feibiao", "OBJCat/qiqiugroup");
        Host.Seconds(0.7f);
        // The second dart drop, after 0.7 s, bursts the second balloon.
        Drop("Imageitem48feibiao", "OBJCat/qiqiugroup");
        Won(s, 29, 5.2f);
    }

    [Fact]
    public void Day30TheXRayShowsTheBoxWithTheCatAndTheKnifeOpensIt()
    {
        Start(30);
        var c = s.Day.GetComponent<Day30Controller>();
        // The contents are drawn at random; the player finds the cat's box with the X-ray.
        var cat = new[] { c.m_Obox01, c.m_Obox02, c.m_Obox03 }.First(b => b.GetComponent<OBJdashuController>().contentID == 2).name;
        Pick("Imageitem30Jiaodai");
        Pick("Imageitem43shoushudao");
        // Boxes are taped before they are carried; the first box goes first.
        foreach (var box in new[] { "Imageitem31Xiangzibox", cat }.Distinct())
        {
            Drop("Imageitem30Jiaodai", box);
            Host.Seconds(0.7f);
        }
        foreach (var box in new[] { "Imageitem31Xiangzibox", cat }.Distinct()) Pick(box);
        Go(s.Cam.m_btnArrowright);
        // The cat's box goes on the X-ray table in the right scene, and the switch is tapped next.
        Drop(cat, "OBJXguangji");
        Tap("OBJXguangjikaiguan");
        var tv = c.m_OBJTV.GetComponent<OBJTVcontroller>();
        // Only the cat picture is opaque: alphas 0, 1, 0 for dog, cat and man.
        Assert.Equal(new[] { 0f, 1f, 0f }, new[] { tv.content01, tv.content02, tv.content03 }.Select(p => p.GetComponent<tk2dSprite>().color.a));
        // The controller keeps the box lying on the table in m_OonTheTableBox, and the knife is
        // dropped there.
        Drop("Imageitem43shoushudao", c.m_OonTheTableBox);
        Won(s, 30, 2.6f);
    }

    // ------------------------------------------------------------------ the losses

    [Theory]
    [InlineData(21, 1)] // the hammer on the lock breaks it and angers the doctor
    [InlineData(22, 1)] // with the sign labelled, the girl slips
    [InlineData(23, 1)] // the key opens the dog's cage
    [InlineData(24, 2)] // cat food for the E
    [InlineData(25, 1)] // the spray on the girl
    [InlineData(26, 1)] // a tap on the flower pot
    [InlineData(28, 2)] // a tap on the cat on the cupboard
    [InlineData(29, 2)] // a tap on the cat before it floats
    [InlineData(30, 3)] // a tap on a box that is not taped
    public void ALosingActionEndsInItsLoss(int level, int story)
    {
        Start(level);
        // Level 27 has no case and no row in the data, so it is never played here.
        switch (level)
        {
            case 21:
                Pick("Imageitem16Chuizi");
                Drop("Imageitem16Chuizi", "OBJlocker");
                break;
            case 22:
                Pick("Imageitem35xiaoxindihua");
                Drop("Imageitem35xiaoxindihua", "OBJempty");
                Pick("Imageitem37xiaoren");
                Drop("Imageitem37xiaoren", "OBJXiaoxindihuaNolabel");
                Tap("OBJCat");
                break;
            case 23:
                Pick("Imageitem33key");
                Drop("Imageitem33key", "OBJlongzi");
                break;
            case 24:
                Pick("Imageitem08Maoliang");
                Drop("Imageitem08Maoliang", "Imageitem38e");
                break;
            case 25:
                Pick("Imageitem42lansepengtuliao");
                Drop("Imageitem42lansepengtuliao", "OBJActorGirl");
                break;
            case 26:
                Tap("OBJHuapengSmall");
                break;
            case 28:
            case 29:
                Tap("OBJCat");
                break;
            case 30:
                Tap("Imageitem31Xiangzibox");
                break;
        }
        // story is the index of the loss story each row expects.
        Lost(s, level, story, 4);
        // A loss leaves the next level in the need-pass state.
        Assert.Equal(DataManager.instance.strNeedpass, DataManager.instance.getLevelState(level + 1));
    }
}
