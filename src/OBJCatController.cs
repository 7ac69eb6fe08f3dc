/*
 * Drives the cat actor. A left click that raycasts onto this object toggles between the "01" and
 * "02" animations and posts CatClicked, while public methods let other scripts play named tk2d
 * clips directly. mGameActorsState holds the toggle state, and the value ActorNotClicked turns
 * click handling off. Only play01 and play02 change that state and play the effect sound; the
 * other animation methods leave it as it is.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OBJCatController : MonoBehaviour
{
    public GameObject m_PicEffectCatFail;

    public enum GameActorsState
    {
        ActorsState01,
        ActorsState02,
        ActorsZhayanjing,
        ActorsStayOnGuizi,
        ActorReadyToWin,
        ActorNotClicked
    };

    /// <summary>
    /// Only ActorsState01 and ActorsState02 switch animation on click; other values still post
    /// CatClicked without a switch, and ActorNotClicked skips the click check entirely.
    /// </summary>
    public GameActorsState mGameActorsState;
    int layerInt;

    public AudioSource OBJEffectSource;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
    }


    // Update is called once per frame
    void Update()
    {
        if (mGameActorsState == GameActorsState.ActorNotClicked)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // Searches up to 20 units and only colliders on gameActorLayer; a miss leaves
            // hit.collider null so the test below fails.
            Physics.Raycast(ray, out hit, 20, layerInt);

            if (hit.collider && hit.collider.GetComponent<BoxCollider>() &&
                hit.collider.gameObject.name == gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
                // The toggle runs before the post, so CatClicked listeners already see the new
                // mGameActorsState.
                hitObjState();

                NotificationCenter.DefaultCenter()
                    .PostNotification(hit.collider.gameObject.GetComponent<RectTransform>(), "CatClicked");
            }
        }
    }

    void hitObjState()
    {
        if (mGameActorsState == GameActorsState.ActorsState01)
        {
            play02();
        }
        else if (mGameActorsState == GameActorsState.ActorsState02)
        {
            play01();
        }
    }

    /// <summary>
    /// Records ActorsState01 after starting the "01" clip, so the next click goes to play02, which
    /// in turn leads back here.
    /// </summary>
    public void play01()
    {
        GetComponent<tk2dSpriteAnimator>().Play("01");
        mGameActorsState = GameActorsState.ActorsState01;
        OBJEffectSourcePlay();
    }

    public void play02()
    {
        GetComponent<tk2dSpriteAnimator>().Play("02");
        mGameActorsState = GameActorsState.ActorsState02;
        OBJEffectSourcePlay();
    }

    public void catRun()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catRun");
    }

    public void catStayedOnGuizi()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catShangmian");
    }

    public void catJumpDownGuizi()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catJump");
    }

    public void catFailGuizi()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catFail");
    }

    public void catSomke()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catSmoke");
    }

    public void cathand()
    {
        GetComponent<tk2dSpriteAnimator>().Play("cathand");
    }

    public void catzhayanjing()
    {
        GetComponent<tk2dSpriteAnimator>().Play("zhayanjing");
    }

    public void catJump02()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catJump02");
    }

    public void catsitdown()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catsitdown");
    }

    public void catsleep()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catsleep");
    }

    public void catAngry()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catAngry");
    }

    public void cathappymusic()
    {
        GetComponent<tk2dSpriteAnimator>().Play("cathappymusic");
    }

    public void catdiaozhe()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catdiaozhe");
    }

    public void catInIce()
    {
        GetComponent<tk2dSpriteAnimator>().Play("catInIce");
    }

    /// <summary>
    /// The check lets the cat work without an assigned AudioSource; the clip change still happens.
    /// </summary>
    public void OBJEffectSourcePlay()
    {
        if (OBJEffectSource)
        {
            OBJEffectSource.Play();
        }
    }
}
