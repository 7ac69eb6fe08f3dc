// Levels 1 to 10 played as a player would: each level's scene ("DayNN": the level shell, the level
// root's DayNNController and the props its fields, lookups and notifications name), its winning
// sequence to the clear, and one losing action for each level that has one.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class Levels01To10Tests
{
    // ------------------------------------------------------------------ scene parts

    static readonly Type[] Actor = { typeof(tk2dSpriteAnimator), typeof(tk2dSprite), typeof(AudioSource) };

    /// <summary>The level shell with the camera on the middle scene, filled with the level's objects.</summary>
    static Scenes.Shell Level(int level, Action<Scenes.Shell> fill)
    {
        Scenes.Boot();
        return Scenes.LevelShell(level, s =>
        {
            s.Cam.m_sceneState = gameCameraController.SceneState.middleScene;
            fill(s);
        });
    }

    static GameObject Prop(Scenes.Shell s, string name, float x, float y, params Type[] parts)
    {
        var go = Scenes.Prop(s.Day, name, x, y);
        foreach (var t in parts) go.AddComponent(t);
        return go;
    }

    /// <summary>An item lying in the scene, picked up by a tap; hidden ones wait in a container.</summary>
    static GameObject Pickup(Scenes.Shell s, string name, float x, float y, bool shown = true)
    {
        var go = Prop(s, name, x, y, typeof(OBJCanPickUpActorController));
        go.SetActive(shown);
        return go;
    }

    static GameObject Cat(Scenes.Shell s, float x, float y, OBJCatController.GameActorsState state = 0)
    {
        var cat = Prop(s, "OBJCat", x, y, Actor.Append(typeof(OBJCatController)).ToArray());
        cat.GetComponent<OBJCatController>().mGameActorsState = state;
        return cat;
    }

    static GameObject Girl(Scenes.Shell s, float x, float y) => Prop(s, "OBJActorGirl", x, y, Actor);
    static GameObject Dashu(Scenes.Shell s, float x, float y) => Prop(s, "OBJdashu", x, y, Actor.Append(typeof(OBJdashuController)).ToArray());
    static GameObject P(Scenes.Shell s, string name) => s.Day.transform.Find(name).gameObject;

    static clockController Clock(Scenes.Shell s, float x, float y)
    {
        var clock = Prop(s, "OBJclock", x, y, typeof(AudioSource)).AddComponent<clockController>();
        clock.manualControll = true;
        clock.effect_clicked = clock.GetComponent<AudioSource>();
        clock.mObjshizhen = Scenes.Child(clock.gameObject, "shizhen");
        clock.mObjfenzhen = Scenes.Child(clock.gameObject, "fenzhen");
        return clock;
    }

    /// <summary>The flashlight's light overlay on the canvas, parked below the view and hidden.</summary>
    static GameObject LightOverlay(Scenes.Shell s)
    {
        var overlay = Scenes.Child(s.Canvas, "uiShoudiantongMengban", 0, -330);
        overlay.SetActive(false);
        return overlay;
    }

    /// <summary>The wall switch, on: a tap turns the room light off and shows the overlay.</summary>
    static GameObject WallSwitch(Scenes.Shell s, GameObject overlay)
    {
        var sw = Prop(s, "OBJkaiguan", 5, 4, typeof(tk2dSpriteAnimator)).AddComponent<OBJkaiguan02Controller>();
        sw.m_uiShoudiantongMengban = overlay;
        return sw.gameObject;
    }

    // ------------------------------------------------------------------ the player

    /// <summary>Drags the flashlight so that its light (3 units above it) falls on a canvas point.</summary>
    static void Shine(Scenes.Shell s, float x, float y) =>
        Drop(s, "Imageitem17Shoudiantong", s.Canvas.transform.TransformPoint(new Vector3(x, y, 0)) - new Vector3(0, 3, 0), 0.1f);

    // ------------------------------------------------------------------ the levels' scenes

    static Scenes.Shell Day01() => Level(1, s =>
    {
        var c = s.Day.AddComponent<Day01Controller>();
        c.m_OActorGirl = Girl(s, -4, -2);
        Cat(s, 3, -2);
    });

    // The cat sits pressing the alarm bell until the teaser lures it down.
    static Scenes.Shell Day02() => Level(2, s =>
    {
        var c = s.Day.AddComponent<Day02Controller>();
        c.m_OActorGirl = Girl(s, -4, -2);
        c.m_ODashu = Dashu(s, -6, 2);
        c.m_OCat = Cat(s, 4, 3, OBJCatController.GameActorsState.ActorsZhayanjing);
        Pickup(s, "Imageitem07doumaobang", 0, 1);
        Pickup(s, "Imageitem06Jiandao", -2, -4);
    });

    // The cat starts up on the cabinet.
    static Scenes.Shell Day03() => Level(3, s =>
    {
        var c = s.Day.AddComponent<Day03Controller>();
        c.m_OActorGirl = Girl(s, -4, -2);
        c.m_ODashu = Dashu(s, -5, 3);
        c.m_OCat = Cat(s, 3, 3, OBJCatController.GameActorsState.ActorsStayOnGuizi);
        c.m_Odog = Prop(s, "OBJdog", -6, -4, typeof(tk2dSpriteAnimator));
        Prop(s, "OBJempty", 5, -5);
        Pickup(s, "Imageitem05Zhentou02", -2, 1);
        Pickup(s, "Imageitem07doumaobang", 0, 1);
        Pickup(s, "Imageitem06Jiandao", 2, 1);
    });

    // The microwave, its clock (turned by taps), the frozen food, and the thawed food it becomes.
    static Scenes.Shell Day04() => Level(4, s =>
    {
        var c = s.Day.AddComponent<Day04Controller>();
        c.m_OCat = Cat(s, 4, -3);
        c.m_Oclock = Clock(s, -4, 4).gameObject;
        var weibolu = Prop(s, "OBJWeibolu", 0, 3, typeof(tk2dSpriteAnimator), typeof(AudioSource)).AddComponent<OBJWeiboluController>();
        weibolu.effect_opengate = weibolu.effect_finished = weibolu.GetComponent<AudioSource>();
        c.m_Oweibolu = weibolu.gameObject;
        Pickup(s, "Imageitem09IceMaoLiang", -4, -1);
        c.m_OMaoLiangNomal = Pickup(s, "Imageitem08Maoliang", 2.3f, 0.8f, false);
    });

    static Scenes.Shell Day05() => Level(5, s =>
    {
        var c = s.Day.AddComponent<Day05Controller>();
        c.m_OActorGirl = Girl(s, -4, -2);
        c.m_OActorGirl.AddComponent<OBJGirlController>();
        c.m_OCat = Cat(s, 3, 3);
        c.m_ODashu = Dashu(s, 5, -3);
        Prop(s, "OBJempty", 0, -4);
        Pickup(s, "Imageitem11Zhituan", -2, 1);
        Pickup(s, "Imageitem12book", 2, 1);
    });

    // The cat up high cannot be reached (no collider) until the board bridges the pipes; pipes 02
    // and 04 are each one turn from their places, pipe 03 is in place.
    static Scenes.Shell Day06() => Level(6, s =>
    {
        var c = s.Day.AddComponent<Day06Controller>();
        c.m_OActorGirl = Girl(s, -5, -2);
        c.m_OCat = Cat(s, -3, 4);
        c.m_OCat.GetComponent<BoxCollider>().enabled = false;
        c.m_ODashu = Dashu(s, 5, -4);
        var states = new[] { 0, 2, 3, 0 };
        var pipes = Enumerable.Range(0, 4).Select(i =>
        {
            var pipe = Prop(s, "OBJguandao0" + (i + 1), -6 + 2 * i, -5).AddComponent<OBJguandaoController>();
            pipe.mGuanDaoState = (OBJguandaoController.GuanDaoState)states[i];
            return pipe.gameObject;
        }).ToArray();
        (c.m_GuanDao01, c.m_GuanDao02, c.m_GuanDao03, c.m_GuanDao04) = (pipes[0], pipes[1], pipes[2], pipes[3]);
        Prop(s, "OBJempty02", 3.38f, -1.2f);
        Pickup(s, "Imageitem28Muban", -6, 1);
        Pickup(s, "Imageitem05Zhentou02", -4, 1);
        Pickup(s, "Imageitem07doumaobang", -2, 1);
    });

    // Middle: the girl, the cat, the wet floor. Left: the bandaged man, the box hidden below him.
    // Right: the box's place, the generator and its switch item up on the wall; the generator's
    // switch is not fitted yet and off, so the broom is of no use until it is.
    static Scenes.Shell Day07() => Level(7, s =>
    {
        var c = s.Day.AddComponent<Day07Controller>();
        c.m_OActorGirl = Girl(s, -4, -2);
        c.m_OCat = Cat(s, 4, -2);
        Prop(s, "OBJWater", 0, -4, typeof(tk2dSpriteAnimator));
        c.m_OBJFlash = Scenes.Add<tk2dSprite>(s.Day, "OBJFlash", 19, 4).gameObject;
        Pickup(s, "Imageitem13Saozhou", -4, 2);
        Pickup(s, "Imageitem30Jiaodai", 4, 2);
        c.m_ODashu = Dashu(s, -15.19f, -3.47f);
        c.m_Imageitem31Xiangzibox = Pickup(s, "Imageitem31Xiangzibox", -15.19f, -14);
        c.m_Imageitem31Xiangzibox.GetComponent<OBJCanPickUpActorController>().enabled = false;
        Prop(s, "OBJempty", 15.75f, -3.77f);
        var generator = Prop(s, "OBJFadianji", 19, -3, typeof(tk2dSpriteAnimator));
        c.m_ImageFadianjikaiguan = Pickup(s, "Imageitem32Dianjikaiguan", 15.7f, 1);
        c.m_ImageFadianjikaiguan.AddComponent<OBJImageFadianjiController>();
        c.m_OActorGirl01 = Scenes.Add<tk2dSprite>(s.Day, "OBJActorGirl01", 12, -3).gameObject;
        c.m_OActorGirl01.AddComponent<tk2dSpriteAnimator>();
        var sw = Prop(s, "OBJFadianjiKaiguan", 19, 1, typeof(tk2dSpriteAnimator)).AddComponent<OBJFadianjiKaiGuanController>();
        sw.m_OBJFadianjiState = generator;
        sw.m_OBJFlash = c.m_OBJFlash;
        sw.mStateKaiGuan = OBJFadianjiKaiGuanController.StateKaiGuan.StateOff;
        sw.gameObject.SetActive(false);
        c.m_fadianjikaiguan = sw.gameObject;
    });

    // The light is on; the bandaged man stands in view and the cat is hidden below.
    static Scenes.Shell Day08() => Level(8, s =>
    {
        var c = s.Day.AddComponent<Day08Controller>();
        c.m_gameCamera = s.Camera;
        c.m_OCat = Cat(s, 0, -30);
        c.m_ODashu = Dashu(s, 0, -4);
        Prop(s, "OBJLiefeng", -4, 3, typeof(tk2dSpriteAnimator));
        Pickup(s, "Imageitem16Chuizi", -4, -1);
        Pickup(s, "Imageitem17Shoudiantong", 4, -1);
        c.m_uiShoudiantongMengban = LightOverlay(s);
        c.m_kaiguan = WallSwitch(s, c.m_uiShoudiantongMengban);
    });

    // The flashlight has no batteries; they are in the cabinet. The clock reads -891 (the count
    // that the losing spot needs; taps only count up).
    static Scenes.Shell Day09() => Level(9, s =>
    {
        var c = s.Day.AddComponent<Day09Controller>();
        c.m_gameCamera = s.Camera;
        c.m_OCat = Cat(s, -12, -4);
        c.m_uiShoudiantongMengban = LightOverlay(s);
        c.m_kaiguan = WallSwitch(s, c.m_uiShoudiantongMengban);
        var clock = Clock(s, -4, 4);
        clock.clickedTimes = -891;
        c.m_Oclock = clock.gameObject;
        var guizi = Prop(s, "OBJguizi", 3, 3, typeof(tk2dSpriteAnimator), typeof(AudioSource)).AddComponent<OBJguiziController>();
        guizi.effect_opengate = guizi.GetComponent<AudioSource>();
        guizi.itemsContained = Pickup(s, "Imageitem18Dianchi", 2, 0, false);
        guizi.item02Contained = Pickup(s, "Imageitem18Dianchi02", 4, 0, false);
        c.m_guizi = guizi.gameObject;
        c.m_shoudiantong = Pickup(s, "Imageitem17Shoudiantong", -4, 0);
        c.m_shoudiantong.AddComponent<OBJshoudiantongController>();
    });

    static void LoadTheFlashlight(Scenes.Shell s)
    {
        Host.Tap(P(s, "OBJguizi"));
        Host.Seconds(0.2f);
        foreach (var battery in new[] { "Imageitem18Dianchi", "Imageitem18Dianchi02" })
        {
            PickUp(P(s, battery));
            Drop(s, battery, P(s, "Imageitem17Shoudiantong"), 0.1f);
        }
        PickUp(P(s, "Imageitem17Shoudiantong"));
    }

    // The arrow is on the TV's third channel; the cat is in the left scene.
    static Scenes.Shell Day10() => Level(10, s =>
    {
        var c = s.Day.AddComponent<Day10Controller>();
        c.m_OActorGirl = Prop(s, "OBJActorGirl", -19, -3, Actor);
        c.m_OCat = Cat(s, -13, -3);
        c.m_ODashu = Dashu(s, 5, -3);
        var tv = Prop(s, "OBJdianshiji", 0, 4, typeof(tk2dSpriteAnimator)).AddComponent<OBJdianshiController>();
        tv.itemsContained = Pickup(s, "Imageitem14Arrow", 0, 1, false);
        Prop(s, "OBJempty", -5, -4);
        Pickup(s, "Imageitem20yaokongqi", 3, 0);
        Pickup(s, "Imageitem07doumaobang", -3, 1);
    });

    // ------------------------------------------------------------------ winning sequences

    [Fact]
    public void Day01_TappingTheCatWins()
    {
        var s = Day01();
        Host.Tap(P(s, "OBJCat"));
        Won(s, 1, 4.2f);
    }

    [Fact]
    public void Day02_TheTeaserBringsTheCatDownAndATapWins()
    {
        var s = Day02();
        Host.Seconds(5.1f);
        PickUp(P(s, "Imageitem07doumaobang"));
        Drop(s, "Imageitem07doumaobang", P(s, "OBJCat"), 0.1f);
        Host.Seconds(4.1f);
        Host.Tap(P(s, "OBJCat"));
        Won(s, 2, 1.1f);
    }

    [Fact]
    public void Day03_ThePillowCushionsTheCatsJumpAndATapWins()
    {
        var s = Day03();
        PickUp(P(s, "Imageitem05Zhentou02"), P(s, "Imageitem07doumaobang"));
        Drop(s, "Imageitem05Zhentou02", P(s, "OBJempty"), 0.1f);
        Drop(s, "Imageitem07doumaobang", P(s, "OBJCat"), 0.1f);
        Host.Seconds(7.1f);
        Host.Tap(P(s, "OBJCat"));
        Won(s, 3, 1.1f);
    }

    [Fact]
    public void Day04_FoodThawedWithFourClockTurnsFeedsTheCat()
    {
        var s = Day04();
        PickUp(P(s, "Imageitem09IceMaoLiang"));
        Drop(s, "Imageitem09IceMaoLiang", P(s, "OBJWeibolu"), 0.1f);
        Host.Seconds(2.1f);
        for (int i = 0; i < 4; i++) Host.Tap(P(s, "OBJclock"));
        Host.Tap(P(s, "OBJWeibolu"));
        Host.Seconds(2.8f);
        Drop(s, "Imageitem08Maoliang", P(s, "OBJCat"), 0.1f);
        Won(s, 4, 2.2f);
    }

    [Fact]
    public void Day05_ThePaperThenTheBookToTheGirlWin()
    {
        var s = Day05();
        PickUp(P(s, "Imageitem11Zhituan"), P(s, "Imageitem12book"));
        Drop(s, "Imageitem11Zhituan", P(s, "OBJempty"), 0.1f);
        Host.Seconds(1f);
        Drop(s, "Imageitem12book", P(s, "OBJActorGirl"), 0.1f);
        Won(s, 5, 5.1f);
    }

    [Fact]
    public void Day06_PipesBoardPillowAndTeaserBringTheCatDown()
    {
        var s = Day06();
        Host.Tap(P(s, "OBJguandao02"));
        // Five quick taps, each before the last quarter turn ends: pipe 04 rests one place on.
        var pipe = P(s, "OBJguandao04");
        for (int i = 0; i < 5; i++) Host.Tap(pipe);
        Host.Seconds(0.2f);
        Assert.Equal(90, pipe.transform.localEulerAngles.z, 1);
        PickUp(P(s, "Imageitem28Muban"), P(s, "Imageitem05Zhentou02"), P(s, "Imageitem07doumaobang"));
        Drop(s, "Imageitem28Muban", P(s, "OBJguandao01"), 0.1f);
        Drop(s, "Imageitem05Zhentou02", P(s, "OBJempty02"), 0.1f);
        Drop(s, "Imageitem07doumaobang", P(s, "OBJCat"), 0.1f);
        Host.Seconds(3.4f);
        Host.Tap(P(s, "OBJCat"));
        Won(s, 6, 3.1f);
    }

    [Fact]
    public void Day07_PowerOnTheGeneratorSweepTheFloorAndTapTheCat()
    {
        var s = Day07();
        PickUp(P(s, "Imageitem30Jiaodai"), P(s, "Imageitem13Saozhou"));
        Go(s.Cam.m_btnArrowleft);
        Drop(s, "Imageitem30Jiaodai", P(s, "OBJdashu"), 0.1f);
        Host.Seconds(0.5f);
        PickUp(P(s, "Imageitem31Xiangzibox"));
        Go(s.Cam.m_btnArrowright);
        Go(s.Cam.m_btnArrowright);
        Drop(s, "Imageitem31Xiangzibox", P(s, "OBJempty"), 0.1f);
        // The girl climbs the box to the switch item, which goes to the bar.
        Host.Tap(P(s, "Imageitem32Dianjikaiguan"));
        Host.Seconds(2.2f);
        Drop(s, "Imageitem32Dianjikaiguan", P(s, "OBJFadianji"), 0.1f);
        Go(s.Cam.m_btnArrowleft);
        Drop(s, "Imageitem13Saozhou", P(s, "OBJWater"), 0.1f);
        Host.Seconds(3.1f);
        Host.Tap(P(s, "OBJCat"));
        Won(s, 7, 3f);
    }

    [Fact]
    public void Day08_WithTheCrackOpenAndTheLightOffTheFlashlightCallsTheCat()
    {
        var s = Day08();
        PickUp(P(s, "Imageitem16Chuizi"), P(s, "Imageitem17Shoudiantong"));
        Drop(s, "Imageitem16Chuizi", P(s, "OBJLiefeng"), 0.1f);
        Host.Seconds(0.7f);
        Host.Tap(P(s, "OBJkaiguan"));
        Host.Seconds(0.4f);
        Shine(s, 0, -100);
        Won(s, 8, 2.6f);
    }

    [Fact]
    public void Day09_TheFlashlightLeadsTheCatAcrossTheThreeScenes()
    {
        var s = Day09();
        LoadTheFlashlight(s);
        Go(s.Cam.m_btnArrowleft);
        Shine(s, 58.07f, -94.31f);
        Host.Seconds(2.1f);
        Go(s.Cam.m_btnArrowright);
        Shine(s, 10, -6);
        Host.Seconds(2.1f);
        Go(s.Cam.m_btnArrowright);
        Shine(s, -84.22f, -34.91f);
        Host.Seconds(2.1f);
        Go(s.Cam.m_btnArrowleft);
        Shine(s, -47, 20);
        Won(s, 9, 1.1f);
    }

    [Fact]
    public void Day10_TheRemoteFindsTheArrowAndTheTeaserWinsOnTheLeft()
    {
        var s = Day10();
        PickUp(P(s, "Imageitem20yaokongqi"));
        for (int channel = 1; channel <= 3; channel++)
        {
            Drop(s, "Imageitem20yaokongqi", P(s, "OBJdianshiji"), 0.1f);
            Host.Seconds(0.6f);
        }
        PickUp(P(s, "Imageitem14Arrow"));
        Drop(s, "Imageitem14Arrow", P(s, "OBJempty"), 0.1f);
        Assert.Equal(-114.4f, s.Cam.m_btnArrowleft.transform.localPosition.x);
        PickUp(P(s, "Imageitem07doumaobang"));
        Go(s.Cam.m_btnArrowleft);
        Drop(s, "Imageitem07doumaobang", P(s, "OBJCat"), 0.1f);
        Won(s, 10, 3.2f);
    }

    // ------------------------------------------------------------------ losing actions

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    public void ALosingActionEndsInItsLoss(int level)
    {
        Scenes.Shell s;
        switch (level)
        {
            case 2:
            case 3:
                // Scissors on the bandaged man.
                s = level == 2 ? Day02() : Day03();
                PickUp(P(s, "Imageitem06Jiandao"));
                Drop(s, "Imageitem06Jiandao", P(s, "OBJdashu"), 0.1f);
                Lost(s, level, level == 2 ? 1 : 4, 2.6f);
                break;
            case 4:
                // Five clock turns burn the food.
                s = Day04();
                PickUp(P(s, "Imageitem09IceMaoLiang"));
                Drop(s, "Imageitem09IceMaoLiang", P(s, "OBJWeibolu"), 0.1f);
                Host.Seconds(2.1f);
                for (int i = 0; i < 5; i++) Host.Tap(P(s, "OBJclock"));
                Host.Tap(P(s, "OBJWeibolu"));
                Lost(s, 4, 1, 2.3f);
                break;
            case 5:
            case 6:
                s = level == 5 ? Day05() : Day06();
                Host.Tap(P(s, "OBJdashu"));
                Lost(s, level, 1, 2.6f);
                break;
            case 7:
                // The cat tapped while the generator is off.
                s = Day07();
                Host.Tap(P(s, "OBJCat"));
                Lost(s, 7, 2, 3f);
                break;
            case 8:
                // The light off with the crack still shut: the flashlight finds the bandaged man.
                s = Day08();
                PickUp(P(s, "Imageitem17Shoudiantong"));
                Host.Tap(P(s, "OBJkaiguan"));
                Host.Seconds(0.4f);
                Shine(s, 0, -100);
                Lost(s, 8, 1, 2.6f);
                break;
            case 9:
                s = Day09();
                LoadTheFlashlight(s);
                Go(s.Cam.m_btnArrowleft);
                Shine(s, -63.74f, 24.56f);
                Lost(s, 9, 1, 0.1f);
                break;
            default:
                // The teaser on the bandaged man.
                s = Day10();
                PickUp(P(s, "Imageitem07doumaobang"));
                Drop(s, "Imageitem07doumaobang", P(s, "OBJdashu"), 0.1f);
                Lost(s, 10, 1, 1.6f);
                break;
        }
    }
}
