/*
 * Toggles a clickable computer between open and closed, choosing between two sets of tk2d clips. A
 * click that the main-camera raycast lands on this object calls hitObjState. That method opens
 * when the tracked state is closed and closes otherwise. Both paths update mComputerState and play
 * the same switch sound.
 */
using UnityEngine;
using DG.Tweening;
public class OBJComputerController : MonoBehaviour {
    public AudioSource effect_opengate;
    int layerInt;
    public ComputerState mComputerState;
    public enum ComputerState
    {
        opened,
        closed
    }

    public bool isShowQRCode;
    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        // Starts closed regardless of the Inspector value, so the first click always opens.
        mComputerState = ComputerState.closed;
        
    }
    public void open()
    {
        // isShowQRCode picks the day40 clip variant; it is read on every call, so changing it
        // between open and close can pair different variants.
        if (!isShowQRCode)
        {
            GetComponent<tk2dSpriteAnimator>().Play("Computeropen");
        }
        else
        {
            GetComponent<tk2dSpriteAnimator>().Play("day40Computeropen");
        }
        mComputerState = ComputerState.opened;
        effect_opengate_play();

    }

    public void close()
    {
        if (!isShowQRCode)
        {
            GetComponent<tk2dSpriteAnimator>().Play("Computerclose");
        }
        else { 
            GetComponent<tk2dSpriteAnimator>().Play("day40Computerclose");
        }
       
        mComputerState = ComputerState.closed;
        effect_opengate_play();
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20, layerInt);
            // Requires a BoxCollider and a name equal to this object's, within 20 units on
            // gameActorLayer.
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == this.gameObject.name)
            {
                hitObjState();

                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5);
                Debug.Log(hit.collider.gameObject.name);

            }
        }
    }
    void hitObjState()
    {
        if (mComputerState == ComputerState.closed)
        {
            open();
        }
        else
        {
            close();
        }

    }

    //电脑开关的音效
    public void effect_opengate_play()
    {
        effect_opengate.Play();
    }
}
