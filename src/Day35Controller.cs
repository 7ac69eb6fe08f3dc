/*
 * Runs a level in which a cat-food bowl is frozen in a fridge in stages. Drops matched by name
 * pair turn the food into an empty bowl and then a water bowl. The water bowl is stored in the
 * fridge, which sets maoliangInBingxiang. While that flag is set and the fridge is closed, clock
 * clicks raise a private counter, and a fridge click applies the freezing stage for that count.
 * Feeding the water bowl to the cat at a count of exactly 4 clears the level; the wand or the ice
 * bowl on the cat loses it.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;

public class Day35Controller : MonoBehaviour {

	// image packages include quetsion inages and picked up items
	public GameObject m_OimageitemPackageController;

	public GameObject m_OActorGirl;
	public GameObject m_ODashu;

	public GameObject m_OCat;
	public GameObject m_gameCamera;
	public GameObject m_guizi;

	public GameObject m_Obingxiang;
	//猫粮是否已经被装入冰箱
	public bool maoliangInBingxiang = false;
	public GameObject m_Oclock;

	// 空猫粮碗
	public GameObject m_OMaoliangEmpty;
	// 有水猫粮碗
	public GameObject m_OMaoliangWater;
	//水里的猫粮碗
	public GameObject m_OMaoliangWaterBingXiang;

	public GameObject m_yugang;

	public GameObject m_OMaoliangIce;

	// 当前点击冰箱次数
	private int maoliangInBingXiangClickedNum = 0;



	void Start () {

		NotificationCenter.DefaultCenter ().AddObserver (this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "MaoziClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onBingxiangClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onTimeClicked");
		m_OCat.GetComponent<OBJCatController> ().mGameActorsState = OBJCatController.GameActorsState.ActorNotClicked;





	}

	void SceneChange(Notification note){

		Debug.Log ("SceneChange");
		// Only logs which scene the sender's gameCameraController reports.
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");

		} else if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.middleScene) {
			Debug.Log ("middleScene");
		} else if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.leftScene) {
			Debug.Log ("leftScene");
		} 

	}

	// Update is called once per frame
	void Update () {

	}

	// <为 摆pose 获取水猫粮碗，点击冰箱次数>
	void onDragEventHandle(Notification note){
		// selfOBJ is the dragged item and otherOBJ is its drop target. selfOBJ is compared by the
		// text before its first underscore, and otherOBJ by its full name.
		GameObject selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		GameObject otherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :" + selfOBJ.name);
		Debug.Log (" the obj is :" + otherOBJ.name);

		if (selfOBJ.name.Split ('_') [0] == "Imageitem41xiannvbang" && otherOBJ.name == "Imageitem50PickedUpCat") {
			// 猫玫瑰化成仙女棒化
			Destroy (selfOBJ);
			SoundManager.instance.effect_catsmoke();
			otherOBJ.GetComponent<tk2dSpriteAnimator>().Play("catToLion");
			otherOBJ.GetComponent<BoxCollider>().enabled = false;
			// With input locked and the cat's collider off, GameLose(35,1) is called 1.5 s later.
			gameObject.GetComponent<DaysController>().GameLock ();
			//输了 35-1
			DOTween.Sequence ().AppendInterval (1.5f).AppendCallback (()=> {
				Debug.Log("gamelose 35-1");
				GameManager.instance.GameLose(35,1);
			}).Play ();
		}else if (selfOBJ.name.Split ('_') [0] == "Imageitem08Maoliang" && otherOBJ.name == "OBJlajitong") {
			// 猫粮化成空猫粮碗
			Destroy (selfOBJ);
			m_OMaoliangEmpty.SetActive (true);
			m_OMaoliangEmpty.GetComponent<OBJmaoliang> ().dropmaoliang ();
			gameObject.GetComponent<DaysController> ().GameLock ();

			DOTween.Sequence ().AppendInterval (1.55f).AppendCallback (()=> {
				NotificationCenter.DefaultCenter().PostNotification(m_OMaoliangEmpty.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play ();

		}else if (selfOBJ.name.Split ('_') [0] == "Imageitem53maoliangEmpty" && otherOBJ.name == "effectqipao") {
			//空猫粮碗倒水上有水出现的猫粮碗
			Destroy (selfOBJ);
			m_OMaoliangWater.SetActive (true);

			DOTween.Sequence ().AppendInterval (2.05f).AppendCallback (()=> {
				NotificationCenter.DefaultCenter().PostNotification(m_OMaoliangWater.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play ();

		}else if (selfOBJ.name.Split ('_') [0] == "Imageitem54maoliangWater" && otherOBJ.name == "OBJbingxiang") {
			// A bowl can be stored only while the freeze counter is still 0. Once any clock click
			// has counted, the dragged item is posted back as clicked and is not destroyed.
			if (maoliangInBingXiangClickedNum > 0) {
				NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
				return;
			}
			Destroy (selfOBJ);
			// 有水的猫粮碗在冰箱解冻
			gameObject.GetComponent<DaysController>().GameLock ();

			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (()=> {
				// The fridge receives a separate scene bowl, not the dragged item, and that bowl's
				// OBJCanPickUpActorController is disabled while it sits there. A closed fridge
				// gets hitObjState, while an open one just shows the bowl.
				m_Obingxiang.GetComponent<OBJbingxiangController>().itemsContained = m_OMaoliangWaterBingXiang.gameObject;
				m_OMaoliangWaterBingXiang.GetComponent<OBJCanPickUpActorController>().enabled = false;
				if(otherOBJ.gameObject.GetComponent<OBJbingxiangController>().mBingXiangState == OBJbingxiangController.BingXiangState.bingxiang_Closed){
				otherOBJ.gameObject.GetComponent<OBJbingxiangController>().hitObjState();
				}
				else if (otherOBJ.gameObject.GetComponent<OBJbingxiangController>().mBingXiangState == OBJbingxiangController.BingXiangState.bingxiang_Opend){
					m_Obingxiang.GetComponent<OBJbingxiangController>().itemsContained.SetActive(true);
				}
			}).AppendInterval (2f).AppendCallback (()=> {
				// Two seconds later the fridge gets hitObjState again, the clock's own
				// clickedTimes is reset, input unlocks, and only then does the flag let clock
				// clicks count.
				otherOBJ.GetComponent<OBJbingxiangController>().hitObjState();
				// 点击次数
				m_Oclock.GetComponent<clockController>().clickedTimes = 0;
				gameObject.GetComponent<DaysController>().GameUnLock ();
				maoliangInBingxiang = true;

			}).Play ();



		}else if (selfOBJ.name.Split ('_') [0] == "Imageitem54maoliangWater" && otherOBJ.name == "Imageitem50PickedUpCat") {
			// Success needs the counter at exactly 4. Because the fourth freezing stage clears
			// maoliangInBingxiang, later clock clicks stop counting and the count stays at 4.
			if (maoliangInBingXiangClickedNum != 4) {
				NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
				return;
			}
			// 猫音乐
			// 动画
			Destroy (selfOBJ);
			gameObject.GetComponent<DaysController>().GameLock ();

			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (()=> {
				m_OCat.GetComponent<OBJCatController>().cathappymusic();
				SoundManager.instance.effect_CatHappy();
			}).AppendInterval (2f).AppendCallback (()=> {
				GameManager.instance.GameClear();
			}).Play ();

		}else if (selfOBJ.name.Split ('_') [0] == "Imageitem09Ice" && otherOBJ.name == "Imageitem50PickedUpCat") {
			// 加上冰 变成其他版本失败出现
			// 动画
			Destroy (selfOBJ);
			gameObject.GetComponent<DaysController>().GameLock ();

			// Ice on the cat plays catInIce, and GameLose(35,2) follows about 2 s later.
			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (()=> {
				//失败
				m_OCat.GetComponent<OBJCatController>().catInIce();
			}).AppendInterval (2f).AppendCallback (()=> {
				Debug.Log("gamelose 35-2");
				GameManager.instance.GameLose(35,2);
			}).Play ();


		}else {
			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (()=> {
				NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play ();
		}
	}

	void CatClicked(Notification note){



	}
	// 只有点到猫粮才进行事件处理
	void onBingxiangClicked(Notification note){
		// Nothing happens before a bowl is stored. A fridge click at a count of 0 matches no
		// branch, so at least one counted clock click is needed.
		if (!maoliangInBingxiang) {
			return;
		}
		GameObject tempMaoLiang = m_Obingxiang.GetComponent<OBJbingxiangController> ().itemsContained;
		if(tempMaoLiang == null){
			return;
		}
		// The count selects the stage passed to maoliangWaterToIce. For example, three clock
		// clicks and then a fridge click give stage 3 and leave the flag set, so more clock clicks
		// and fridge clicks keep freezing.
		if (maoliangInBingXiangClickedNum == 1) {
			tempMaoLiang.GetComponent<OBJmaoliang> ().maoliangWaterToIce (1);
			// 1次


		} else if (maoliangInBingXiangClickedNum == 2) {
			// 2次
			tempMaoLiang.GetComponent<OBJmaoliang> ().maoliangWaterToIce (2);


		} else if (maoliangInBingXiangClickedNum == 3) {
			// 3次
			tempMaoLiang.GetComponent<OBJmaoliang> ().maoliangWaterToIce (3);

		}
		else if (maoliangInBingXiangClickedNum == 4) {
			// 4次
			tempMaoLiang.GetComponent<OBJmaoliang> ().maoliangWaterToIce (4);
			//冰冻四次猫粮碗出现第二个bug 让
			gameObject.GetComponent<DaysController>().GameLock ();
			// After 2.05 s the stored bowl is posted as clicked, input unlocks, and the flag
			// clears, so further clock clicks stop counting.
			DOTween.Sequence ().AppendInterval (2.05f).AppendCallback(()=>{
				NotificationCenter.DefaultCenter().PostNotification(tempMaoLiang.gameObject.GetComponent<RectTransform>(), "onClicked");
				gameObject.GetComponent<DaysController>().GameUnLock ();
				maoliangInBingxiang = false;
			}).Play ();

		}
		else if (maoliangInBingXiangClickedNum >= 5) {
			// 5次
			gameObject.GetComponent<DaysController>().GameLock ();
			// Any count of 5 or more uses stage 5. After 2.05 s the stored bowl is destroyed, the
			// ice bowl is shown and posted as clicked, and the flag clears.
			tempMaoLiang.GetComponent<OBJmaoliang> ().maoliangWaterToIce (5);
			// 销毁有水猫粮加上冰后
			DOTween.Sequence ().AppendInterval (2.05f).AppendCallback (()=> {
				Destroy(tempMaoLiang);
				m_OMaoliangIce.SetActive (true);
				NotificationCenter.DefaultCenter().PostNotification(m_OMaoliangIce.gameObject.GetComponent<RectTransform>(), "onClicked");
				gameObject.GetComponent<DaysController>().GameUnLock ();
				maoliangInBingxiang = false;

			}).Play ();


		}
	}


	void onTimeClicked(Notification note){
		if (!maoliangInBingxiang) {
			return;
		}
		if (m_Obingxiang.GetComponent<OBJbingxiangController> ().mBingXiangState == OBJbingxiangController.BingXiangState.bingxiang_Opend) {
			return;
		}
		// Counts only when a bowl is stored and the fridge is closed. This is the counter's only
		// change in the class, and it has no upper bound; the fridge handler treats every value of
		// 5 or more alike.
		maoliangInBingXiangClickedNum++;


	} 

}
