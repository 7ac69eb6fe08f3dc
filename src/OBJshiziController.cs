/*
 * Holds a state and a set of public animation calls for a clickable actor. A click that hits it
 * only posts shiziClicked, and hitObjState, the one method that reacts to the state, is public.
 * Each Play_ method starts a tk2d clip, and some also set mShiziState or play a sound.
 */
using UnityEngine;
using DG.Tweening;

public class OBJshiziController : MonoBehaviour {
    private int layerInt;
    public AudioSource effect_ShiziJiao;
    public enum shiziState
    {
        shizi_idle,
        shizi_walk,
        shizi_idle_angry,
        shizi_walk_angry,
    }
    public shiziState mShiziState;
    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mShiziState = shiziState.shizi_idle;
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
                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJshiziController>(), "shiziClicked");
            }
        }
    }

    /// <summary>
    /// Only shizi_idle leads to the angry idle, and every other state leaves the object unchanged.
    /// Repeated calls after the first therefore do nothing until the state is shizi_idle again.
    /// </summary>
    public void hitObjState()
    {
        if (mShiziState == shiziState.shizi_idle)
        {
            Play_shizi_idle_angry();
        }
        else if(mShiziState == shiziState.shizi_walk)
        {
            //nothing to do
        }
        
    }
      
    public void Play_shizi_idle()
    {
        GetComponent<tk2dSpriteAnimator>().Play("shiziidle");
        mShiziState = shiziState.shizi_idle_angry;
    }
    public void Play_shizi_idle_angry()
    {
        GetComponent<tk2dSpriteAnimator>().Play("shiziAngry01");
        mShiziState = shiziState.shizi_idle_angry;
        // effect_ShiziJiao starts 0.4 s after the clip and is skipped when SoundManager reports
        // music off.
        if (SoundManager.instance.isMusicOn())
        {
            effect_ShiziJiao.PlayDelayed(0.4f);
        }
    }

    public void Play_shizi_walk()
    {
        GetComponent<tk2dSpriteAnimator>().Play("shiziWalk");
    }

    public void Play_shizi_walk_angry()
    {
        GetComponent<tk2dSpriteAnimator>().Play("shiziAngry02");
        mShiziState = shiziState.shizi_idle_angry;
        if (SoundManager.instance.isMusicOn())
        {
            effect_ShiziJiao.PlayDelayed(0.4f);
        }
    }

    public void Play_shizi_walkhit()
    {
        GetComponent<tk2dSpriteAnimator>().Play("shiziWalkhit");
    }
    public void effect_opengate_play()
    {
    }

    /// <summary>
    /// Plays the smoke clip and SoundManager's effect_catsmoke, and leaves mShiziState as it was.
    /// </summary>
    public void Play_shizi_shiziSmoke()
    {
        GetComponent<tk2dSpriteAnimator>().Play("shiziSmoke");
        SoundManager.instance.effect_catsmoke();
    }

    /// <summary>
    /// Changes only the animation. mShiziState keeps its last value.
    /// </summary>
    public void Play_shizi_shiziSmallRun()
    {
        GetComponent<tk2dSpriteAnimator>().Play("smallRun");
    }
}
