/*
 * Runs a timed logo screen. A DOTween sequence waits two seconds, writes the application version
 * into m_Version, waits one more second and then chooses the next scene from saved data.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;


public class LogoSceneController : MonoBehaviour
{

    public GameObject bilibiliLogo;
    public Text m_Version;

    void Start()
    {
        DOTween.Sequence()
            .AppendInterval(2f)
            .AppendCallback(() => { SetVersion(); })
            .AppendInterval(1f)
            .AppendCallback(() =>
            {
                // The help scene loads only when the state stored for index 0 equals the name of
                // ManhuaState.l; any other value goes to the menu.
                if (DataManager.instance.getManhuaState(0) == DataManager.ManhuaState.l.ToString())
                {
                    SceneManager.LoadScene("00_TheHelpSceneSpine");
                }
                else
                {
                    SceneManager.LoadScene("01_MenuScene");
                }
            }).Play();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SetVersion()
    {
        m_Version.text = Application.version;
    }
}
