// Levels 11 to 20 played as a player would: each level's scene as its scene file would hold it (the
// level shell, the level root with DaysController and DayNNController, and the props the controller
// names), then taps, pickups, drags and time, to the clear layer or to a lose layer.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class Levels11To20Tests
{
    // ------------------------------------------------------------------ props and moves

    /// <summary>A tappable prop with a sprite animator (actors, cupboards, targets).</summary>
    static GameObject Anim(GameObject parent, string name, float x, float y, float w = 1, float h = 1)
    {
        var go = Scenes.Prop(parent, name, x, y, w, h);
        go.AddComponent<tk2dSpriteAnimator>();
        return go;
    }

    static T Anim<T>(GameObject parent, string name, float x, float y, float w = 1, float h = 1) where T : Component =>
        Anim(parent, name, x, y, w, h).AddComponent<T>();

    /// <summary>An item lying in the scene: a tap picks it up into the bar.</summary>
    static GameObject Item(GameObject parent, string name, float x, float y)
    {
        var go = Scenes.Prop(parent, name, x, y);
        go.AddComponent<OBJCanPickUpActorController>();
        return go;
    }

    /// <summary>A fresh world and the level's scene "DayNN": the shell, the level root with its
    /// controller, and what fill adds; gives the controller.</summary>
    static T Level<T>(int level, out Scenes.Shell shell, Action<Scenes.Shell, T> fill) where T : Component
    {
        Scenes.Boot();
        shell = Scenes.LevelShell(level, s => fill(s, s.Day.AddComponent<T>()));
        return shell.Day.GetComponent<T>();
    }


    static GameObject Obj(Scenes.Shell s, string name) => s.Day.transform.Find(name).gameObject;

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // ------------------------------------------------------------------ the levels' scenes

    /// <summary>Day 11: the girl, the cat, and the open cupboard holding the third mushroom.</summary>
    static Day11Controller Day11(out Scenes.Shell shell) =>
        Level<Day11Controller>(11, out shell, (s, d) =>
        {
            d.m_OActorGirl = Anim(s.Day, "OBJActorGirl", -3, -3, 2, 4);
            d.m_OCat = Anim<OBJCatController>(s.Day, "OBJCat", 3, -6).gameObject;
            var guizi = Anim<OBJguiziCanCloseController>(s.Day, "OBJguizi", 4, 3, 2, 3);
            d.m_guizi = guizi.gameObject;
            d.m_Item19mogu03 = guizi.itemsContained = Item(s.Day, "Imageitem19mogu03", 0, 4);
        });

    /// <summary>Day 12: the slot machine (lever, mode button, three reels of three pictures), the
    /// girl, the cat and the bomb that a row of bombs brings.</summary>
    static Day12Controller Day12(out Scenes.Shell shell) =>
        Level<Day12Controller>(12, out shell, (s, d) =>
        {
            d.m_OActorGirl = Anim(s.Day, "OBJActorGirl", -4, -7, 2, 3);
            d.m_OCat = Anim<OBJCatController>(s.Day, "OBJCat", 5, -8).gameObject;
            d.m_bomb = Anim<OBJbombController>(s.Day, "OBJbomb", 0, 20).gameObject;
            var machine = Scenes.Add<OBJyouxijiController>(s.Day, "OBJyouxiji", 0, 3);
            var anniu = Anim<OBJanniuController>(s.Day, "OBJanniu", -5.5f, 3);
            var yaogan = Scenes.Prop<OBJyaoganController>(s.Day, "OBJyaogan", 5.5f, 3);
            anniu.OBJyouxiji = yaogan.OBJyouxiji = machine.gameObject;
            machine.OBJanniu = anniu.gameObject;
            machine.OBJyaogan = yaogan.gameObject;
            var lines = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                lines[i] = Scenes.Child(machine.gameObject, "OBJLine0" + (i + 1));
                for (int j = 0; j < 3; j++)
                {
                    var item = Anim<LineItemController>(lines[i], "OBJLineItem" + i + j, -3 + 3 * i, 5 - 2 * j, 2, 2);
                    item.gameObject.AddComponent<tk2dSprite>();
                    item.OBJyouxiji = machine.gameObject;
                    item.whichLine = "LineItemClicked0" + (i + 1);
                    item.m_itemContent = (LineItemController.ItemContent)((i + j) % 4);
                }
            }
            machine.OBJLine01 = lines[0];
            machine.OBJLine02 = lines[1];
            machine.OBJLine03 = lines[2];
        });

    /// <summary>Pulls the lever, lets the reels stop, switches to taps and taps each reel until its
    /// middle picture shows the wanted one.</summary>
    static void SpinThenSet(Scenes.Shell s, LineItemController.ItemContent wanted)
    {
        var machine = Obj(s, "OBJyouxiji").GetComponent<OBJyouxijiController>();
        Host.Tap(machine.OBJyaogan);
        Host.Seconds(3.3f);
        Host.Tap(machine.OBJanniu);
        foreach (var line in new[] { machine.OBJLine01, machine.OBJLine02, machine.OBJLine03 })
        {
            var middle = line.transform.GetChild(1).GetComponent<LineItemController>();
            for (int taps = 0; middle.m_itemContent != wanted && taps < 4; taps++) Host.Tap(middle.gameObject);
        }
    }

    /// <summary>Day 13: four hats; the cat hides under hat 01.</summary>
    static Day13Controller Day13(out Scenes.Shell shell) =>
        Level<Day13Controller>(13, out shell, (s, d) =>
        {
            var hats = new OBJmaoziController[4];
            for (int i = 0; i < 4; i++)
            {
                hats[i] = Scenes.Prop<OBJmaoziController>(s.Day, "OBJmaozi0" + i, -4.5f + 3 * i, 0, 2, 2);
                hats[i].itemContained = Hidden(Scenes.Child(s.Day, "OBJmaoziItem0" + i, -4.5f + 3 * i, 0));
            }
            hats[1].itemContained = Hidden(Anim<OBJCatController>(s.Day, "OBJCat", -1.5f, 0).gameObject);
            d.m_maozi00 = hats[0].gameObject;
            d.m_maozi01 = hats[1].gameObject;
            d.m_maozi02 = hats[2].gameObject;
            d.m_maozi03 = hats[3].gameObject;
        });

    /// <summary>Day 14: the lion, the floor (OBJempty) reaching into the left scene, three paper
    /// balls, the girl and the cat out of view.</summary>
    static Day14Controller Day14(out Scenes.Shell shell) =>
        Level<Day14Controller>(14, out shell, (s, d) =>
        {
            d.m_OActorGirl = Anim(s.Day, "OBJActorGirl", -5, -8, 2, 3);
            d.m_OCat = Anim<OBJCatController>(s.Day, "OBJCat", 0, 20).gameObject;
            var shizi = Anim<OBJshiziController>(s.Day, "OBJshizi", 4, -3.2f, 2, 2);
            shizi.effect_ShiziJiao = shizi.gameObject.AddComponent<AudioSource>();
            d.m_shizi = shizi.gameObject;
            Scenes.Prop(s.Day, "OBJempty", -10, -7, 20, 2);
            Item(s.Day, "Imageitem11Zhituan", -3, 5);
            Item(s.Day, "Imageitem11Zhituan02", 0, 5);
            Item(s.Day, "Imageitem11Zhituan03", 3, 5);
        });

    /// <summary>Day 15: the dog (the pillow and the cat hidden with it), the cotton, the bone and the
    /// hair ball that shows up later.</summary>
    static Day15Controller Day15(out Scenes.Shell shell) =>
        Level<Day15Controller>(15, out shell, (s, d) =>
        {
            d.m_Odog = Anim<OBJDogController>(s.Day, "OBJdog", 2.2f, -2.4f, 3, 3).gameObject;
            Hidden(Scenes.Child(d.m_Odog, "Imageitem05Zhentou02"));
            d.m_OCat = Hidden(Anim<OBJCatController>(s.Day, "OBJCat", 0, 0).gameObject);
            d.m_OCat.transform.SetParent(d.m_Odog.transform, false);
            d.m_maomao = Hidden(Item(s.Day, "Imageitem24maomao", -4, 4));
            Item(s.Day, "Imageitem26mianhua", -4, 7);
            Item(s.Day, "Imageitem22gutou", 0, 7);
        });

    /// <summary>Day 16: the safe with the cat inside, its dial panel, the stethoscope and the hammer.</summary>
    static Day16Controller Day16(out Scenes.Shell shell) =>
        Level<Day16Controller>(16, out shell, (s, d) =>
        {
            var safe = Anim<OBJBaoxianguiController>(s.Day, "OBJBaoxiangui", -2, -2, 3, 3);
            d.m_baoxianxiang = safe.gameObject;
            d.m_OCat = safe.m_contained = Hidden(Anim<OBJCatController>(s.Day, "OBJCat", -2, 1.5f).gameObject);
            d.m_policeman = Scenes.Child(s.Day, "OBJpoliceman", 12, 0);
            var panel = Hidden(Scenes.Child(s.Canvas, "bombLayer"));
            var layer = panel.AddComponent<bombLayerController>();
            layer.m_baoxiangui = safe.gameObject;
            layer.mSlider = Scenes.Add<Slider>(panel, "Slider");
            var dials = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                var dial = dials[i] = Scenes.Button(panel, "btnItem0" + (i + 1)).gameObject;
                dial.GetComponent<Button>().onClick.AddListener(() => layer.callback_btnItem(dial));
                Scenes.Label(dial, "Text").text = "0";
            }
            layer.m_btnItem01 = dials[0];
            layer.m_btnItem02 = dials[1];
            layer.m_btnItem03 = dials[2];
            layer.m_btnOk = Scenes.Button(panel, "btnOk", layer.callback_btnOk).gameObject;
            d.m_bombLayer = panel;
            Item(s.Day, "Imageitem25tingzhengqi", 3, 5);
            Item(s.Day, "Imageitem16Chuizi", 0, 5);
        });

    /// <summary>Day 17: the bomb with its red and blue wires, the cat, the switch and the scissors; the
    /// light overlay that the switch turns on.</summary>
    static Day17Controller Day17(out Scenes.Shell shell) =>
        Level<Day17Controller>(17, out shell, (s, d) =>
        {
            s.Factory.m_uiShoudiantongMengban = Hidden(Scenes.Child(s.Canvas, "uiShoudiantongMengban"));
            d.m_zhadan = Anim<OBJzhadanController>(s.Day, "OBJzhadan", 2, -1, 2, 2).gameObject;
            d.m_red = Scenes.Prop<tk2dSprite>(s.Day, "OBJRed", -0.3f, -1.5f, 1, 0.5f).gameObject;
            d.m_blue = Scenes.Prop<tk2dSprite>(s.Day, "OBJBlue", -0.3f, -2.44f, 1, 0.5f).gameObject;
            d.m_OCat = Anim<OBJCatController>(s.Day, "OBJCat", 5, -6).gameObject;
            Item(s.Day, "Imageitem29Kaiguan02", -3, 5);
            Item(s.Day, "Imageitem06Jiandao", 0, 5);
        });

    /// <summary>Day 18: the planter, the lion with the cat behind it, the girl and two mushrooms.</summary>
    static Day18Controller Day18(out Scenes.Shell shell) =>
        Level<Day18Controller>(18, out shell, (s, d) =>
        {
            d.m_huapeng = Scenes.Prop(s.Day, "OBJHuapeng", 0, -4.6f, 5, 1.5f);
            var shizi = Anim<OBJshiziController>(s.Day, "OBJshizi", 4, 2, 2, 2);
            shizi.effect_ShiziJiao = shizi.gameObject.AddComponent<AudioSource>();
            d.m_shizi = shizi.gameObject;
            d.m_OCat = Hidden(Anim<OBJCatController>(s.Day, "OBJCat", 4, 2).gameObject);
            d.m_OActorGirl = Anim(s.Day, "OBJActorGirl", -5, -8, 2, 3);
            Item(s.Day, "Imageitem19mogu02", -4, 5);
            Item(s.Day, "Imageitem19mogu04", -1, 5);
        });

    /// <summary>Day 19: the man, the girl, the cat up out of view, the light, and the close button
    /// on the lose layer; two clothes and the battery.</summary>
    static Day19Controller Day19(out Scenes.Shell shell) =>
        Level<Day19Controller>(19, out shell, (s, d) =>
        {
            d.m_ODashu = Anim(s.Day, "OBJdashu", -2.4f, -3, 2, 4);
            d.m_OActorGirl = Anim(s.Day, "OBJActorGirl", 3, -8, 2, 3);
            d.m_OCat = Anim<OBJCatController>(s.Day, "OBJCat", -2.4f, 16).gameObject;
            d.m_faguang = Hidden(Scenes.Child(s.Day, "faguang"));
            d.m_guangshu = Scenes.Child(s.Day, "guangshu");
            var lose = s.Cam.m_OgameLoseLayer;
            d.m_BtnClose = Scenes.Button(lose.transform.Find("scene").gameObject, "btnClose", () => lose.SetActive(false)).gameObject;
            Item(s.Day, "Imageitem27cloth02", -4, 5);
            Item(s.Day, "Imageitem18Dianchi", 0, 5);
            Item(s.Day, "Imageitem27cloth01", 3, 5);
        });

    /// <summary>Day 20: the man wearing hat 00, hat 01, the smoke, the floor, the arrow; in the left
    /// scene the cupboard and the wand; the cat; the hair ball and a cloth.</summary>
    static Day20Controller Day20(out Scenes.Shell shell) =>
        Level<Day20Controller>(20, out shell, (s, d) =>
        {
            Anim(s.Day, "OBJdashu", -2.7f, -3, 2, 4);
            d.m_maozi00 = Scenes.Prop<OBJmaoziController>(s.Day, "OBJmaozi00", -2.7f, 0).gameObject;
            d.m_maozi01 = Scenes.Prop(s.Day, "OBJmaozi01", 3, 0, 2, 2);
            d.m_OCat = Hidden(Anim<OBJCatController>(s.Day, "OBJCat", -2.7f, 0).gameObject);
            var change = Scenes.Add<ChangeAnimaController>(s.Day, "ChangeAnima");
            change.m_smoke = Hidden(Scenes.Child(change.gameObject, "smoke"));
            change.m_smoke.AddComponent<tk2dSpriteAnimator>();
            d.m_ChangeAnima = change.gameObject;
            d.m_arrow = Item(s.Day, "Imageitem14Arrow", 0, 6);
            d.m_arrow.GetComponent<BoxCollider>().enabled = false;
            Scenes.Prop(s.Day, "OBJempty", 4, -7, 4, 1.5f);
            // The cupboard starts in the state the scene holds, open (the enum's first value): a tap
            // shuts it, and then the wand beside it can be picked up.
            var guizi = Anim<OBJguizi02Controller>(s.Day, "OBJguizi03", -16, 0, 2, 3);
            guizi.effect_opengate = guizi.gameObject.AddComponent<AudioSource>();
            guizi.itemsContainedGroup = new GameObject[0];
            d.m_guizi03 = guizi.gameObject;
            d.m_xiannvbang = Item(s.Day, "Imageitem41xiannvbang", -12, -4);
            Item(s.Day, "Imageitem24maomao", -4, 6);
            Item(s.Day, "Imageitem27cloth02", 4, 6);
        });

    // ------------------------------------------------------------------ wins

    [Fact]
    public void Day11_TheThirdMushroomFromTheCupboardGrowsTheGirl()
    {
        var day = Day11(out var s);
        // Open at first with its mushroom out of reach: closing and opening it again frees the mushroom.
        Host.Tap(day.m_guizi);
        Host.Seconds(0.2f);
        Host.Tap(day.m_guizi);
        Host.Seconds(0.2f);
        PickUp(day.m_Item19mogu03);
        Drop(s, "Imageitem19mogu03", day.m_OActorGirl);
        Host.Seconds(1.6f);
        Won(s, 11);
    }

    [Fact]
    public void Day12_ThreeCatsBringTheCatToBePickedUp()
    {
        // The reels stop at random: a fixed seed keeps the lever's spin off three of a kind.
        UnityEngine.Random.InitState(12);
        var day = Day12(out var s);
        SpinThenSet(s, LineItemController.ItemContent.itemCat);
        Host.Seconds(2.2f);
        Host.Tap(day.m_OCat);
        // A quick second tap starts no second clear (its sound would play again).
        Host.Seconds(0.08f);
        Host.Tap(day.m_OCat);
        Host.Seconds(1f);
        Won(s, 12);
        var clear = SoundManager.instance.effectGameClear;
        clear.Stop();
        Host.Seconds(0.1f);
        Assert.False(clear.isPlaying);
    }

    [Fact]
    public void Day13_TheCatsHatIsPickedAfterTheShuffle()
    {
        var day = Day13(out var s);
        // Locked through the show and the shuffle, which ends with hat 01 jumping to hat 00's place.
        Host.Seconds(5);
        Host.Tap(day.m_maozi01);
        Host.Seconds(1.1f);
        Won(s, 13);
    }

    [Fact]
    public void Day14_ThreePaperBallsLureTheLionAway()
    {
        var day = Day14(out var s);
        PickUp(Obj(s, "Imageitem11Zhituan"), Obj(s, "Imageitem11Zhituan02"), Obj(s, "Imageitem11Zhituan03"));
        Drop(s, "Imageitem11Zhituan", new Vector3(-3, -7));
        Host.Seconds(1.3f);
        Drop(s, "Imageitem11Zhituan02", new Vector3(-3, -7));
        Host.Seconds(1.3f);
        // The third ball counts only far to the left, in the left scene.
        Go(s.Cam.m_btnArrowleft);
        Drop(s, "Imageitem11Zhituan03", new Vector3(-12, -7));
        Host.Seconds(1.3f);
        Go(s.Cam.m_btnArrowright);
        Host.Tap(day.m_OCat);
        Host.Seconds(4.2f);
        Won(s, 14);
    }

    [Fact]
    public void Day15_TheDogSwapsTheCottonForTheHairBallThenTheCat()
    {
        var day = Day15(out var s);
        PickUp(Obj(s, "Imageitem26mianhua"));
        Drop(s, "Imageitem26mianhua", day.m_Odog);
        Host.Seconds(7.2f);
        PickUp(day.m_maomao);
        Drop(s, "Imageitem24maomao", day.m_Odog);
        Host.Seconds(8.2f);
        Won(s, 15);
    }

    [Fact]
    public void Day16_TheStethoscopeFindsTheSafesCode()
    {
        var day = Day16(out var s);
        PickUp(Obj(s, "Imageitem25tingzhengqi"));
        Drop(s, "Imageitem25tingzhengqi", day.m_baoxianxiang);
        Host.Frame();
        Host.Tap(day.m_baoxianxiang);
        Host.Frame();
        var layer = day.m_bombLayer.GetComponent<bombLayerController>();
        var click = SoundManager.instance.effectYouxijiBtn;
        // Each dial is turned until the stethoscope gives the sound of a right digit.
        foreach (var dial in new[] { layer.m_btnItem01, layer.m_btnItem02, layer.m_btnItem03 })
        {
            click.Stop();
            for (int turns = 0; turns < 10 && !click.isPlaying; turns++)
                Press(dial);
        }
        Press(layer.m_btnOk);
        Host.Seconds(0.3f);
        Host.Tap(day.m_OCat);
        Host.Seconds(2.2f);
        Won(s, 16);
    }

    [Fact]
    public void Day17_TheSwitchOnTheBombTurnsItOff()
    {
        var day = Day17(out var s);
        PickUp(Obj(s, "Imageitem29Kaiguan02"));
        Drop(s, "Imageitem29Kaiguan02", day.m_zhadan);
        Host.Frame();
        // The switch now sits on the bomb; a tap turns it off.
        Host.Tap(day.m_zhadan.transform.GetChild(0).gameObject);
        Host.Seconds(3.1f);
        Won(s, 17);
    }

    [Fact]
    public void Day18_GrownMushroomsShrinkTheLion()
    {
        var day = Day18(out var s);
        PickUp(Obj(s, "Imageitem19mogu02"));
        Drop(s, "Imageitem19mogu02", day.m_huapeng);
        Host.Seconds(2.1f);
        Assert.Equal(3, day.m_huapeng.transform.childCount);
        PickUp(day.m_huapeng.transform.GetChild(0).gameObject, day.m_huapeng.transform.GetChild(1).gameObject);
        Drop(s, "Imageitem19mogu02", day.m_shizi);
        Host.Seconds(0.6f);
        Drop(s, "Imageitem19mogu02", day.m_shizi);
        Host.Seconds(0.6f);
        PickUp(Obj(s, "Imageitem19mogu04"));
        Drop(s, "Imageitem19mogu04", day.m_shizi);
        Host.Seconds(2.8f);
        Host.Tap(day.m_OCat);
        Host.Seconds(4.2f);
        Won(s, 18);
    }

    [Fact]
    public void Day19_TheLossInTheSecondClothIsClosedAndTheBatteryWins()
    {
        var day = Day19(out var s);
        PickUp(Obj(s, "Imageitem27cloth02"), Obj(s, "Imageitem18Dianchi"));
        Drop(s, "Imageitem27cloth02", day.m_ODashu);
        Host.Seconds(0.9f);
        Lost(s, 19, 2);
        Assert.True(day.m_BtnClose.activeSelf);
        Press(day.m_BtnClose);
        Drop(s, "Imageitem18Dianchi", day.m_ODashu);
        Host.Seconds(5.7f);
        Host.Tap(day.m_OCat);
        Host.Seconds(3.2f);
        Won(s, 19);
    }

    [Fact]
    public void Day20_TheWandFromTheLeftCupboardLeavesTheCatUnderTheHat()
    {
        var day = Day20(out var s);
        PickUp(Obj(s, "Imageitem24maomao"), Obj(s, "Imageitem27cloth02"));
        Drop(s, "Imageitem24maomao", day.m_maozi01);
        Host.Seconds(0.4f);
        PickUp(day.m_arrow);
        Drop(s, "Imageitem14Arrow", Obj(s, "OBJempty"));
        Host.Frame();
        Go(s.Cam.m_btnArrowleft);
        Host.Tap(day.m_guizi03);
        Host.Seconds(0.2f);
        PickUp(day.m_xiannvbang);
        Go(s.Cam.m_btnArrowright);
        Drop(s, "Imageitem41xiannvbang", Obj(s, "OBJdashu"));
        Host.Seconds(1.9f);
        // A drop that matches nothing leaves the hat over the cat clickable.
        Drop(s, "Imageitem27cloth02", Obj(s, "OBJempty"), 0.6f);
        Host.Tap(day.m_maozi00);
        Host.Seconds(0.2f);
        Host.Tap(day.m_OCat);
        Host.Seconds(1.1f);
        // The first chapter ends here: level 21 stays locked and Next leads back to the menu.
        Won(s, 20);
        Host.Seconds(0.5f);
        Press(s.Cam.m_OgameClearLayer.transform.Find("scene/btnNext"));
        Host.Frame();
        Assert.Equal("01_MenuScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    // ------------------------------------------------------------------ losses

    [Fact]
    public void EachLevelLosesByAWrongMove()
    {
        var d11 = Day11(out var s);
        Host.Tap(d11.m_OCat);
        Host.Seconds(1.6f);
        Lost(s, 11, 4);

        UnityEngine.Random.InitState(12);
        Day12(out s);
        SpinThenSet(s, LineItemController.ItemContent.itemBomb);
        Host.Seconds(2.1f);
        Lost(s, 12, 1);

        var d13 = Day13(out s);
        Host.Seconds(5);
        Host.Tap(d13.m_maozi02);
        Host.Seconds(1.1f);
        Lost(s, 13, 1);

        var d14 = Day14(out s);
        Host.Tap(d14.m_shizi);
        Host.Seconds(2.6f);
        Lost(s, 14, 2);

        var d15 = Day15(out s);
        PickUp(Obj(s, "Imageitem22gutou"));
        Drop(s, "Imageitem22gutou", d15.m_Odog);
        Host.Seconds(3.6f);
        Lost(s, 15, 1);

        var d16 = Day16(out s);
        PickUp(Obj(s, "Imageitem16Chuizi"));
        Drop(s, "Imageitem16Chuizi", d16.m_baoxianxiang);
        Host.Seconds(1.7f);
        Lost(s, 16, 1);

        var d17 = Day17(out s);
        PickUp(Obj(s, "Imageitem06Jiandao"));
        Drop(s, "Imageitem06Jiandao", d17.m_red);
        Host.Seconds(2.9f);
        Lost(s, 17, 1);

        var d18 = Day18(out s);
        Host.Tap(d18.m_shizi);
        Host.Seconds(2.6f);
        Lost(s, 18, 3);

        var d19 = Day19(out s);
        PickUp(Obj(s, "Imageitem27cloth01"));
        Drop(s, "Imageitem27cloth01", d19.m_ODashu);
        Host.Seconds(0.9f);
        Lost(s, 19, 3);
        Assert.False(d19.m_BtnClose.activeSelf);

        Day20(out s);
        PickUp(Obj(s, "Imageitem27cloth02"));
        Drop(s, "Imageitem27cloth02", Obj(s, "OBJdashu"));
        Host.Seconds(1.9f);
        Lost(s, 20, 1);
    }
}
