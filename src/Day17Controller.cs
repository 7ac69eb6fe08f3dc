/*
 * Runs one puzzle level with a bomb, a red and a blue wire, a switch and a cat, driven by
 * notifications registered in Start. onDragEventHandle reads the dropped item and its target from
 * the sender, then picks a branch by the item's name prefix and the target's name. Cutting either
 * wire with the scissors locks input and ends in result_bomb, which reports a loss. A
 * KaiguanTurnOff notification locks input, removes the bomb and wires, walks the cat to a spot and
 * reports a clear. DOTween sequences set the order and delay of each step.
 */
using UnityEngine;
using DG.Tweening;

public class Day17Controller : MonoBehaviour
{
	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_Odog;
	public GameObject m_footprint;
	public GameObject m_Oclock;
	public GameObject m_Oweibolu;
	public GameObject m_gameCamera;
	public GameObject m_fadianji;
	public GameObject m_uiShoudiantongMengban;
	public GameObject m_kaiguan;
	public GameObject m_zhadan;
	public GameObject m_blue;
	public GameObject m_red;
	private bool isLiefengReady;
	private bool isReadyToWin;
	private bool isCatReady;

	void Start ()
	{
		// Each registered name matches a private handler method below.
		NotificationCenter.DefaultCenter ().AddObserver (this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		NotificationCenter.DefaultCenter ().AddObserver (this, "KaiguanTurnOff");
	}

	private void SceneChange (Notification note)
	{
		Debug.Log ("SceneChange");
		// The sender must carry a gameCameraController, or GetComponent returns null and the read
		// throws.
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");
		} else if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.middleScene) {
			Debug.Log ("middleScene");
		}
	}

	void Update ()
	{
	}

	private void onDragEventHandle (Notification note)
	{
		// Both objects come from the sender's OBJColliderEventHandle. selfOBJ is the dropped item
		// and otherOBJ is what it landed on.
		GameObject selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		GameObject otherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :" + selfOBJ.name);
		Debug.Log (" the obj is :" + otherOBJ.name);


		// Split('_')[0] compares only the part before the first underscore, so
		// "Imageitem29Kaiguan02_3" matches. A name with no underscore is compared whole.
		if (selfOBJ.name.Split ('_')[0] == "Imageitem29Kaiguan02" && otherOBJ.name == "OBJzhadan") {
			selfOBJ.transform.SetParent (otherOBJ.transform);
			Debug.Log ("Imageitem29Kaiguan02");
			selfOBJ.transform.position = new Vector3 (-2.589617f, -1.347886f, 2f);
			// The switch is attached to the bomb at a fixed world position and armed. Removing its
			// pick-up component keeps it from being picked up again.
			selfOBJ.GetComponent<OBJkaiguan03Controller> ().isReadySwitch = true;
			Destroy (selfOBJ.GetComponent<OBJCanPickUpActorController> ());
		} else if (selfOBJ.name.Split ('_')[0] == "Imageitem06Jiandao" && otherOBJ.name == "OBJRed") {
			selfOBJ.transform.position = new Vector3 (-0.2882786f, -1.498214f, 2f);
			selfOBJ.GetComponent<OBJJiandaoController> ().playjianduan ();
			selfOBJ.GetComponent<AudioSource> ().PlayDelayed (0.5f);
			// Input is locked before the sequence starts, so no other drop can run while the cut
			// plays out.
			GetComponent<DaysController> ().GameLock ();
			// Timeline: at 0.8s the scissors are queued for destroy after 0.2s, and the red wire
			// fades to alpha 0.01 over 0.5s, then is hidden. One second later, at 1.8s,
			// result_bomb runs.
			Sequence s = DOTween.Sequence ()
						.AppendInterval (0.8f)
						.AppendCallback (delegate () {
				Destroy (selfOBJ, 0.2f);
				DOTween.To (()=> otherOBJ.GetComponent<tk2dSprite> ().color , x=> otherOBJ.GetComponent<tk2dSprite> ().color = x , new Color(1,1,1,0.01f), 0.5f)
					.SetEase (Ease.InOutSine).OnComplete(delegate {
						otherOBJ.transform.gameObject.SetActive(false);
				});
			})
						.AppendInterval (1f)
						.AppendCallback (delegate() {
				result_bomb ();
			});

			s.Play ();

		} else if (selfOBJ.name.Split ('_')[0] == "Imageitem06Jiandao" && otherOBJ.name == "OBJBlue") {
			// Same as the red cut, but with sorting order 8, a fade to alpha 0.1, and result_bomb
			// after only 0.01s more, at about 0.81s.
			selfOBJ.GetComponent<tk2dSprite> ().SortingOrder = 8;
			selfOBJ.GetComponent<OBJJiandaoController> ().playjianduan ();
			selfOBJ.GetComponent<AudioSource> ().PlayDelayed (0.5f);
			selfOBJ.transform.position = new Vector3 (-0.2882795f, -2.44f, 2f);
			GetComponent<DaysController> ().GameLock ();
			Sequence s = DOTween.Sequence ()
						.AppendInterval (0.8f)
						.AppendCallback (delegate () {
				Destroy (selfOBJ, 0.2f);
				DOTween.To (()=> otherOBJ.GetComponent<tk2dSprite> ().color , x=> otherOBJ.GetComponent<tk2dSprite> ().color = x , new Color(1,1,1,0.1f), 0.5f)
					.SetEase (Ease.InOutSine).OnComplete(delegate {
					otherOBJ.transform.gameObject.SetActive(false);
				});
			})
						.AppendInterval (0.01f)
						.AppendCallback (delegate() {
				result_bomb ();
			});
			s.Play ();

		} else {
			// Any other drop re-posts "onClicked" after 0.05s, with the item's RectTransform as
			// sender.
			Sequence s = DOTween.Sequence ()
				.AppendInterval (0.05f)
				.AppendCallback (delegate() {
				NotificationCenter.DefaultCenter ().PostNotification (selfOBJ.gameObject.GetComponent <RectTransform> (), "onClicked");
			});
			s.Play ();
		}
	}

	private void result_bomb ()
	{
		// After 0.01s the bomb plays, scales toward (2, 2, 1) over 0.5s and plays its sound. One
		// second later GameLose(17, 1) is reported.
		Sequence s = DOTween.Sequence ()
						.AppendInterval (0.01f)
						.AppendCallback (delegate () {
			m_zhadan.GetComponent<OBJzhadanController> ().playBomb ();
			DOTween.To (() => m_zhadan.transform.localScale, x => m_zhadan.transform.localScale = x, new Vector3 (2f, 2f, 1f), 0.5f).SetLoops (1, LoopType.Yoyo).SetEase (Ease.InOutElastic);
			SoundManager.instance.effect_Bomb();
		})
						.AppendInterval (1f)
						.AppendCallback (delegate () {
			Debug.Log("gamelose 17-1");
			GameManager.instance.GameLose (17, 1);
		});
		s.Play ();
	}

	private void CatClicked (Notification note)
	{
	}

	private void DashuClicked (Notification note)
	{
	}

	private void KaiguanTurnOn (Notification note)
	{
		Debug.Log ("KaiguanTurnOn");

   }

	private void KaiguanTurnOff (Notification note)
	{
		Debug.Log ("KaiguanTurnOff");
		GetComponent<DaysController> ().GameLock ();
		// Timeline: at 0.5s the bomb and wires are queued for destroy. At 1.5s the cat runs for 1s
		// to (-2.31, -1.92) and sits. At 3.0s GameClear is called.
		Sequence s = DOTween.Sequence ()
						.AppendInterval (0.5f)
						.AppendCallback (delegate () {
			Destroy (m_zhadan, 0.2f);
			Destroy (m_blue, 0.2f);
			Destroy (m_red, 0.2f);
		})
						.AppendInterval (1f)
						.AppendCallback (delegate () {
			m_OCat.GetComponent<OBJCatController> ().catRun ();
			m_OCat.transform.DOLocalMove (new Vector3 (-2.31f, - 1.92f, 0f), 1f)
					.OnComplete (delegate {
				SoundManager.instance.effect_CatHappy ();
				m_OCat.GetComponent<OBJCatController> ().catsitdown ();
			});
		})
						.AppendInterval (1.5f)
						.AppendCallback (delegate() {
			GameManager.instance.GameClear ();
		});
		s.Play ();
	}

}
