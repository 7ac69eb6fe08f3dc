/*
 * Turns this object a quarter turn about z on each click unless isLocked is set. Each turn also
 * steps mGuanDaoState through its four values in a cycle, so getTheStateOfGuanDao reports which of
 * four orientations the object is in. Start leaves the state as set in the Inspector, so that
 * value names the starting rotation.
 */
using DG.Tweening;
using UnityEngine;

public class OBJguandaoController : MonoBehaviour
{

	public enum GuanDaoState
	{
		guandao_01,
		guandao_02,
		guandao_03,
		guandao_04,
	};
	private int layerInt;

    public GuanDaoState mGuanDaoState;

    public bool isLocked;

    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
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
					hitObjState();

					Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5.0f);
					Debug.Log(hit.collider.gameObject.name);                    
				}
			}
		}
	}

    private void hitObjState()
    {
        // A locked object ignores clicks completely: no rotation, no state change and no sound.
        if (isLocked)
        {
            return;
        }
        trunTheDirection();
    }

    public void trunTheDirection()
    {
        // SetRelative adds 90 degrees to the current angle, so four turns bring the piece back to
        // where it started; the tween lasts 0.15 seconds. A turn still running is finished first,
        // so the new one starts on the quarter.
        transform.DOKill(true);
        transform.DORotate(new Vector3(0f, 0f, 90f), 0.15f).SetRelative(true);

        // The state steps once per turn, so the two stay in step. For example, guandao_04 plus one
        // turn gives guandao_01, just as the fourth quarter turn completes 360 degrees.
        changeTheStateOfNextEnum();

        SoundManager.instance.effect_YouxijiBtn();
    }

    private void setItemVisiable()
    {
		DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
														  {
														  }).Play();

	}

	public void effect_opengate_play()
	{
	}

    public GuanDaoState getTheStateOfGuanDao()
    {
        return mGuanDaoState;
    }

    /// <summary>
    /// 得到当前状态的下一个
    /// </summary>
    private void changeTheStateOfNextEnum()
    {
        switch (mGuanDaoState)
        {
            case GuanDaoState.guandao_01:
                mGuanDaoState = GuanDaoState.guandao_02;
                break;
            case GuanDaoState.guandao_02:
                mGuanDaoState = GuanDaoState.guandao_03;
                break;
            case GuanDaoState.guandao_03:
                mGuanDaoState = GuanDaoState.guandao_04;
                break;
            case GuanDaoState.guandao_04:
                mGuanDaoState = GuanDaoState.guandao_01;
                break;
            // A value outside the four named ones is left unchanged.
            default:
                break;
        }
    }
}
