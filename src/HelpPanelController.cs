using System.Collections.Generic;
using UnityEngine;

public class HelpPanelController : MonoBehaviour
{
    public List<GameObject> mBtnList;

    // Start is called before the first frame update
    void Start()
    {
        updateRedPoint();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 更新红点
    /// </summary>
    public void updateRedPoint()
    {
        List<dataTips> tipsList = DataManager.instance.getTipsList();
        // Needs 20 buttons whose child index 2 is the badge.
        for (int i = 0; i < 20; i++)
        {
            mBtnList[i].transform.GetChild(2).gameObject.SetActive(false);
            // Button i reads tip i + 20 (button 0 reads tip 20), so tips need 40 entries.
            if (tipsList[i + 20].v_tips == -1)
            {
                mBtnList[i].transform.GetChild(2).gameObject.SetActive(true);
            }
        }
    }
}
