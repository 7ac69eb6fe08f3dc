using System.Collections.Generic;
using UnityEngine;

public class chapter01PanelController : MonoBehaviour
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
        // Button i maps to tip i, so both lists need 20 entries; child index 2 must be the badge.
        for (int i = 0; i < 20; i++)
        {
            mBtnList[i].transform.GetChild(2).gameObject.SetActive(false);
            // Only -1 relights the badge.
            if (tipsList[i].v_tips == -1)
            {
                mBtnList[i].transform.GetChild(2).gameObject.SetActive(true);
            }
        }
    }
}
