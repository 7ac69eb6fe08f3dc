// The start: plays the host's part for the game's first scene. It builds the splash scene as its
// scene file would, runs frames until the splash loads the next scene, and prints what it saw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string saveFolder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-save");
        Console.WriteLine("Saved game (PlayerPrefs) in: " + saveFolder);
        string version;
        string next = Boot(saveFolder, out version);
        Console.WriteLine("Version: " + version);
        Console.WriteLine("Next scene: " + next);
        return next == null ? 1 : 0;
    }

    /// <summary>Builds the splash scene and runs frames until it loads another scene (10 s at most);
    /// gives the version it showed and the scene it went to.</summary>
    public static string Boot(string saveFolder, out string version)
    {
        Host.Reset(saveFolder);
        string next = null;
        UnityAction<Scene, LoadSceneMode> loaded = (scene, mode) => next = scene.name;
        SceneManager.sceneLoaded += loaded;
        Text versionText = BuildSplashScene();
        for (int i = 0; i < 10 / Host.FrameTime && next == null; i++) Host.Frame();
        SceneManager.sceneLoaded -= loaded;
        version = versionText.text;
        return next;
    }

    /// <summary>The splash scene: the objects kept across scenes, and the logo with its version text.</summary>
    public static Text BuildSplashScene()
    {
        BuildKeptObjects();
        var logo = new GameObject("LogoSceneController");
        logo.SetActive(false);
        var controller = logo.AddComponent<LogoSceneController>();
        var version = new GameObject("Version");
        version.transform.SetParent(logo.transform, false);
        controller.m_Version = version.AddComponent<Text>();
        controller.bilibiliLogo = new GameObject("bilibiliLogo");
        controller.bilibiliLogo.transform.SetParent(logo.transform, false);
        logo.SetActive(true);
        return controller.m_Version;
    }

    /// <summary>The singletons the splash scene holds, each kept across scenes by its own Awake.</summary>
    public static void BuildKeptObjects()
    {
        Kept<GameManager>("GameManager");
        Kept<DataManager>("DataManager");
        Kept<SoundManager>("SoundManager", go =>
        {
            var sound = go.GetComponent<SoundManager>();
            foreach (var f in typeof(SoundManager).GetFields())
                if (f.FieldType == typeof(AudioSource)) f.SetValue(sound, go.AddComponent<AudioSource>());
            sound.bmgSource.loop = true;
        });
        Kept<adController>("adController", go =>
        {
            var loading = new GameObject("LoadingCanvas");
            loading.transform.SetParent(go.transform, false);
            loading.SetActive(false);
            go.GetComponent<adController>().LoadingCanvas = loading;
        });
        Kept<umengController>("umengController");
        Kept<httpController>("httpController");
        Kept<platformController>("platformController");
        Kept<GameLoseDataController>("GameLoseDataController", go =>
        {
            var data = go.GetComponent<GameLoseDataController>();
            data.allAchieveKey = new List<string>();
            data.allAchievePic = new List<Sprite>();
            for (int i = 0; i < 78; i++) data.allAchievePic.Add(new Sprite { name = "achieve" + (i + 1) });
        });
        Kept<ETModel.rateController>("rateController");
        Kept<ETModel.moregameController>("moregameController");
    }

    static void Kept<T>(string name, Action<GameObject> fill = null) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<T>();
        fill?.Invoke(go);
        go.SetActive(true);
    }
}
