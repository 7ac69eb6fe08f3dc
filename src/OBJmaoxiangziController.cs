/*
 * Toggles a clickable object open and closed on each left click that hits it. hitObjState picks
 * playOpen or playClose from mMaoXiangZiState, then shows or hides itemsContained. The tk2d
 * animation and the state switch happen at once, while the item change lands 0.2 s later and the
 * sound 0.5 s later through separate DOTween sequences.
 */
using UnityEngine;
using DG.Tweening;

public class OBJmaoxiangziController : MonoBehaviour {
    private int layerInt;
    public enum MaoXiangZiState
    {
        MaoXiangZi_Opend,
        MaoXiangZi_Closed,
    }
    public MaoXiangZiState mMaoXiangZiState;
    public AudioSource effect_opengate;
    public GameObject itemsContained;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mMaoXiangZiState = MaoXiangZiState.MaoXiangZi_Closed;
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
            }
        }
    }

    private void hitObjState()
    {
        // The state flips at once, so rapid clicks each queue their own change. For example,
        // clicks at 0 s and 0.1 s set the items active at 0.2 s and inactive at 0.3 s, which ends
        // in line with the closed state.
        if(mMaoXiangZiState == MaoXiangZiState.MaoXiangZi_Closed)
        {
            playOpen();
            setItemVisiable();
        }
        else if(mMaoXiangZiState == MaoXiangZiState.MaoXiangZi_Opend)
        {
            playClose();
            setItemInVisiable();
        }
    }

    private void setItemVisiable()
    {

        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.2f);
        mySeqtest.AppendCallback(() =>
        {
            
            // The null check runs when the callback fires, not when it is scheduled, so the field
            // may be set or cleared during the delay.
            if(itemsContained == null)
            {
                return;
            }
            itemsContained.SetActive(true);
        });
        mySeqtest.Play();
    }

    private void setItemInVisiable()
    {
        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.2f);
        mySeqtest.AppendCallback(() =>
        {
            if (itemsContained == null)
            {
                return;
            }
            itemsContained.SetActive(false);
        });
        mySeqtest.Play();
    }

    private void playOpen()
    {
        GetComponent<tk2dSpriteAnimator>().Play("maoxiangziOpenNoCat");
        mMaoXiangZiState = MaoXiangZiState.MaoXiangZi_Opend;
        effect_opengate_play();
    }

    private void playClose()
    {
        GetComponent<tk2dSpriteAnimator>().Play("maoxiangziCloseNoCat");
        mMaoXiangZiState = MaoXiangZiState.MaoXiangZi_Closed;
        effect_opengate_play();
    }

    public void effect_opengate_play()
    {
        Sequence mySeqtest = DOTween.Sequence();

        // The open-gate clip starts 0.5 s after the call, which makes it the last step of a
        // toggle.
        mySeqtest.AppendInterval(0.5f);
        mySeqtest.AppendCallback(() =>
        {
            effect_opengate.Play();
        });
        mySeqtest.Play();
    }
}
