/*
 * Keeps this object's Text showing DataManager's remaining notice count, refreshed whenever
 * NoticeLeftNumChanged is posted.
 */
using UnityEngine;
using UnityEngine.UI;


public class NoticeLeftNumController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "NoticeLeftNumChanged");
        // Posting once right after subscribing fills the label at start instead of waiting for the
        // first change.
        NotificationCenter.DefaultCenter().PostNotification(null, "NoticeLeftNumChanged");
    }

    // Update is called once per frame
    void Update()
    {
    }

    void NoticeLeftNumChanged(Notification note)
    {
        int leftNum = DataManager.instance.getNoticeLeftNum();
        GetComponent<Text>().text = leftNum.ToString();
    }
}
