/*
 * Toggles this object between open and closed on each left click that hits it. Update casts a ray
 * from the mouse, hitObjState picks the transition from mWeiboluState, and the play methods start
 * the matching tk2d animation, flip the state and play the single effect_opengate clip.
 */
using UnityEngine;
using DG.Tweening;

public class OBJSofaController : MonoBehaviour
{
    private int layerInt;
    public enum WeiboluState
    {
        weibolu_Opend,
        weibolu_Closed,
    }
    public WeiboluState mWeiboluState;

    public AudioSource effect_opengate;
    // Use this for initialization
    void Start()
    {
        // This is a layer mask, so the raycast in Update only sees colliders on this layer.
        layerInt = LayerMask.GetMask("gameActorLayer");
        mWeiboluState = WeiboluState.weibolu_Closed;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20f, layerInt);
            // A miss leaves hit.collider null, so the first test rejects it. Matching by name
            // means a click on any same-named object on the layer also toggles this one.
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
            {
                hitObjState();
                Debug.DrawLine(ray.origin, hit.point, new Color(0, 255, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
            }
        }
    }

    private void hitObjState()
    {
        if (mWeiboluState == WeiboluState.weibolu_Closed)
        {
            playOpenGate();
        }
        else if (mWeiboluState == WeiboluState.weibolu_Opend)
        {
            playCloseGate();
        }
    }

    private void playOpenGate()
    {
        GetComponent<tk2dSpriteAnimator>().Play("opengate");
        mWeiboluState = WeiboluState.weibolu_Opend;
        effect_opengate_play();
    }

    private void playCloseGate()
    {
        GetComponent<tk2dSpriteAnimator>().Play("closegate");
        mWeiboluState = WeiboluState.weibolu_Closed;
        effect_opengate_play();
    }

    public void effect_opengate_play()
    {

        effect_opengate.Play();
    }
}
