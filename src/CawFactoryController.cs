/*
 * Scrolls aCawPrint endlessly: each moveCaw shifts it linearly by (-720, -960, 0) in local space
 * over 10 seconds, then snaps it back to the world position saved in Start and starts again.
 */
using UnityEngine;
using DG.Tweening;

public class CawFactoryController : MonoBehaviour
{
    public GameObject aCawPrint;

    public Vector3 orgPos;
    public bool stopFlag = false;
    void Start()
    {
        orgPos = aCawPrint.transform.position;
    }

    void Update()
    {
        
    }

    public void moveCaw()
    {
        aCawPrint.transform.DOBlendableLocalMoveBy(new Vector3(-Mathf.Sqrt(2073600f) / 2, -Mathf.Sqrt(3686400f) / 2, 0), 10).SetEase(Ease.Linear).OnComplete(() => {
            aCawPrint.transform.position = orgPos;

           moveCaw();
        });
  
    }
}
