/*
 * After a 0.1 second delay, pulses the object's scale between its starting value and 2.6 × 2.6 × 1
 * forever, half a second each way, with a sine ease.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ImageMagicAnimController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() => {
              
                DOTween.To(() => gameObject.transform.localScale, x => gameObject.transform.localScale = x, new Vector3(2.6f, 2.6f, 1f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }).Play();
    }

    void Update()
    {
        
    }
}
