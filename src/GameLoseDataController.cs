/*
 * Keeps one persistent instance that holds achievement sprites and their localized names, and
 * reports whether an achievement is still locked. The first instance survives scene loads and
 * later copies destroy themselves. Start fills allAchieveKey with one localized string per sprite.
 * isStoryNew compares DataManager's stored state for an index against its three state values.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Sprites;

public class GameLoseDataController : MonoBehaviour
{

    public List<Sprite> allAchievePic;
    public List<string> allAchieveKey;

    public static GameLoseDataController instance = null;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        } else if(instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        initAllAchieveKey();
    }

    void initAllAchieveKey(){
        // For i = 0 the key looked up is AchieveInfo_001, since D3 pads to three digits; entries
        // are added after whatever the list already holds.
        for(int i = 0; i < allAchievePic.Count; i++){
            string achieveName = LocalizationManager.GetInstance.GetValue("AchieveInfo_" + string.Format("{0:D3}", i + 1));
            allAchieveKey.Add(achieveName);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public bool isStoryNew(int index){
        //now Decide which state 
        bool returnFlag = false;

        // Only the locked state yields true; both unlocked states and any other value give false.
        if(DataManager.instance.m_sAchievementLocked == DataManager.instance.getAchievementStateByIndex(index)){
            //if locked then sure new
            returnFlag = true;
        }else if(DataManager.instance.m_sAchievementUnLockedNew == DataManager.instance.getAchievementStateByIndex(index)){
            returnFlag = false;
        }else if(DataManager.instance.m_sAchievementUnLockedReaded == DataManager.instance.getAchievementStateByIndex(index)){
            //if unlcked and old
            returnFlag = false;
        }
        
        return returnFlag;

    }

}
