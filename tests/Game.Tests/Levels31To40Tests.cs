// Levels 31 to 40 and level 38's second controller: each level's scene as its scene file would hold
// it (the level shell, the level root with its controller, the props its code names), played as a
// player would to its clear and, where it has one, to a loss.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Levels31To40;
using static Scenes;

namespace Levels31To40
{
    /// <summary>
    /// Holds the chaining helper that the scene builders use. It lives in the Levels31To40
    /// namespace, which the file imports, so the extension is in scope for the test class below.
    /// </summary>
    static class SceneParts
    {
        /// <summary>
        /// Adds a component of type T and returns the GameObject rather than the component, so
        /// several components can be stacked in one expression such as
        /// Prop(...).With&lt;tk2dSpriteAnimator&gt;().With&lt;AudioSource&gt;(). The new component
        /// itself is not returned, so builders that must set its fields (Clock, Window, the fridge,
        /// the microwave) call AddComponent directly instead.
        /// </summary>
        public static GameObject With<T>(this GameObject go) where T : Component
        {
            go.AddComponent<T>();
            return go;
        }
    }
}

/// <summary>
/// Each test builds one level through Play, keeps its shell in s, then drives it by object name.
/// Tap, Pick and Drop look objects up with GameObject.Find, so the names given in the scene
/// builders must match the strings the tests use exactly.
/// </summary>
public class Levels31To40Tests
{
    /// <summary>
    /// The shell of the level most recently started by Play. Drop and the Won and Lost checks read
    /// it, so Play has to run first, and each later Play replaces it.
    /// </summary>
    Scenes.Shell s;

    // ---------------------------------------------------------------- scene parts

    static GameObject Prop(Scenes.Shell s, string name, float x, float y, float w = 1) => Scenes.Prop(s.Day, name, x, y, w);

    /// <summary>
    /// A prop with OBJCanPickUpActorController added, so Pick can collect it.
    /// </summary>
    static GameObject Item(Scenes.Shell s, string name, float x, float y) => Prop(s, name, x, y).With<OBJCanPickUpActorController>();

    /// <summary>
    /// Unlike Prop, this goes through Scenes.Child, so the object gets only what the builder adds
    /// with With; x and y default to 0.
    /// </summary>
    static GameObject Actor(Scenes.Shell s, string name, float x = 0, float y = 0) => Scenes.Child(s.Day, name, x, y);

    /// <summary>An object the code shows and hands to the bar itself (a RectTransform, no collider).</summary>
    static GameObject Hidden(Scenes.Shell s, string name, float x, float y)
    {
        var go = Actor(s, name, x, y).With<RectTransform>();
        // Starts inactive, and GameObject.Find skips inactive objects, so a test can reach it by
        // name only after the level code has activated it.
        go.SetActive(false);
        return go;
    }

    /// <summary>A hidden effect with its sound and two sprite children (water, wind, paint).</summary>
    static GameObject Effect(Scenes.Shell s, string name)
    {
        var go = Hidden(s, name, 0, 0).With<AudioSource>();
        Scenes.Child(go, "a").With<tk2dSprite>();
        Scenes.Child(go, "b").With<tk2dSprite>();
        return go;
    }

    /// <summary>
    /// The tests tap OBJclock a counted number of times: four in level 35, five for level 37's win
    /// and six for its loss.
    /// </summary>
    static GameObject Clock(Scenes.Shell s, float x, float y)
    {
        // AddComponent returns the clockController so its fields can be wired; the two hand
        // children and the click sound are all created on the clock object itself.
        var clock = Prop(s, "OBJclock", x, y).AddComponent<clockController>();
        clock.manualControll = true;
        clock.mObjshizhen = Scenes.Child(clock.gameObject, "shizhen");
        clock.mObjfenzhen = Scenes.Child(clock.gameObject, "fenzhen");
        clock.effect_clicked = clock.gameObject.AddComponent<AudioSource>();
        return clock.gameObject;
    }

    /// <summary>The window with its two curtains, each a tappable prop posting its own name.</summary>
    static GameObject Window(Scenes.Shell s)
    {
        var w = Scenes.Add<OBJwindow27Controller>(s.Day, "OBJwindow");
        w.m_LeftChuanglian = Scenes.Child(w.gameObject, "leftchuanglian").With<tk2dSpriteAnimator>();
        w.m_LeftBoli = Scenes.Child(w.gameObject, "leftboli").With<tk2dSpriteAnimator>();
        w.m_RightChuanglian = Scenes.Child(w.gameObject, "rightchuanglian").With<tk2dSpriteAnimator>();
        w.m_RightBoli = Scenes.Child(w.gameObject, "rightboli").With<tk2dSpriteAnimator>();
        // One pass per side. "left" gives OBJleftchuanglian at x = -4 and "right" gives
        // OBJrightchuanglian at x = 4, and each prop's whichWindow is the same string as its name.
        foreach (var side in new[] { "left", "right" })
            Prop(s, "OBJ" + side + "chuanglian", side == "left" ? -4 : 4, 0).AddComponent<windowsItemContrller>().whichWindow = "OBJ" + side + "chuanglian";
        return w.gameObject;
    }

    /// <summary>A code panel's digit wheels: buttons with a "0" Text, each tap given to the panel.</summary>
    static GameObject[] Wheels(GameObject panel, int n, Action<GameObject> onWheel)
    {
        // Range(1, n) numbers the wheels from 1, so n = 3 yields btnItem01, btnItem02 and
        // btnItem03, the names the tests press; the naming holds while n stays below 10. ToArray
        // runs the Select once, so each button is created a single time and can be indexed as
        // w[0], w[1] and so on.
        return Enumerable.Range(1, n).Select(i =>
        {
            var b = Scenes.Button(panel, "btnItem0" + i);
            Scenes.Label(b.gameObject, "Text").text = "0";
            // The lambda captures this iteration's b, so each wheel passes its own GameObject to
            // onWheel.
            b.onClick.AddListener(() => onWheel(b.gameObject));
            return b.gameObject;
        }).ToArray();
    }

    // ---------------------------------------------------------------- the levels' scenes

    static void Day31(Scenes.Shell s)
    {
        // The controller is added to the level root first and its fields are filled in afterwards.
        // The bin, the bubbles and OBJempty get no component of their own and serve only as named
        // drop targets in the tests.
        var c = s.Day.AddComponent<Day31Controller>();
        Item(s, "Imageitem08Maoliang", -4, -4);
        Item(s, "Imageitem52fishegg", 4, -4);
        Prop(s, "OBJlajitong", -4, 4);
        Prop(s, "effectqipao", 4, 4);
        Prop(s, "OBJempty", 0, 7);
        c.m_yugang = Actor(s, "yugang").With<AudioSource>();
        c.m_OMaoliangEmpty = Hidden(s, "Imageitem53maoliangEmpty", -4, 4).With<tk2dSpriteAnimator>().With<OBJmaoliang>();
        c.m_OMaoliangWater = Hidden(s, "Imageitem54maoliangWater", 2, 0).With<tk2dSpriteAnimator>();
        c.m_OCat = Actor(s, "OBJCat", 0, 10).With<tk2dSpriteAnimator>().With<OBJCatController>();
        c.m_Odog = Actor(s, "OBJdog", -14, -3).With<tk2dSpriteAnimator>();
    }

    static void Day32(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day32Controller>();
        // The dog is the first drop target for the dryer in the win and the tap target in the
        // loss.
        c.m_Odemu = Prop(s, "OBJdogdemu", -4, 4).With<tk2dSpriteAnimator>().With<AudioSource>().With<OBJDogController>();
        Item(s, "Imageitem55fengtong", -4, -4);
        Item(s, "Imageitem40pengtou", 0, -4);
        c.m_Oxiangbo = Item(s, "Imageitem56xiangbo", 4, -4).With<OBJxiangboController>();
        // The shampoo is picked up only once the dog is dry.
        c.m_Oxiangbo.GetComponent<OBJCanPickUpActorController>().enabled = false;
        c.m_OCat = Prop(s, "OBJCat", 4, 4).With<tk2dSpriteAnimator>();
        // The cat's foam child starts inactive.
        Scenes.Child(c.m_OCat, "foam").SetActive(false);
        // All three effects share one shape: hidden, with a sound and two sprite children.
        c.m_Ohuasa = Effect(s, "huasa");
        c.m_Ofengtong = Effect(s, "fengtong");
        c.m_Ofengtong02 = Effect(s, "fengtong02");
    }

    static void Day33(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day33Controller>();
        Item(s, "Imageitem57chacha01", -4, -4);
        Item(s, "Imageitem57chacha02", 0, -4);
        // The third hairpin is a Prop with OBJchachablueController rather than an Item, yet the
        // tests pick it like the other two.
        Prop(s, "Imageitem57chacha03", 4, -4).With<OBJchachablueController>();
        // The ring sits at (4, -4), the same spot as the third hairpin. The win test asserts it is
        // gone once all three hairpins are picked; Unity's bool conversion is false for the null
        // that Find returns.
        c.m_OBJYuanQuan = Actor(s, "yuanquan", 4, -4);
        // The pause button comes from the camera shell rather than being built here.
        c.m_BtnPause = s.Cam.m_btnPause;
        Item(s, "Imageitem42lansepengtuliao", 0, 8);
        c.m_Oduihua01 = Actor(s, "duihua01");
        // For i = 1 to 3, the styles land at x = 4i - 8, that is -4, 0 and 4. Each duihua01/styleN
        // gets a tick child that starts inactive.
        for (int i = 1; i <= 3; i++)
        {
            Prop(s, "Imageitemzaoxing0" + i, 4 * i - 8, 4);
            Scenes.Child(Scenes.Child(c.m_Oduihua01, "style" + i), "tick").SetActive(false);
        }
        c.m_OCat = Prop(s, "OBJCat", 0, 0).With<tk2dSpriteAnimator>().With<OBJCatController>();
        c.m_tuliaoIMG = Effect(s, "tuliao");
    }

    static void Day34(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day34Controller>();
        // The window is built first so the magnet can be set as its contained item on the next
        // line.
        c.m_OBJWindow = Window(s);
        // The blue magnet waits behind the left window.
        c.m_OBJWindow.GetComponent<OBJwindow27Controller>().m_containedItem = Item(s, "Imageitem34CiTieBlue", -4, 4);
        c.m_Okey = Prop(s, "Imageitem33key", 4, 4).With<OBJkeyController>();
        c.m_OActorGirl = Actor(s, "OBJActorGirl", 10, -4);
        Scenes.Child(c.m_OActorGirl, "magnet").SetActive(false);
        c.m_OBJPolice = Actor(s, "OBJPolice");
        // The police start inactive. The loss test taps the key and waits 3.2 s before checking
        // level 34's loss.
        c.m_OBJPolice.SetActive(false);
        Prop(s, "OBJlocker", 4, -4).With<tk2dSprite>();
        c.m_maoxiangzi = Actor(s, "OBJmaoxiangzi").With<tk2dSpriteAnimator>();
    }

    static void Day35(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day35Controller>();
        Item(s, "Imageitem08Maoliang", -4, -4);
        Item(s, "Imageitem41xiannvbang", 0, 8);
        Prop(s, "OBJlajitong", -4, 4);
        Prop(s, "effectqipao", 0, 4);
        c.m_Obingxiang = Prop(s, "OBJbingxiang", 4, 4).With<tk2dSpriteAnimator>();
        // OBJbingxiangController goes onto the fridge, and its effect_opengate is an AudioSource
        // added to that same object in the same statement.
        c.m_Obingxiang.AddComponent<OBJbingxiangController>().effect_opengate = c.m_Obingxiang.AddComponent<AudioSource>();
        c.m_Oclock = Clock(s, 0, -4);
        c.m_OCat = Prop(s, "Imageitem50PickedUpCat", 4, -4).With<tk2dSpriteAnimator>().With<OBJCatController>();
        c.m_OMaoliangEmpty = Hidden(s, "Imageitem53maoliangEmpty", -4, 4).With<tk2dSpriteAnimator>().With<OBJmaoliang>();
        c.m_OMaoliangWater = Hidden(s, "Imageitem54maoliangWater", 0, 4);
        c.m_OMaoliangWaterBingXiang = Hidden(s, "Imageitem54maoliangWater_fridge", 4, 4)
            .With<tk2dSpriteAnimator>().With<OBJmaoliang>().With<OBJCanPickUpActorController>();
    }

    static void Day36(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day36Controller>();
        Prop(s, "OBJInputBox", 0, 0).With<OBJInputBoxController>();
        // The input box opens the number panel, whose OK posts the level's InputBoxClickedRight.
        c.m_bombLayer = Scenes.Child(s.Canvas, "numberLayer");
        var p = c.m_bombLayer.AddComponent<NumberLayerController>();
        // The method group p.callback_btnItem becomes each wheel's Action<GameObject>.
        var w = Wheels(c.m_bombLayer, 3, p.callback_btnItem);
        (p.m_btnItem01, p.m_btnItem02, p.m_btnItem03) = (w[0], w[1], w[2]);
        Scenes.Button(c.m_bombLayer, "btnOk", p.callback_btnOk);
        // The panel starts inactive, so the test's O("numberLayer") finds it only after
        // OBJInputBox has been tapped.
        c.m_bombLayer.SetActive(false);
        c.m_OCat = Actor(s, "OBJCat").With<tk2dSpriteAnimator>();
        c.m_OCat.SetActive(false);
        c.m_OActorGirl = Actor(s, "OBJActorGirl").With<tk2dSpriteAnimator>().With<tk2dSprite>();
    }

    static void Day37(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day37Controller>();
        Item(s, "Imageitem51Icekey", -4, -4);
        Item(s, "Imageitem60shoutao", -4, 4);
        // AddComponent returns the microwave controller, whose two sounds are added to the same
        // object; the level keeps only the GameObject.
        var oven = Prop(s, "OBJWeibolu", 4, 4).With<tk2dSpriteAnimator>().AddComponent<OBJWeiboluController>();
        oven.effect_opengate = oven.gameObject.AddComponent<AudioSource>();
        oven.effect_finished = oven.gameObject.AddComponent<AudioSource>();
        c.m_Oweibolu = oven.gameObject;
        c.m_Oclock = Clock(s, 0, -4);
        // The thawed key waits out of view until the heated microwave opens.
        c.m_Okey = Prop(s, "Imageitem33key", 0, 20, 3).With<tk2dSpriteAnimator>().With<OBJkeyController>();
        Prop(s, "OBJlocker", -4, 0).With<tk2dSprite>();
        c.m_maoxiangzi = Actor(s, "OBJmaoxiangzi").With<tk2dSpriteAnimator>();
        c.m_bomb = Actor(s, "OBJbomb").With<tk2dSpriteAnimator>().With<OBJbombController>();
        c.m_girlImage = Actor(s, "girlImage").With<tk2dSpriteAnimator>().With<tk2dSprite>();
    }

    static void Day38(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day38Controller>();
        c.m_OBJWindow = Window(s);
        c.m_Imageitem46qiqiu02 = Item(s, "Imageitem46qiqiu02", -4, 4).With<Animation>();
        // The white cat's balloon child starts inactive; the balloon item is later dropped onto
        // this prop.
        Scenes.Child(Prop(s, "Imageitem49baimao", 0, -4), "balloon").SetActive(false);
        c.m_OCat = Actor(s, "OBJCat").With<tk2dSpriteAnimator>().With<OBJCatController>();
        Scenes.Child(c.m_OCat, "heart").SetActive(false);
    }

    static void Day38new(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day38newController>();
        c.m_Odog = Prop(s, "OBJdog", -4, 4).With<tk2dSpriteAnimator>().With<OBJDogController>();
        // The bubble child is left active here, unlike the hidden children in the other scenes.
        Scenes.Child(c.m_Odog, "bubble");
        Item(s, "Imageitem22gutou", -4, -4);
        Item(s, "Imageitem16Chuizi", 0, -4);
        // The dog guards the food bowl: it can be taken only once the dog is gone.
        c.m_maopeng = Item(s, "Imageitem08Maoliang", 0, 4).With<tk2dSpriteAnimator>();
        c.m_maopeng.GetComponent<BoxCollider>().enabled = false;
        Prop(s, "OBJlajitong", 4, 4);
        c.m_zhuozi = Prop(s, "OBJzhuozi", 4, -4);
        c.m_OMaoliangEmpty = Hidden(s, "Imageitem53maoliangEmpty", 4, 4).With<tk2dSpriteAnimator>().With<OBJmaoliang>();
        Prop(s, "OBJhaibao", -4, 8).With<tk2dSprite>().With<OBJhaibaoController>();
        // The poster hides the crack; the crack holds the food bag.
        var crack = Prop(s, "OBJLiefeng", 0, 8).With<tk2dSpriteAnimator>().AddComponent<OBJliefengController>();
        // The crack's collider starts off and the bag inside it starts inactive. In the win test,
        // the poster is tapped, the hammer is dropped on the crack 0.4 s later, and only then is
        // the bag picked.
        crack.GetComponent<BoxCollider>().enabled = false;
        crack.itemsContained = Item(s, "Imageitem39maoliangbag", 3, 8);
        crack.itemsContained.SetActive(false);
        c.m_liefeng = crack.gameObject;
        c.m_OCat = Prop(s, "OBJCat", -4, 0).With<tk2dSpriteAnimator>().With<tk2dSprite>().With<OBJCatController>();
        // The cat's collider also starts disabled.
        c.m_OCat.GetComponent<BoxCollider>().enabled = false;
    }

    static void Day39(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day39Controller>();
        // This object uses Unity's own SpriteRenderer rather than a tk2d sprite.
        c.m_guangshu = Actor(s, "guangshu").With<SpriteRenderer>();
        Prop(s, "OBJdashu", 4, 4).With<tk2dSpriteAnimator>().With<OBJdashuController>();
        Item(s, "Imageitem30Jiaodai", -4, -4);
        c.m_box = Item(s, "Imageitem31Xiangzibox", -4, 4);
        // The box starts inactive. The win test picks it right after the tape goes onto the uncle,
        // so Pick's Find depends on the level activating it by then.
        c.m_box.SetActive(false);
        Prop(s, "OBJempty", 0, 8);
        c.m_OCat = Actor(s, "OBJCat", 0, 12);
    }

    static void Day40(Scenes.Shell s)
    {
        var c = s.Day.AddComponent<Day40Controller>();
        Prop(s, "OBJqukuanji", -4, 4).With<qukuanjiController>();
        c.m_qukuanjiLayer = Scenes.Child(s.Canvas, "qukuanjiLayer");
        var p = c.m_qukuanjiLayer.AddComponent<NumberqukuanjiLayerController>();
        // Four wheels here, btnItem01 to btnItem04, wired the same way as level 36's three.
        var w = Wheels(c.m_qukuanjiLayer, 4, p.callback_btnItem);
        (p.m_btnItem01, p.m_btnItem02, p.m_btnItem03, p.m_btnItem04) = (w[0], w[1], w[2], w[3]);
        Scenes.Button(c.m_qukuanjiLayer, "btnOk", p.callback_btnOk);
        c.m_qukuanjiLayer.SetActive(false);
        // The big note starts hidden and is dropped on the uncle after OK is pressed.
        c.m_bigMoney = Hidden(s, "Imageitem58money02", -4, 4);
        c.m_ODashu = Prop(s, "OBJdashu", 4, 4).With<tk2dSpriteAnimator>();
        Scenes.Child(c.m_ODashu, "bubble");
        c.m_maoxiangzi = Actor(s, "OBJmaoxiangzi").With<tk2dSpriteAnimator>();
        Item(s, "Imageitem16Chuizi", 0, -4);
    }

    // ---------------------------------------------------------------- playing

    void Play(int level, Action<Scenes.Shell> fill)
    {
        // Boot runs before every level, including each of the several levels played in the loss
        // test.
        Scenes.Boot();
        s = Scenes.LevelShell(level, fill);
    }

    /// <summary>
    /// Find returns null for an absent or inactive name, and Tap and Pick pass that result on
    /// unchecked.
    /// </summary>
    static GameObject O(string name) => GameObject.Find(name);

    static void Tap(string name, int times = 1)
    {
        // Taps the same object times times with no wait between taps; the clock counts in the
        // tests come from this argument.
        for (int i = 0; i < times; i++) Host.Tap(O(name));
    }

    /// <summary>Taps a collectable and waits for it to fly into the bar.</summary>
    static void Pick(string name) => PickUp(O(name));

    /// <summary>Drags the bar item of that prefix onto a world point (or a target) and waits.</summary>
    void Drop(string prefix, Vector3 at, float wait) => Scenes.Drop(s, prefix, at, wait);

    /// <summary>
    /// The target's position is read when Drop is called, so a target moved by an earlier step is
    /// met where it now stands.
    /// </summary>
    void Drop(string prefix, string target, float wait) => Drop(prefix, O(target).transform.position, wait);

    // ---------------------------------------------------------------- wins

    [Fact]
    public void Day31_TheHatchedFishInAWaterBowlBringsTheCatDown()
    {
        Play(31, Day31);
        Pick("Imageitem08Maoliang");
        // Each Drop's last argument is the time waited after the drop, here 2.2 s before the egg
        // is picked.
        Drop("Imageitem08Maoliang", "OBJlajitong", 2.2f);
        Pick("Imageitem52fishegg");
        Drop("Imageitem52fishegg", "effectqipao", 3.2f);
        // The empty bowl goes onto the hatched fish, where the bubbles put the egg.
        Drop("Imageitem53maoliangEmpty", new Vector3(2.1f, -0.59f, 0), 1.6f);
        Drop("Imageitem54maoliangWater", "OBJempty", 2.7f);
        Won(s, 31);
    }

    [Fact]
    public void Day32_DogDriedThenCatShampooedRinsedAndDried()
    {
        Play(32, Day32);
        Pick("Imageitem55fengtong");
        Pick("Imageitem40pengtou");
        // The dryer is dropped twice, first on the dog and last on the cat, so it stays in the bar
        // in between.
        Drop("Imageitem55fengtong", "OBJdogdemu", 5.3f);
        Pick("Imageitem56xiangbo");
        // The shampoo, the sprinkler head and the dryer go onto the cat in that order, with waits
        // of 0.1, 3.2 and 4.7 s.
        Drop("Imageitem56xiangbo", "OBJCat", 0.1f);
        Drop("Imageitem40pengtou", "OBJCat", 3.2f);
        Drop("Imageitem55fengtong", "OBJCat", 4.7f);
        Won(s, 32);
    }

    [Fact]
    public void Day33_ThreeHairpinsOnTheThreeStyles()
    {
        Play(33, Day33);
        for (int i = 1; i <= 3; i++) Pick("Imageitem57chacha0" + i);
        Assert.False(O("yuanquan"));
        // Each hairpin goes to the style with the same digit: chacha01 onto zaoxing01 at x = -4,
        // chacha02 at 0, and chacha03 at 4. The 1.5 s wait follows only the last drop.
        for (int i = 1; i <= 3; i++) Drop("Imageitem57chacha0" + i, "Imageitemzaoxing0" + i, 0.1f);
        Host.Seconds(1.5f);
        Won(s, 33);
    }

    [Fact]
    public void Day34_TheMagnetFromTheWindowFetchesTheKeyForTheLocker()
    {
        Play(34, Day34);
        Tap("OBJleftchuanglian", 2);
        Pick("Imageitem34CiTieBlue");
        Drop("Imageitem34CiTieBlue", "Imageitem33key", 3.2f);
        // The key is dropped on the locker without a Pick, so after the magnet drop it is already
        // in the bar.
        Drop("Imageitem33key", "OBJlocker", 2.5f);
        Won(s, 34);
    }

    [Fact]
    public void Day35_TheWaterBowlFrozenFourTicksPleasesTheCat()
    {
        Play(35, Day35);
        Pick("Imageitem08Maoliang");
        Drop("Imageitem08Maoliang", "OBJlajitong", 2.2f);
        // Here too, the empty bowl is dropped without being picked.
        Drop("Imageitem53maoliangEmpty", "effectqipao", 2.7f);
        Drop("Imageitem54maoliangWater", "OBJbingxiang", 2.2f);
        // Four clock taps come between putting the bowl in the fridge and tapping the fridge open.
        Tap("OBJclock", 4);
        Tap("OBJbingxiang");
        Host.Seconds(2.7f);
        // Drop matches bar items by prefix, so this name can also match
        // Imageitem54maoliangWater_fridge.
        Drop("Imageitem54maoliangWater", "Imageitem50PickedUpCat", 2.2f);
        Won(s, 35);
    }

    [Fact]
    public void Day36_TheRightNumberInTheInputBox()
    {
        Play(36, Day36);
        Tap("OBJInputBox");
        var panel = O("numberLayer");
        // btnItem02 is pressed three times, btnItem03 once and btnItem01 not at all, before OK.
        Press(panel, "btnItem02", 3);
        Press(panel, "btnItem03");
        Press(panel, "btnOk");
        Host.Seconds(1.6f);
        Won(s, 36);
    }

    [Fact]
    public void Day37_TheKeyThawedInTheMicrowaveIsTakenWithTheGlove()
    {
        Play(37, Day37);
        Pick("Imageitem51Icekey");
        Pick("Imageitem60shoutao");
        Drop("Imageitem51Icekey", "OBJWeibolu", 2.1f);
        // Five taps here; the loss case taps six times with the same start and no glove.
        Tap("OBJclock", 5);
        Tap("OBJWeibolu");
        // The hot key lies in the microwave beside the ice key's shell; the glove goes on the key.
        Drop("Imageitem60shoutao", O("Imageitem33key").transform.position - new Vector3(1.2f, 0, 0), 0.6f);
        Drop("Imageitem33key", "OBJlocker", 2.5f);
        Won(s, 37);
    }

    [Fact]
    public void Day38_TheBalloonFromTheRightWindowOnTheWhiteCat()
    {
        Play(38, Day38);
        Tap("OBJrightchuanglian", 2);
        // The 13.1 s wait comes between opening the right curtain and picking the balloon.
        Host.Seconds(13.1f);
        Pick("Imageitem46qiqiu02");
        Drop("Imageitem46qiqiu02", "Imageitem49baimao", 2.7f);
        Won(s, 38);
    }

    [Fact]
    public void Day38new_TheFoodFromTheCrackInTheBowlOnTheTable()
    {
        // Plays level 38 again with Day38new's scene, so both builds share the number passed to
        // Play and Won.
        Play(38, Day38new);
        Pick("Imageitem22gutou");
        Pick("Imageitem16Chuizi");
        Drop("Imageitem22gutou", "OBJdog", 2.7f);
        Pick("Imageitem08Maoliang");
        Drop("Imageitem08Maoliang", "OBJlajitong", 2.2f);
        // The empty bowl, revealed after the food goes into the bin, is set on the table.
        Drop("Imageitem53maoliangEmpty", "OBJzhuozi", 0.1f);
        Tap("OBJhaibao");
        Host.Seconds(0.4f);
        Drop("Imageitem16Chuizi", "OBJLiefeng", 0.8f);
        Pick("Imageitem39maoliangbag");
        // The bag goes to a fixed world point, not to a named object.
        Drop("Imageitem39maoliangbag", new Vector3(2, 1.4f, 0), 3.6f);
        Won(s, 38);
    }

    [Fact]
    public void Day39_TheBoxFromBehindTheTapedUncleThrownUp()
    {
        Play(39, Day39);
        Pick("Imageitem30Jiaodai");
        Drop("Imageitem30Jiaodai", "OBJdashu", 0.1f);
        Pick("Imageitem31Xiangzibox");
        Drop("Imageitem31Xiangzibox", "OBJempty", 5.2f);
        Won(s, 39);
    }

    [Fact]
    public void Day40_TheBigNoteFromTheCashMachineToTheUncleEndsChapterTwo()
    {
        Play(40, Day40);
        Tap("OBJqukuanji");
        var panel = O("qukuanjiLayer");
        // Wheel i is pressed 2i - 1 times: btnItem01 once, btnItem02 three times, btnItem03 five
        // times and btnItem04 seven times.
        for (int i = 1; i <= 4; i++) Press(panel, "btnItem0" + i, 2 * i - 1);
        Press(panel, "btnOk");
        Host.Seconds(0.8f);
        // The note is dropped 0.8 s after OK without being picked.
        Drop("Imageitem58money02", "OBJdashu", 2.1f);
        Won(s, 40);
    }

    // ---------------------------------------------------------------- losses

    [Fact]
    public void EachLevelLosesToItsWrongMove()
    {
        // The full food bowl set down: the dog eats it.
        Play(31, Day31);
        // Each Play reboots and builds a fresh level, replacing s, so the levels run one after
        // another inside this single test. The last argument of Lost differs per level: 1, 2 or 4.
        Pick("Imageitem08Maoliang");
        Drop("Imageitem08Maoliang", "OBJempty", 2.6f);
        Lost(s, 31, 1);

        Play(32, Day32);
        // Tapping the dog at the very start is enough for level 32's loss after 1.2 s.
        Tap("OBJdogdemu");
        Host.Seconds(1.2f);
        Lost(s, 32, 1);

        Play(33, Day33);
        Pick("Imageitem42lansepengtuliao");
        Drop("Imageitem42lansepengtuliao", "OBJCat", 2.2f);
        Lost(s, 33, 1);

        // The key touched by hand calls the police.
        Play(34, Day34);
        Tap("Imageitem33key");
        Host.Seconds(3.2f);
        Lost(s, 34, 1);

        Play(35, Day35);
        Pick("Imageitem41xiannvbang");
        Drop("Imageitem41xiannvbang", "Imageitem50PickedUpCat", 1.6f);
        Lost(s, 35, 1);

        // A sixth tick overheats the microwave.
        Play(37, Day37);
        Pick("Imageitem51Icekey");
        // This is the same start as the win, with no glove picked.
        Drop("Imageitem51Icekey", "OBJWeibolu", 2.1f);
        Tap("OBJclock", 6);
        Host.Seconds(1.1f);
        Lost(s, 37, 2);

        // Food on the table brings the dog back to eat it.
        Play(38, Day38new);
        Pick("Imageitem22gutou");
        Drop("Imageitem22gutou", "OBJdog", 2.7f);
        Pick("Imageitem08Maoliang");
        Drop("Imageitem08Maoliang", "OBJzhuozi", 4.1f);
        Lost(s, 38, 1);

        Play(39, Day39);
        // Tapping the uncle instead of taping him ends level 39 after 2.6 s.
        Tap("OBJdashu");
        Host.Seconds(2.6f);
        Lost(s, 39, 1);

        Play(40, Day40);
        // The hammer goes on the uncle instead of the note.
        Pick("Imageitem16Chuizi");
        Drop("Imageitem16Chuizi", "OBJdashu", 2.1f);
        Lost(s, 40, 4);
    }
}
