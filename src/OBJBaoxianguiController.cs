/*
 * Makes a safe-like scene object clickable and exposes its open/close animations and hidden
 * contents to other code. On a left click, Update casts a ray from the main camera. If the ray
 * hits this object, it broadcasts "BaoxianguiClicked" for listeners. Opening is driven through
 * open, ContainedVisable and the sound method.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class OBJBaoxianguiController : MonoBehaviour
{
    public AudioSource OBJEffectSource;

    int layerInt;
    public GameObject m_cat;
    public GameObject m_dashu;
    public GameObject m_zhentou;
    public GameObject m_mianhua;
    public GameObject m_contained;

    public bool isPasswordRight;

    public GameActorsState mGameActorsState;
    public enum GameActorsState
    {
        ActorsState01,
        ActorsState02,
        ActorsZhayanjing,
        ActorsStayOnGuizi,
        ActorReadyToWin
    }
    void Start()
    {
        // The mask limits clicks to objects on gameActorLayer; Update relies on it being set
        // before its first raycast.
        layerInt = LayerMask.GetMask("gameActorLayer");
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20, layerInt);
            // A hit counts only if the ray, limited to 20 units, lands on a BoxCollider whose
            // object's name equals this object's. Any same-named object on the layer triggers this
            // handler too.
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == this.gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5);
                Debug.Log(hit.collider.gameObject.name);

                hitObjState();
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<RectTransform>(), "BaoxianguiClicked");
            }
        }
    }
    void hitObjState()
    {
        if (mGameActorsState == GameActorsState.ActorsState01)
        {

        }
        else if (mGameActorsState == GameActorsState.ActorsState02)
        {
        }
    }

    public void open()
    {
        GetComponent<tk2dSpriteAnimator>().Play("open");
    }

    public void close()
    {
        GetComponent<tk2dSpriteAnimator>().Play("close");
    }

    public void ContainedVisable()
    {
        m_contained.SetActive(true);
    }

    //打开的音效
    public void OBJEffectSourcePlay()
    {
        OBJEffectSource.Play();
    }
}
