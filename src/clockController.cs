/*
 * Drives a clock's hour and minute hands. In automatic mode both hands turn every 0.5 s. In manual
 * mode each click on this clock turns them a fixed step, plays a tick sound and posts
 * onTimeClicked. Clicks are found with a 20-unit raycast on the gameActorLayer.
 */
using DG.Tweening;
using UnityEngine;

public class clockController : MonoBehaviour {
    public GameObject mObjshizhen;
    public GameObject mObjfenzhen;
    public float mtimeSpeed = 150;
    public bool manualControll;
    public float jishi = 0.5f;
    public AudioSource effect_clicked;

    public int clickedTimes;

    private int layerInt;

   

    // Use this for initialization
    void Start() {

        layerInt = LayerMask.GetMask(new string[] { "gameActorLayer" });

    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0))
        {

         
            Ray rayTmp = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            Physics.Raycast(rayTmp,out hit,20,layerInt);

             
            if (hit.collider&& hit.collider.GetComponent<BoxCollider>())
            {

                // The hit is matched by object name, so any collider whose object has the same
                // name counts as this clock.
                if (hit.collider.gameObject.name == gameObject.name)
                {
                    hitObjState();

                    Debug.DrawLine(rayTmp.origin, hit.point, new Color(0, 255, 0), 5);
                    Debug.Log(hit.collider.gameObject.name);
                }


            }




        }


        if (!manualControll)
        {
            // A speed of 0 is replaced by 1 so the divisions below never divide by zero.
            if (mtimeSpeed == 0)
            {
                mtimeSpeed = 1;
            }
            jishi -= Time.deltaTime;
            if (jishi <= 0.0f)
            {
                jishi = 0.5f;
                // With the default speed of 150, each tick turns the minute hand -0.4 degrees and
                // the hour hand about -0.033 degrees. That keeps the 12:1 ratio of a real clock.
                mObjfenzhen.transform.Rotate(0f, 0f, -60f / mtimeSpeed);
                mObjshizhen.transform.Rotate(0f, 0f, -5f / mtimeSpeed);
            }
        }



    }




    private void hitObjState()
    {
        if (manualControll)
        {
            // One click moves the minute hand 30 degrees, a half hour, and the hour hand 2.5
            // degrees, which keeps the same 12:1 ratio.
            mObjfenzhen.transform.Rotate(new Vector3(0, 0, -30));
            mObjshizhen.transform.Rotate(new Vector3(0, 0, -2.5f));
            effect_TimeTiTa();
            clickedTimes++;
            Debug.Log("clicked clock" + clickedTimes);

            NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<clockController>(), "onTimeClicked");
        }

    }


    public void effect_TimeTiTa()
    {

        effect_clicked.Play();

    }
}
