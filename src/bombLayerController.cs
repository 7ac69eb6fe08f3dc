/*
 * Drives a three-digit combination panel. Start picks a random target digit for each slot. Each
 * slot button cycles its label through 0–9, optionally with audible hints. The OK button compares
 * the three labels against the targets. On a mismatch it shows a localized error; on success it
 * hides the panel and posts "BaoxianguiOpen". The panel also hosts scene navigation buttons and a
 * slider that sets background-music volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public class bombLayerController : MonoBehaviour {

	
    public GameObject m_btnOk;
    public GameObject m_btnQuit;
    //物体1数值
    public GameObject m_btnItem01;
    //物体2数值
    public GameObject m_btnItem02;
    //物体3数值
    public GameObject m_btnItem03;

    public GameObject m_baoxiangui;

    public bool isTingzhengqiReady;

    public int m_item01;
    public int m_item02;
    public int m_item03;
    public Slider mSlider;

    // Use this for initialization
    void Start () {
        // Integer Random.Range excludes 9, so each target digit is 0 through 8.
        m_item01 = UnityEngine.Random.Range(0, 9);
        m_item02 = UnityEngine.Random.Range(0, 9);
        m_item03 = UnityEngine.Random.Range(0, 9);
        //添加slider监听
        mSlider.GetComponent<Slider>().onValueChanged.AddListener(SliderChanged);
      
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void callback_btnItem(GameObject c_sender)
    {
        Debug.Log("callback_btnItem");
        Text mtext =c_sender.transform.Find("Text").GetComponent<Text>();

        // The label must hold an integer or int.Parse throws. 9 is mapped to -1 before the
        // increment so the digit wraps: "4" becomes 5, and "9" becomes 0.
        int num = int.Parse(mtext.text);
        if (num == 9)
        {
            num = -1;
        }
        num++;
        mtext.text = num.ToString();
        // Hints are checked after the label updates, so they judge the new digit.
        soundtips(c_sender);
        
    }

    public bool validatedData()
    {

        bool isVailation = false;


        int num01 = getNum(m_btnItem01);
        int num02 = getNum(m_btnItem02);
        int num03 = getNum(m_btnItem03);
        if (num01 == m_item01 &&
                num02 == m_item02 &&
                num03 == m_item03)

        {
            Debug.Log("success unlocked");
            isVailation = true;
        }
        return isVailation;
    }

    public void soundtips(GameObject c_sender)
    {
        // Hint sounds play only once isTingzhengqiReady is set; until then button presses make no
        // sound here.
        if (!isTingzhengqiReady)
        {
            return;
        }
        int num01 = getNum(m_btnItem01);
        int num02 = getNum(m_btnItem02);
        int num03 = getNum(m_btnItem03);
        // Only the slot whose button was pressed is judged, matched by its GameObject name. A
        // correct digit plays one sound, and any other digit plays another.
        if (c_sender.name == "btnItem01")
        {
            if (num01 == m_item01)
            {
                SoundManager.instance.effect_YouxijiBtn();
            }
            else
            {
                SoundManager.instance.effect_youxijiClicked();
            }
        }

        if (c_sender.name == "btnItem02")
        {
            if (num02 == m_item02)
            {
                SoundManager.instance.effect_YouxijiBtn();
            }
            else
            {
                SoundManager.instance.effect_youxijiClicked();
            }
        }

        if (c_sender.name == "btnItem03")
        {
            if (num03 == m_item03)
            {
                SoundManager.instance.effect_YouxijiBtn();
            }
            else
            {
                SoundManager.instance.effect_youxijiClicked();
            }
        }

    }

    //获取各个item值
    private int getNum(GameObject c_sender)
    {
        Text mtext = c_sender.transform.Find("Text").GetComponent<Text>();

        int num = int.Parse(mtext.text);
        return num;
    }

    public void callback_btnReplay(){
        SoundManager.instance.effect_btnSource();
        SceneManager.LoadScene("01_WhichDayStartScene");
    }
    public void callback_btnStage(){
        Debug.Log("clickedcallback_BtnStage");
        GameManager.instance.GoBackToMenu();
        GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
    }
    public void callback_btnOk()
    {
        // A wrong combination leaves the panel open and the digits unchanged, so the player can
        // keep adjusting.
        if (!validatedData())
        {
            GameManager.instance.GameTips(LocalizationManager.GetInstance.GetValue("day16PasswordWrong"));
            return;
        }
        else
        {
            //隐藏UI
            this.gameObject.SetActive(false);
            //战场物体播放动画
            NotificationCenter.DefaultCenter().PostNotification(this.gameObject.GetComponent<OBJBaoxianguiController>(), "BaoxianguiOpen");
        }
    }

    public void callback_m_btnQuit()
    {
        this.gameObject.SetActive(false);
    }
    public void callback_BtnBack() {
        SoundManager.instance.effect_btnSource();
        this.gameObject.SetActive(false);
    }
    void SliderChanged(float c_value)
    {
        Debug.Log(c_value);
        SoundManager.instance.bmgSource.volume=c_value;

    }
}
