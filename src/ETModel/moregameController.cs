using UnityEngine;
using UnityEngine.UI;



namespace ETModel
{
    /// <summary>
    /// Scene-persistent singleton reached through the static instance; moregameInUnity and
    /// reqIsShowMoreGame currently do nothing.
    /// </summary>
    public class moregameController : MonoBehaviour
    {

        //声明实例，方便其他脚本访问  
        public static moregameController instance = null;


        /// <summary>
        /// A duplicate destroys its own object, so only the first one stays in instance across
        /// scene loads.
        /// </summary>
        private void Awake()
        {
            
            //Check if instance already exists  
            if (instance == null)
                //if not, set instance to this  
                instance = this;
            //If instance already exists and it's not this:  
            else if (instance != this)
                //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance.  
                Destroy(gameObject);

            //Sets this to not be destroyed when reloading scene  
            DontDestroyOnLoad(gameObject);


        }

        // Use this for initialization
        private void Start()
        {

        }


        public void moregameInUnity()
        {


        }



        public void reqIsShowMoreGame()
        {

        }





    }









}
