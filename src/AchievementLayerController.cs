/*
 * Builds the achievement list once at scene start. For each sprite in allAchievePic it clones
 * btnPrefab under contentList, labels the clone with its 1-based number, and styles its picture
 * from DataManager's state for that number. Locked entries get mMaterial with the picture's first
 * child shown. New or read unlocked entries use the default material with that child hidden. Any
 * other state leaves the prefab's look.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class AchievementLayerController : MonoBehaviour {

    public GameObject btnPrefab;
    public GameObject contentList;
    public Material mMaterial;

    void Start() {

        for (int i = 0; i < GameLoseDataController.instance.allAchievePic.Count; i++) {
            GameObject ins = Instantiate(btnPrefab, contentList.transform);
            // Set here, before the clone's Start runs after this method returns, so the button's
            // config reads the right index.
            ins.GetComponent<achieveButtonStateController>().index = i + 1;
            ins.transform.Find("ImageShow/textNum").GetComponent<Text>().text = string.Format("{0}", i + 1);
            Image mImage = ins.transform.GetChild(0).GetChild(0).GetComponent<Image>();
            if (DataManager.instance.m_sAchievementLocked == DataManager.instance.getAchievementStateByIndex(i + 1)) {
                mImage.sprite = GameLoseDataController.instance.allAchievePic[i];
                mImage.material = mMaterial;
                mImage.transform.GetChild(0).gameObject.SetActive(true);
            } else if (DataManager.instance.m_sAchievementUnLockedNew == DataManager.instance.getAchievementStateByIndex(i + 1)) {
                mImage.sprite = GameLoseDataController.instance.allAchievePic[i];
                mImage.material = null;
                mImage.transform.GetChild(0).gameObject.SetActive(false);
            } else if (DataManager.instance.m_sAchievementUnLockedReaded == DataManager.instance.getAchievementStateByIndex(i + 1)) {
                mImage.sprite = GameLoseDataController.instance.allAchievePic[i];
                mImage.material = null;
                mImage.transform.GetChild(0).gameObject.SetActive(false);
            }

        }
    }

    void Update() {

    }
}
