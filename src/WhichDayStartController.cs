/*
 * Sets up the level-intro screen on Start: it starts background music, shows the selected level
 * number, switches the tip image to that level, then asks the ad controller to load an ad and hide
 * the in-feed ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhichDayStartController : MonoBehaviour
{
    public Text m_whichday;

    public GameObject m_tipsImage;

    private void Start()
    {
        SoundManager.instance.bmgSourcePlay();
        setDay();
        // The tip image is optional and is only updated when one is assigned.
        if (m_tipsImage)
        {
            m_tipsImage.GetComponent<TipImageController>().changeTheImage(GameManager.instance.m_selectedLevel);
        }
        adController.instance.request_loadAD();
        adController.instance.request_hide_InfeedAd();
    }

    private void Update()
    {
    }

    private void setDay()
    {
        m_whichday.text = GameManager.instance.m_selectedLevel.ToString();
    }
}
