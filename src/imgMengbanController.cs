using UnityEngine;
using DG.Tweening;
public class imgMengbanController : MonoBehaviour
{
    // Start is called before the first frame update



    void Start()
    {


        // Waits 3 seconds before loading the chosen level; levels past allLevel are not loaded.
        DOTween.Sequence().AppendInterval(3).AppendCallback(() => {
            int level = GameManager.instance.m_selectedLevel;

            if (level <= DataManager.instance.allLevel)
            {
                GameManager.instance.LoadSceneWithNum(level);
            }
        }).Play();

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
