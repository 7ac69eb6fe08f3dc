/*
 * Keeps an open or closed state that starts closed, and logs left clicks that land on this object.
 * The hit test needs a BoxCollider and this object's name, and a click changes neither the state
 * nor the animation. playjianduan is the only member here that drives the animator.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class OBJJiandaoController : MonoBehaviour
{
    public AudioSource effect_opengate;

	public enum JiandaoState
	{
		jiandao_Opend,
		jiandao_Closed,
	};
    private int layerInt;

    public JiandaoState mJiandaoState;

    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");

        // Whatever the Inspector holds, the object begins closed.
        mJiandaoState = JiandaoState.jiandao_Closed;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20f, layerInt);
            if (hit.collider)
            {
                if (hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
                {
                    Debug.DrawLine(ray.origin, hit.point, new Color(0, 255, 0), 5.0f);
                    Debug.Log(hit.collider.gameObject.name);
                }
            }
        }
    }

    private void hitObjState()
    {

        if (mJiandaoState == JiandaoState.jiandao_Closed)
        {
        }
        else if (mJiandaoState == JiandaoState.jiandao_Opend)
        {
        }
    }

    public void playjianduan()
    {
        // GetComponent finds the tk2dSpriteAnimator on this same object, so it must be attached
        // there or this call throws.
        GetComponent<tk2dSpriteAnimator>().Play("jianduan");
    }

    public void effect_opengate_play()
    {
    }
}
