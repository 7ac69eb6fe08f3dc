// Test helper: 01_MenuScene as its scene file holds it (menu, level select, achievement and shop
// tests): Canvas/MenuScene with MenuSceneController, its layers (achievements at -8, main at 0, the
// chapter list at +8), the level panels, marker and picture. Other layers go under Root via `fill`.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScene
{
    public GameObject Root, Main, Select, Achievement, Setting, Shop, Block, Marker, Actor, RedPoint;
    public MenuSceneController Menu;
    public chapter01PanelController Chapter1;
    public chapter02PanelController Chapter2;
    public chapter03PanelController Chapter3;
    public HelpPanelController Help;
    public Text AchievementNum;
    public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();

    /// <summary>A tap on a menu button by name.</summary>
    public void Tap(string button) => Buttons[button].onClick.Invoke();

    /// <summary>Start, then the chapter, each slide to its end.</summary>
    public void OpenChapter(int chapter)
    {
        Tap("btnStart");
        Host.Seconds(1);
        Tap("btnChapter0" + chapter);
        Host.Seconds(1);
    }

    /// <summary>The button of a level, 1 to 40.</summary>
    public LevelButtonStateController Level(int level) =>
        (level <= 20 ? Chapter1.mBtnList : Chapter2.mBtnList)[(level - 1) % 20].GetComponent<LevelButtonStateController>();

    /// <summary>The picture of a level (TipImageController), one sprite a level named "tip1" to "tip40".</summary>
    public static TipImageController TipImage(GameObject parent)
    {
        var tip = Scenes.Add<TipImageController>(parent, "ImageActor");
        tip.gameObject.AddComponent<Image>();
        tip.mListSprite = Enumerable.Range(1, 40).Select(i => new Sprite { name = "tip" + i }).ToList();
        return tip;
    }

    /// <summary>Loads 01_MenuScene and builds it; `fill` adds more before the scene wakes.</summary>
    public static MenuScene Load(Action<MenuScene> fill = null)
    {
        SceneManager.LoadScene("01_MenuScene");
        Host.Frame();
        var s = new MenuScene();
        var canvas = Scenes.Child(null, "Canvas");
        canvas.SetActive(false);
        canvas.AddComponent<Canvas>();
        s.Root = Scenes.Child(canvas, "MenuScene");
        var m = s.Menu = s.Root.AddComponent<MenuSceneController>();
        s.Achievement = m.AchievementLayer = Scenes.Child(s.Root, "AchievementLayer", -8);
        s.Main = m.MainLayer = Scenes.Child(s.Root, "MainLayer");
        s.Select = m.SelectLayer = Scenes.Child(s.Root, "SelectLayer", 8);
        s.Button(s.Achievement, "btnAchievementTop", m.btnAchieveMentTopCallback);
        s.Button(s.Main, "btnStart", m.btnStartCallback);
        s.Button(s.Main, "btnSetting", m.Callback_btnSetting);
        s.Button(s.Main, "btnShop", m.Callback_btnShop);
        s.Button(s.Main, "btnHelp", m.btnHelpCallback);
        s.Button(s.Main, "btnDonghua", m.btnDonghuaCallback);
        s.Button(s.Main, "btnContinue", m.btnEndSceneCallback);
        s.Button(s.Main, "btnAbout", m.Callback_btnAbout);
        var achieve = s.Button(s.Main, "btnAchievement", m.btnAchievementCallback).gameObject;
        s.RedPoint = m.ImageRedPoint = Scenes.Add<btnAchievementRedPointController>(achieve, "ImageRedPoint").gameObject;
        s.RedPoint.AddComponent<Image>();
        s.AchievementNum = Scenes.Label(achieve, "TextAchievementNum");
        s.AchievementNum.gameObject.AddComponent<lblAchievementNumController>();
        m.TextAchievementNum = s.AchievementNum.gameObject;
        s.Button(s.Select, "btnTop", m.btnTopCallback);

        // The chapter list, its two level panels on its right, the pet, the picture, the marker.
        var list = m.PanelButtonChapter03 = Scenes.Child(s.Select, "PanelButtonChapter03");
        s.Button(list, "btnChapter01", m.chapter1Clicked);
        s.Button(list, "btnChapter02", m.chapter2Clicked);
        m.m_ActorChongwu = Scenes.Child(s.Select, "ActorChongwu");
        s.Actor = TipImage(s.Select).gameObject;
        m.PanelButtonChapter01 = Scenes.Child(s.Select, "PanelButtonChapter01", 8);
        m.PanelButtonChapter02 = Scenes.Child(s.Select, "PanelButtonChapter02", 8);
        s.Marker = Scenes.Child(m.PanelButtonChapter01, "imgYoubiao");
        s.Chapter1 = Panel<chapter01PanelController>(s, m.PanelButtonChapter01, 1, true);
        s.Chapter2 = Panel<chapter02PanelController>(s, m.PanelButtonChapter02, 21, true);
        s.Chapter3 = Panel<chapter03PanelController>(s, list, 21, false);
        m.HelpLayer = Scenes.Child(s.Root, "HelpLayer");
        s.Help = Panel<HelpPanelController>(s, m.HelpLayer, 21, false);

        s.Setting = m.SettingLayer = Scenes.Child(s.Root, "SettingLayer");
        s.Shop = m.ShopLayer = Scenes.Child(s.Root, "ShopLayer");
        s.Block = m.blockLayer = Scenes.Child(s.Root, "blockLayer");
        foreach (var layer in new[] { s.Setting, s.Shop, s.Block }) layer.SetActive(false);

        fill?.Invoke(s);
        canvas.SetActive(true);
        Host.Frame();
        return s;
    }

    Button Button(GameObject parent, string name, Action onClick) => Buttons[name] = Scenes.Button(parent, name, onClick);

    /// <summary>A panel over 20 buttons (blue and gray labels, child 2 the badge); level buttons are tapped through onClick.</summary>
    static T Panel<T>(MenuScene s, GameObject panel, int first, bool levels) where T : MonoBehaviour
    {
        var buttons = new List<GameObject>();
        for (int i = 0; i < 20; i++)
        {
            var b = Scenes.Button(panel, "btnLevel" + (i + 1).ToString("D2"));
            b.transform.localPosition = new Vector3(i % 5 - 2, 3 - i / 5, 0);
            var blue = Scenes.Label(b.gameObject, "Text_blue");
            var gray = Scenes.Label(b.gameObject, "Text_gray");
            blue.text = gray.text = (first + i).ToString();
            Scenes.Child(b.gameObject, "ImageBadge");
            if (levels)
            {
                var level = b.gameObject.AddComponent<LevelButtonStateController>();
                level.Text_blue = blue.gameObject;
                level.Text_gray = gray.gameObject;
                level.m_Oyoubiao = s.Marker;
                level.ImageActor = s.Actor;
                b.onClick.AddListener(level.clickedCallBack);
            }
            buttons.Add(b.gameObject);
        }
        var c = panel.AddComponent<T>();
        typeof(T).GetField("mBtnList").SetValue(c, buttons);
        return c;
    }
}
