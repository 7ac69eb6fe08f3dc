/*
 * Reports the first trigger contact. On the first OnTriggerStay it stores both objects in selfOBJ
 * and otherOBJ and posts onDragEventHandle with this component, so listeners can read them.
 */
using UnityEngine;
using UnityEngine.UI;

public class OBJColliderEventHandle : MonoBehaviour
{
    public bool isStayed;
    public GameObject selfOBJ;
    public GameObject otherOBJ;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    private void OnTriggerStay(Collider e)
    {
        // isStayed latches after one report and this class never clears it, so later stays are
        // ignored until another script resets the public field.
        if (isStayed)
        {
            return;
        }

        isStayed = true;
        Debug.Log("obj01:" + this.name + " ***** obj02:" + e.gameObject.name);

        selfOBJ = this.gameObject;
        otherOBJ = e.gameObject;

        NotificationCenter.DefaultCenter()
            .PostNotification(this.gameObject.GetComponent<OBJColliderEventHandle>(), "onDragEventHandle");
    }
}
