/*
 * Controls one level button in a level-select menu. The level number is parsed from Text_gray's
 * label, and its DataManager state picks which label shows. The button for the highest level moves
 * the m_Oyoubiao marker onto itself and updates the actor image. A click on an unlocked button
 * first moves the marker there; a second click while the marker sits on it starts that level,
 * through a story scene for levels 1 and 21 when their story state matches, otherwise the day
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class LevelButtonStateController : MonoBehaviour
{

    public GameObject Text_blue;
    public GameObject Text_gray;
    /// <summary>
    /// Cached by updateButtonState and read by clickedCallBack, so a state change needs
    /// updateButtonState before the next click.
    /// </summary>
    string m_sState;
    /// <summary>
    /// Set whenever the marker moves here and never cleared in this class; it gates the launch
    /// click.
    /// </summary>
    bool isSelected;

    public GameObject m_Oyoubiao;

    public Canvas mCanvas;

    public GameObject ImageActor;

    // Use this for initialization
    void Start()
    {
        updateButtonState();
    }

    //! 根据状态显示内容
    public void updateButtonState()
    {
        // int.Parse throws unless the gray label is an integer; "12" gives level 12.
        int level = int.Parse(Text_gray.GetComponent<Text>().text);
        m_sState = DataManager.instance.getLevelState(level);
        // States other than pass and needpass leave both labels as they were.
        if (m_sState == DataManager.instance.strPass)
        {
            Text_gray.SetActive(false);
            Text_blue.SetActive(true);
        }
        else if (m_sState == DataManager.instance.strNeedpass)
        {
            Text_blue.SetActive(false);
            Text_gray.SetActive(true);
        }
        setImageAtMaxLevel(level);
    }
    void setImageAtMaxLevel(int c_iLevel)
    {
        int maxLevel = DataManager.instance.getLevelMax();
        if (c_iLevel == maxLevel)
        {
            // The marker takes this button's position and parent and becomes first sibling, so it
            // draws behind the buttons.
            m_Oyoubiao.transform.position = transform.position;
            m_Oyoubiao.transform.parent = transform.parent;
            m_Oyoubiao.transform.SetAsFirstSibling();
            isSelected = true;
            ImageActor.GetComponent<TipImageController>().changeTheImage(c_iLevel);
        }
        return;
    }
    public void clickedCallBack()
    {
        int level = int.Parse(Text_gray.GetComponent<Text>().text);
        Debug.Log("clicked level is :" + level);

        Debug.Log("the this.transform.position pos is :" + transform.position);
        // Locked levels ignore clicks entirely.
        if (m_sState == DataManager.instance.strNeedpass)
        {
            return;
        }
        else
        {
            // Exact position comparison: the first click moves the marker here, the next click on
            // the same button launches.
            if (m_Oyoubiao.transform.position != transform.position)
            {
                m_Oyoubiao.transform.position = transform.position;
                m_Oyoubiao.transform.parent = transform.parent;

                // Moves this button last in sibling order so it draws over the marker.
                transform.SetAsLastSibling();

                SoundManager.instance.effect_btnSource();


                isSelected = true;

                ImageActor.GetComponent<TipImageController>().changeTheImage(level);
            }
            else
            {
                if (isSelected)
                {
                    SoundManager.instance.effect_btnSource();

                    //! 取得关卡
                    GameManager.instance.m_selectedLevel = level;
                    // Levels above allLevel only store the selection and load nothing.
                    if (level <= DataManager.instance.allLevel)//! 有关卡时
                    {
                        // Stops every running tween before the scene changes.
                        DOTween.KillAll();
                        GameManager.instance.mSceneOfLast = GameManager.SceneOfLast.BackToWhichDayScene;

                        //! 判断是否是剧情
                        if (level == 1 && DataManager.instance.getManhuaState(1) == DataManager.ManhuaState.l.ToString())
                        {
                            // Level 1 with story 1 in state l opens story scene 1; level 21 with
                            // story 2 does likewise.
                            GameManager.instance.LoadSpineSceneWithNum(1);
                        }
                        else if (level == 21 && DataManager.instance.getManhuaState(2) == DataManager.ManhuaState.l.ToString())
                        {
                            GameManager.instance.LoadSpineSceneWithNum(2);
                        }
                        else
                        {
                            SceneManager.LoadScene("01_WhichDayStartScene");
                        }
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
