/*
 * Drives the dashu actor. A left click that raycasts onto this same-named object only posts
 * DashuClicked with this component, and any listener can then call hitObjState. mDashuState moves
 * from dashu_Closed to dashu_Show through playShow or playIceShow. The other public methods play
 * named tk2d clips without changing state.
 */
using UnityEngine;

public class OBJdashuController : MonoBehaviour
{
    public enum DashuState
    {
        dashu_Closed,
        dashu_Show,
        dashu_Packaged
    };

    public int contentID;

    public DashuState mDashuState = DashuState.dashu_Closed;
    int layerInt;

    public AudioSource effect_opengate;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        // Resets to closed at Start, overriding the field initializer and any Inspector value.
        mDashuState = DashuState.dashu_Closed;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            Physics.Raycast(ray, out hit, 20, layerInt);

            if (hit.collider && hit.collider.GetComponent<BoxCollider>() &&
                hit.collider.gameObject.name == gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
                // Passes the component itself as sender, so a listener can call its methods
                // directly.
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJdashuController>(), "DashuClicked");
            }
        }
    }

    /// <summary>
    /// Only dashu_Closed leads anywhere: it calls playShow, after which the state is dashu_Show and
    /// further calls do nothing. Nothing here sets dashu_Packaged.
    /// </summary>
    public void hitObjState()
    {
        if (mDashuState == DashuState.dashu_Closed)
        {
            playShow();
        }
        else if (mDashuState == DashuState.dashu_Show)
        {
        }
    }

    public void playShow()
    {
        GetComponent<tk2dSpriteAnimator>().Play("showdashu");
        mDashuState = DashuState.dashu_Show;
        SoundManager.instance.effect_manlaugh();
    }

    /// <summary>
    /// Shares the dashu_Show state with playShow. Instead of the laugh, it starts this object's own
    /// AudioSource 1.8 seconds after the ice clip begins.
    /// </summary>
    public void playIceShow()
    {
        GetComponent<tk2dSpriteAnimator>().Play("icedashu");
        mDashuState = DashuState.dashu_Show;
        GetComponent<AudioSource>().PlayDelayed(1.8f);
    }

    public void playicedashu()
    {
        GetComponent<tk2dSpriteAnimator>().Play("icedashu");
    }

    public void playDashuchuangdixia()
    {
        GetComponent<tk2dSpriteAnimator>().Play("dashuchuangdixia");
    }

    public void dashuRun()
    {
        GetComponent<tk2dSpriteAnimator>().Play("dashuRun");
    }

    public void dashuJiaodai()
    {
        GetComponent<tk2dSpriteAnimator>().Play("dashujiaodai");
    }

    public void playDashuAngry()
    {
        GetComponent<tk2dSpriteAnimator>().Play("doctorDashuShengqi");
    }


    public void showdashucat()
    {
        GetComponent<tk2dSpriteAnimator>().Play("showdashucat");
    }

    public void showdashudog()

    {
        GetComponent<tk2dSpriteAnimator>().Play("showdashudog");
    }

    private void playClose()
    {
    }

    public void effect_opengate_play()
    {
        effect_opengate.Play();
    }
}
