/*
 * Moves a clickable object up or down by one unit on each left click that hits it, and posts
 * MaoziClicked. Going up reveals itemContained, which is first shifted down one unit and activated
 * 0.1 s later. Going down shifts the item back up and deactivates it after the same delay.
 * maozigaizhumao runs only the closing half and does nothing when the object is already closed.
 */
using UnityEngine;
using DG.Tweening;

public class OBJmaoziController : MonoBehaviour {
    private int layerInt;
    public enum MaoziState
    {
        maozi_open,
        maozi_close,
    }
    public MaoziState mMaoziState;
    public GameObject itemContained;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mMaoziState = MaoziState.maozi_close;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20f, layerInt);
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
            {
                hitObjState();
                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJmaoziController>(), "MaoziClicked");
            }
        }
    }

    public void hitObjState()
    {
        SoundManager.instance.effect_btnSource();
        if (mMaoziState == MaoziState.maozi_close)
        {
            // DOBlendableLocalMoveBy combines with other running blendable moves, so overlapping
            // clicks add their offsets instead of replacing each other.
            transform.DOBlendableLocalMoveBy(new Vector3(0, 1, 0), 0.1f);
            setItemVisiable();
            mMaoziState = MaoziState.maozi_open;
        }
        else
        {
            transform.DOBlendableLocalMoveBy(new Vector3(0, -1, 0), 0.1f);
            setItemInVisiable();
            mMaoziState = MaoziState.maozi_close;
        }
    }

    public void maozigaizhumao()
    {
        if (mMaoziState == MaoziState.maozi_close)
        {
            return;
        }
        SoundManager.instance.effect_btnSource();
        transform.DOBlendableLocalMoveBy(new Vector3(0, -1, 0), 0.1f);
        setItemInVisiable();
        mMaoziState = MaoziState.maozi_close;
    }

    private void setItemVisiable()
    {
        
        if(itemContained)
        {
            // The item moves down in world space while this object moves up in local space.
            // setItemInVisiable undoes exactly this offset, so the two methods must stay paired or
            // the item drifts one unit per toggle.
            itemContained.transform.position += new Vector3(0, -1, 0);
        }

        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.1f);
        mySeqtest.AppendCallback(() =>
        {
            // Unity's bool conversion also treats a destroyed object as false.
            if (itemContained) itemContained.SetActive(true);

        });
        mySeqtest.Play();
    }

    private void setItemInVisiable()
    {
        if (itemContained)
        {
            itemContained.transform.position += new Vector3(0, 1, 0);
        }
        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.1f);
        mySeqtest.AppendCallback(() =>
        {
            if (itemContained) itemContained.SetActive(false);

        });
        mySeqtest.Play();
    }


}
