/*
 * Shows or hides a red dot: updateRedPoint scans DataManager's achievement list. If any entry is
 * in the UnlockedNew state, the Image becomes opaque red, otherwise fully transparent red.
 */
using System.Collections.Generic;
using UnityEngine;


public class btnAchievementRedPointController : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }

    public void updateRedPoint()
    {
        if (this.isHaveNewAchievementByLevelAndStory())
        {
            setPointByBool(true);
        }
        else
        {
            setPointByBool(false);
        }

    }

    bool isHaveNewAchievementByLevelAndStory()
    {
        List<dataAchievement> mList = DataManager.instance.getachievementList();

        // Stops at the first new entry; an empty list leaves the dot hidden.
        for (int i = 0; i < mList.Count; i++)
        {
            if (DataManager.instance.m_sAchievementUnLockedNew == mList[i].v_ste)
            {
                return true;
            }
        }

        return false;
    }

    void setPointByBool(bool bflag)
    {
        if (bflag)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 0, 0, 1);
        }
        else
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 0, 0, 0);
        }

    }
}
