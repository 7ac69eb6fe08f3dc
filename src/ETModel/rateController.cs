using UnityEngine;
using UnityEngine.UI;



namespace ETModel
{
    /// <summary>
    /// Scene-persistent singleton that hands the rating request to the Android activity.
    /// </summary>
    public class rateController : MonoBehaviour
    {

        //声明实例，方便其他脚本访问  
        public static rateController instance = null;


        /// <summary>
        /// A later duplicate destroys its own object, so instance keeps pointing at the first one.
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


        public void rateInUnity()
        {


            // The Java bridge exists only on Android, so every other platform returns without
            // doing anything.
            if (Application.platform == RuntimePlatform.Android)
            {
             
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");


               
                // Calls a Java method named rateme on the current activity; that method has to be
                // defined on the activity.
                currentActivity.Call("rateme"); //参数可以任意往后加



              
            }

        }









    }









}
