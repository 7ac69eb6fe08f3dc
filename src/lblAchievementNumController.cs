/*
 * Counts achievements that are unlocked, new or already read, from DataManager's list, and stores
 * the count in DataManager.AllAchievementNum on every count. Start reports it through
 * Umeng.GA.SetUserLevel; updateAchievementNum writes it into this object's Text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lblAchievementNumController : MonoBehaviour
{
    void Start()
    {
        Umeng.GA.SetUserLevel(getTheUnlockedAchievementNumByLevelAndStory());
    }

    void Update()
    {
        
    }

    public int getTheUnlockedAchievementNumByLevelAndStory()
    {
        int num = 0;
        List<dataAchievement> mList = DataManager.instance.getachievementList();
        // Locked or other states add nothing, so an empty list gives 0.
        foreach (dataAchievement item in mList)      
        {
            if (DataManager.instance.m_sAchievementUnLockedNew == item.v_ste)
            {
                num = num + 1;
            }
            else if(DataManager.instance.m_sAchievementUnLockedReaded == item.v_ste)
            {
                num = num + 1;
            }

        }

        DataManager.instance.AllAchievementNum = num;
        return num;
    }

    public void updateAchievementNum() {
        gameObject.GetComponent<Text>().text = getTheUnlockedAchievementNumByLevelAndStory().ToString();
    }

}
