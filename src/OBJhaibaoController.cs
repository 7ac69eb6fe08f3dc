/*
 * Posts HaiBaoClicked, with this component as the sender, when a left click's ray hits this
 * object's BoxCollider in gameActorLayer. hitObjState runs just before the post and has an empty
 * body.
 */
using UnityEngine;

public class OBJhaibaoController : MonoBehaviour
{
	public AudioSource effect_opengate;
	private int layerInt;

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

					NotificationCenter.DefaultCenter().
										PostNotification(gameObject.GetComponent<OBJhaibaoController>(),
                                         @"HaiBaoClicked");
				}
			}
		}
	}

	public void hitObjState()
	{
    }
	
	public void effect_opengate_play()
	{
		// effect_opengate must be assigned in the Inspector before anything calls this.
		effect_opengate.Play();

	}

}
