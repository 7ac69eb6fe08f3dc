using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Persistent singleton holding the saved game in PlayerPrefs: the level, hint and achievement
/// lists as LitJson text, plus the comic states, the stored hints and the purchase flags. Each
/// change is saved at once.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static DataManager instance = null;

    public enum ManhuaState
    {
        l,
        r
    }

    public string strPass = "pass";

    public string strNeedpass = "needpass";

    public string m_sAchievementLocked = "locked";

    public string m_sAchievementUnLockedNew = "unlockedNew";

    public string m_sAchievementUnLockedReaded = "unlockedReaded";

    public int allLevel = 40;

    public int AllAchievementNum;

    // One achievement for each (level, story) pair that GameLose is called with; the
    // AchieveAndLose CSV gives each pair its index.
    const int achievementCount = 78;

    // Hints left on each level of a new game.
    const int tipsAtStart = 3;

    // PlayerPrefs keys.
    const string keyLevel = "dataLevel";
    const string keyTips = "dataTips";
    const string keyAchievement = "dataAchievement";
    const string keyManhua = "manhua";
    const string keyNoticeLeft = "noticeLeftNum";
    const string keyRemoveADS = "removeADSBuyed";
    const string keyItem02 = "item02Buyed";

    List<dataLevel> levelList;
    List<dataTips> tipsList;
    List<dataAchievement> achievementList;

    private void Awake()
    {
        // The first instance is kept and survives scene loads; any later copy destroys its own
        // game object.
        if (instance == null)
        {
            instance = this;
            loadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Reads the saved lists and fills in what is missing as a new game has it: level 1 open and
    /// the rest locked, 3 hints a level, every achievement locked.
    /// </summary>
    void loadData()
    {
        levelList = load<dataLevel>(keyLevel);
        for (int i = levelList.Count + 1; i <= allLevel; i++)
        {
            levelList.Add(new dataLevel { k_lel = i.ToString(), v_ste = i == 1 ? strPass : strNeedpass });
        }
        tipsList = load<dataTips>(keyTips);
        for (int i = tipsList.Count + 1; i <= allLevel; i++)
        {
            tipsList.Add(new dataTips { k_lel = i.ToString(), v_tips = tipsAtStart });
        }
        achievementList = load<dataAchievement>(keyAchievement);
        for (int i = achievementList.Count + 1; i <= achievementCount; i++)
        {
            achievementList.Add(new dataAchievement { k_at = i.ToString(), v_ste = m_sAchievementLocked });
        }
        saveData();
    }

    static List<T> load<T>(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return new List<T>();
        }
        return JsonMapper.ToObject<List<T>>(PlayerPrefs.GetString(key));
    }

    void saveData()
    {
        PlayerPrefs.SetString(keyLevel, JsonMapper.ToJson(levelList));
        PlayerPrefs.SetString(keyTips, JsonMapper.ToJson(tipsList));
        PlayerPrefs.SetString(keyAchievement, JsonMapper.ToJson(achievementList));
        PlayerPrefs.Save();
    }

    // Levels, 1-based.

    public string getLevelState(int level)
    {
        return levelList[level - 1].v_ste;
    }

    public void setLevelState(int level, string state)
    {
        levelList[level - 1].v_ste = state;
        saveData();
    }

    /// <summary>
    /// The highest open level.
    /// </summary>
    public int getLevelMax()
    {
        int max = 1;
        for (int i = 0; i < levelList.Count; i++)
        {
            if (levelList[i].v_ste == strPass)
            {
                max = i + 1;
            }
        }
        return max;
    }

    /// <summary>
    /// Opens the next level. Level 21 starts chapter two, which only its purchase opens
    /// (lapsLayerController.Callback_buychapterSucc), and nothing follows the last level.
    /// </summary>
    public void ClearLevel(int level)
    {
        if (level < allLevel && level + 1 != 21)
        {
            setLevelState(level + 1, strPass);
        }
    }

    // Hints: the number left on each level, 3 down to 0; -1 once the level was skipped.

    public List<dataTips> getTipsList()
    {
        return tipsList;
    }

    public int getTipsState(int level)
    {
        return tipsList[level - 1].v_tips;
    }

    public void setTipsState(int level, int state)
    {
        tipsList[level - 1].v_tips = state;
        saveData();
    }

    public void UseATip(int level)
    {
        if (tipsList[level - 1].v_tips > 0)
        {
            tipsList[level - 1].v_tips--;
            saveData();
        }
    }

    // Achievements, 1-based.

    public List<dataAchievement> getachievementList()
    {
        return achievementList;
    }

    public string getAchievementStateByIndex(int index)
    {
        return achievementList[index - 1].v_ste;
    }

    public void setAchieveStateByAchieveIndex(int index, string state)
    {
        achievementList[index - 1].v_ste = state;
        saveData();
    }

    // Comics 0 (help) to 3: l until seen, then r. The state is kept as the enum member's name.

    public string getManhuaState(int index)
    {
        if (!PlayerPrefs.HasKey(keyManhua + index))
        {
            return ManhuaState.l.ToString();
        }
        return PlayerPrefs.GetString(keyManhua + index);
    }

    public void setManHua(int index, ManhuaState state)
    {
        PlayerPrefs.SetString(keyManhua + index, state.ToString());
        PlayerPrefs.Save();
    }

    // Stored hints, used before an ad. Nothing adds any yet.

    public int getNoticeLeftNum()
    {
        return PlayerPrefs.GetInt(keyNoticeLeft);
    }

    public void NoticeLeft_used()
    {
        int left = getNoticeLeftNum();
        if (left > 0)
        {
            PlayerPrefs.SetInt(keyNoticeLeft, left - 1);
            PlayerPrefs.Save();
        }
    }

    // Purchases, set only when the store reports one.

    public bool isremoveADSBuyed()
    {
        return PlayerPrefs.GetInt(keyRemoveADS) == 1;
    }

    /// <summary>
    /// Marks chapter two bought.
    /// </summary>
    public void Item02Buyed()
    {
        PlayerPrefs.SetInt(keyItem02, 1);
        PlayerPrefs.Save();
    }
}
