/*
 * Runs one level's scripted reactions to two notifications, registered by name in Start. Each
 * handler calls GameLock on the sibling DaysController, runs a timed DOTween sequence, and calls
 * GameUnLock in its last callback. A drag becomes an "onClicked" notification for the dragged
 * object after 0.05 s. A cat click walks the girl through two animations and ends the level with
 * GameClear.
 */
using UnityEngine;
using DG.Tweening;

public class Day01Controller : MonoBehaviour {

	public GameObject m_OActorGirl;
	// Use this for initialization
	void Start () {
		// Each name string is spelled exactly like a private handler below, so renaming either
		// side breaks the pairing.
		NotificationCenter.DefaultCenter ().AddObserver (this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void onDragEventHandle(Notification note) {
        // Drags are ignored until DaysController reports it is initialised, so no lock is taken
        // before then.
        if (!GetComponent<DaysController>().initedFlag) {
            return;
        }
        
        var tempselfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        var tempotherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

        Debug.Log (" the image is :" +tempselfOBJ.name);
        Debug.Log (" the obj is :" +tempotherOBJ.name);

        GetComponent<DaysController>().GameLock ();

        DOTween.Sequence().AppendInterval(0.05f)
            .AppendCallback(()=>{
                NotificationCenter.DefaultCenter ().PostNotification (tempselfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
                GetComponent<DaysController> ().GameUnLock ();
            })
            .Play ()
            ;


    }

	private void CatClicked(Notification note){

        // Returns while either animation is playing, so a repeated click cannot restart the
        // sequence. GameClear and the unlock come 0.1 + 3 + 1 = 4.1 s after a click that gets
        // through.
        if (m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying ("girlDuanZheMaoLiang") || m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying ("girlDun")) {
			return;
		}

		GetComponent<DaysController> ().GameLock ();

		DOTween.Sequence ()
			.AppendInterval (0.1f)
			.AppendCallback (() => {
				m_OActorGirl.GetComponent<tk2dSpriteAnimator> ().Play ("girlDuanZheMaoLiang");

				m_OActorGirl.transform.DOLocalMove (new Vector3 (12.83f, -1.47f,  0f), 3f);
			})
			.AppendInterval (3f)
			.AppendCallback (() => {
				m_OActorGirl.GetComponent<tk2dSpriteAnimator> ().Play ("girlDun");

				m_OActorGirl.transform.DOLocalMove (new Vector3 (15.47f, -2.24f,  0f), 0.25f);
				
			})
			.AppendInterval (1f)
			.AppendCallback (() => {
				GameManager.instance.GameClear ();

                GetComponent<DaysController>().GameUnLock();
			})
			.Play ()
            ;
	}
}
