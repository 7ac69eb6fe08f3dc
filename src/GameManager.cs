using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton for the flow of play: the chosen level, how a level ends (clear, lose,
/// tips) and the loads of the menu, level and comic scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    /// <summary>
    /// How the menu opens: 01 fresh (music, main page), 02 back from a level or comic (chapter list).
    /// </summary>
    public enum SceneType
    {
        scenetype01,
        scenetype02
    }

    /// <summary>
    /// Where a comic scene goes when it ends.
    /// </summary>
    public enum SceneOfLast
    {
        BackToFirstDayScene,
        BackToMainScene,
        BackToManhuaScene,
        BackToWhichDayScene
    }

    public enum DragState
    {
        state_draging,
        state_notdragin
    }

    public SceneType m_sceneType;

    public SceneOfLast mSceneOfLast;

    public DragState m_DragState = DragState.state_notdragin;

    // 1-based.
    public int m_selectedLevel = 1;

    private void Awake()
    {
        // The first instance is kept and survives scene loads; any later copy destroys its own
        // game object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    gameCameraController levelCamera()
    {
        return Camera.main.GetComponent<gameCameraController>();
    }

    /// <summary>
    /// Opens the next level and shows the clear layer.
    /// </summary>
    public void GameClear()
    {
        DataManager.instance.ClearLevel(m_selectedLevel);
        levelCamera().GameClear();
        SoundManager.instance.effect_Clear();
    }

    /// <summary>
    /// Shows the lose layer and the picture of this ending, whose achievement is unlocked (as
    /// new) the first time. Input is left as it is, so the level stays playable.
    /// </summary>
    public void GameLose(int level, int story)
    {
        gameCameraController camera = levelCamera();
        camera.GameLose(level, story);
        SoundManager.instance.effect_Lose();

        // The AchieveAndLose CSV maps "level_story" to the 1-based achievement index.
        int index;
        if (!int.TryParse(AchieveAndLoseManager.GetInstance.GetValue(level + "_" + story), out index))
        {
            return;
        }
        // Configured while the achievement is still locked, so the window shows its New badge
        // the first time only.
        camera.configImgWindow(index);
        if (DataManager.instance.getAchievementStateByIndex(index) == DataManager.instance.m_sAchievementLocked)
        {
            DataManager.instance.setAchieveStateByAchieveIndex(index, DataManager.instance.m_sAchievementUnLockedNew);
        }
    }

    /// <summary>
    /// Shows the text in the level's tips layer.
    /// </summary>
    public void GameTips(string text)
    {
        levelCamera().setTipText(text);
    }

    public void GoBackToMenu()
    {
        SceneManager.LoadScene("01_MenuScene");
    }

    public void GoBackToAboutUS()
    {
        SceneManager.LoadScene("00_TheAboutUsScene");
    }

    /// <summary>
    /// Loads the level scene, "Day01" to "Day40".
    /// </summary>
    public void LoadSceneWithNum(int level)
    {
        SceneManager.LoadScene(string.Format("Day{0:D2}", level));
    }

    /// <summary>
    /// Loads comic scene num, "00_SpineScene1" to "00_SpineScene3".
    /// </summary>
    public void LoadSpineSceneWithNum(int num)
    {
        SceneManager.LoadScene("00_SpineScene" + num);
    }
}
