// The menu's settings and shop layers and the chapter 2 unlock dialog, driven as a player would:
// button taps (onClick), the slider, time. A purchase is reported paid only by the test's own call
// of the store callback.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class ShopTests
{
    /// <summary>The menu scene's settings and shop layers (inactive at load) and the chapter unlock
    /// dialog, a child of MenuScene, with the buttons the scene wires to their handlers.</summary>
    class Layers
    {
        public MenuScene Menu;
        public SettingLayerController Setting;
        public Slider Slider;
        public Button SettingBack, ShopBack, Chapter2, RemoveAD;
        public lapsLayerController Laps;
    }


    /// <summary>Whether the tap plays the click.</summary>
    static bool Clicks(Action tap)
    {
        // Stopping the click source first means isPlaying afterwards can only come from this tap,
        // not from an earlier one.
        SoundManager.instance.btnSource.Stop();
        tap();
        return SoundManager.instance.btnSource.isPlaying;
    }

    /// <summary>
    /// The Layers fields are filled inside the callback passed to MenuScene.Load, and the tests
    /// read them only after Load returns.
    /// </summary>
    static Layers Load()
    {
        var l = new Layers();
        l.Menu = MenuScene.Load(s =>
        {
            var setting = l.Setting = s.Setting.AddComponent<SettingLayerController>();
            l.Slider = setting.mSlider = Scenes.Add<Slider>(s.Setting, "Slider");
            // A Unity Slider fires onValueChanged only when its value actually changes, so
            // starting at 1 makes the test's later value of 0.25 a real change.
            l.Slider.value = 1;
            setting.mLabelCode = Scenes.Label(s.Setting, "TextCode");
            l.SettingBack = Scenes.Button(s.Setting, "btnBack", setting.callback_BtnBack);
            var shop = s.Shop.AddComponent<shoplayerController>();
            l.ShopBack = Scenes.Button(s.Shop, "btnBack", shop.callback_BtnBack);
            // The lambda reads l.Chapter2 at tap time, after the assignment has finished, so the
            // handler gets the button's own GameObject rather than null.
            l.Chapter2 = Scenes.Button(s.Shop, "btnChapter2", () => shop.callback_BtnChapter2(l.Chapter2.gameObject));
            l.RemoveAD = Scenes.Button(s.Shop, "btnRemoveAD", () => shop.callback_BtnRemoveAD(l.RemoveAD.gameObject));

            // The dialog is a child of the scene root and is set as the menu's lapsLayer. It is
            // deactivated here so it starts hidden until callback_BtnShow opens it.
            var laps = s.Menu.lapsLayer = Scenes.Child(s.Root, "lapsLayer");
            laps.SetActive(false);
            l.Laps = laps.AddComponent<lapsLayerController>();
            l.Laps.m_TipsText = Scenes.Label(laps, "Text");
            l.Laps.btnOK = Scenes.Button(laps, "btnOK");
            l.Laps.btnNo = Scenes.Button(laps, "btnNo");
        });
        return l;
    }

    [Fact]
    public void TheSliderSetsTheMusicVolumeAndBackClosesSettings()
    {
        Scenes.Boot();
        var l = Load();
        l.Menu.Tap("btnSetting");
        // Opening the layer after the tap only takes effect once a frame has run.
        Host.Frame();
        l.Slider.value = 0.25f;
        Assert.Equal(0.25f, SoundManager.instance.bmgSource.volume);
        Assert.True(Clicks(() => Press(l.SettingBack)));
        Assert.False(l.Menu.Setting.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ShopButtonsClickAndRestForTwoSecondsAndBackClosesTheShop()
    {
        Scenes.Boot();
        var l = Load();
        var data = DataManager.instance;
        l.Menu.Tap("btnShop");
        Host.Frame();
        // Calls made while booting and opening the shop are cleared, so the assertion after the
        // loop sees only calls made by the two buttons.
        Host.AndroidCalls.Clear();
        foreach (var button in new[] { l.Chapter2, l.RemoveAD })
        {
            Assert.True(Clicks(() => Press(button)));
            Assert.False(button.enabled);
            // Waiting 1.9 and then 0.1 seconds pins the re-enable to the two-second mark: the
            // button is still disabled just before it and enabled right at it.
            Host.Seconds(1.9f);
            Assert.False(button.enabled);
            Host.Seconds(0.1f);
            Assert.True(button.enabled);
        }
        // Nothing is bought by the taps themselves.
        Assert.Empty(Host.AndroidCalls);
        Assert.False(data.isremoveADSBuyed());
        Assert.Equal(data.strNeedpass, data.getLevelState(21));

        // The rest ends even when the shop was closed meanwhile.
        Press(l.RemoveAD);
        Assert.True(Clicks(() => Press(l.ShopBack)));
        Assert.False(l.Menu.Shop.activeSelf);
        Host.Seconds(2);
        Assert.True(l.RemoveAD.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnAnUnpaidGameLevel21StaysLockedAndIgnoresTaps()
    {
        Scenes.Boot();
        // Clearing levels 1 to 20 leaves payment as the only thing that keeps level 21 locked.
        for (int level = 1; level <= 20; level++) DataManager.instance.ClearLevel(level);
        var s = MenuScene.Load();
        s.Tap("btnStart");
        Host.Seconds(1);
        s.Tap("btnChapter02");
        Host.Seconds(1);
        var level21 = s.Level(21);
        var marker = s.Marker.transform.position;
        // Two presses check that a repeated tap neither starts the level nor moves the marker.
        Press(level21);
        Press(level21);
        Host.Frame();
        Assert.Equal("01_MenuScene", SceneManager.GetActiveScene().name);
        Assert.Equal(marker, s.Marker.transform.position);
        Assert.True(level21.Text_gray.activeSelf && !level21.Text_blue.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheChapterDialogClosesOnNoAndThePurchaseOpensLevel21()
    {
        Scenes.Boot();
        var l = Load();
        var data = DataManager.instance;
        var menu = l.Menu.Menu;
        l.Menu.Tap("btnStart");
        Host.Seconds(1);
        // Shown as the scene's buttons show it.
        l.Laps.callback_BtnShow();
        Host.Frame();
        Press(l.Laps.btnNo);
        Assert.False(l.Laps.gameObject.activeSelf);
        Assert.Equal(data.strNeedpass, data.getLevelState(21));

        l.Laps.callback_BtnShow();
        // The panel's x is recorded before the purchase so its slide can be measured. For example,
        // if x is 3, one second later it must be at -5, which is x - 8.
        float x = menu.PanelButtonChapter02.transform.position.x;
        // The store reports the purchase.
        l.Laps.Callback_buychapterSucc();
        Assert.False(l.Laps.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("item02Buyed"));
        Assert.Equal(data.strPass, data.getLevelState(21));
        var level21 = l.Menu.Level(21);
        Assert.True(level21.Text_blue.activeSelf && !level21.Text_gray.activeSelf);
        Assert.Equal(level21.transform.position, l.Menu.Marker.transform.position);
        // Block is expected to be active right after the purchase, while the panel is still
        // sliding.
        Assert.True(l.Menu.Block.activeSelf);
        Host.Seconds(1);
        Assert.Equal(x - 8, menu.PanelButtonChapter02.transform.position.x);
        Assert.Equal(MenuSceneController.PanelState.State03, menu.mPanelState);
        // Open now: one tap starts it (with its comic, unseen).
        Press(level21);
        Host.Frame();
        Assert.Equal("00_SpineScene2", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }
}
