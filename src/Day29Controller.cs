/*
 * Runs a balloon puzzle level. Dropping the balloon item on the cat sets mCatState to
 * ThreeBalloon, and Update then lifts the cat every frame at the speed that state picks. Dropping
 * the dart on the balloon group pops a balloon, and the count left afterwards sets the new state.
 * Reaching OneBalloon sets Win and lowers the cat to the scale, then clears the level. If the cat
 * rises above y = 7.5 first, the level is lost. Clicking the cat before any balloon is attached
 * also loses, and the safe handlers open a password layer and reveal its contents.
 */
using UnityEngine;
using DG.Tweening;

public class Day29Controller : MonoBehaviour
{
  public GameObject m_OimageitemPackageController;
  public GameObject m_OActorGirl;
	 public GameObject m_ODashu;
	 public GameObject m_OCat;
	 public GameObject m_gameCamera;
	 public GameObject m_guizi;
	 public GameObject m_OTizhongcheng;
	 public GameObject m_baoxianxiang;
	 public GameObject m_baoxianguiLayer;
     public GameObject m_girl02;
   // Use this for initialization
   void Start()
   {
     NotificationCenter.DefaultCenter ().AddObserver 
     (this,"CatClicked");
     NotificationCenter.DefaultCenter ().AddObserver 
     (this,"onDragEventHandle");
		   NotificationCenter.DefaultCenter ().AddObserver 
     (this,"SceneChange");
		     NotificationCenter.DefaultCenter ().AddObserver 
     (this,"BaoxianguiClicked");
		     NotificationCenter.DefaultCenter ().AddObserver 
     (this,"BaoxianguiOpen");
		  // The level starts with no balloon and speed 0, so the cat stays in place until the
		  // balloon drop. The scale shows its first state.
		  mCatState = CatState.none;
		     m_OTizhongcheng.GetComponent<OBJTiZhongChengController>().State01Maomi();
   }
		    /// <summary>
		    /// The password layer is shown only while the safe is still closed. Once BaoxianguiOpen
		    /// has run, clicks on the safe do nothing.
		    /// </summary>
		    private void BaoxianguiClicked(Notification note)
		   {
					if(!m_baoxianxiang.GetComponent<OBJBaoxianguiController>().isPasswordRight)
					{
					m_baoxianguiLayer.gameObject.SetActive(true);
					
					}
		   }
		      /// <summary>
		      /// Marks the password as right and opens the safe. Input stays locked for 0.25 s,
		      /// then the contents are shown and the game is unlocked.
		      /// </summary>
		      private void BaoxianguiOpen(Notification note)
		   {
					m_baoxianxiang.GetComponent<OBJBaoxianguiController>().isPasswordRight = true;
					    m_baoxianxiang.GetComponent<OBJBaoxianguiController>().open();
					this.GetComponent<DaysController>().GameLock();
			       DOTween.Sequence ()
	               .AppendInterval (0.25f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                             m_baoxianxiang.GetComponent<OBJBaoxianguiController>().ContainedVisable();
																		   this.GetComponent<DaysController>().GameUnLock();
	                                                   })
                        	;
		   }
		    /// <summary>
		    /// Only logs; the scene state does not change any button on this level.
		    /// </summary>
		    private void SceneChange(Notification note)
    {

        Debug.Log("SceneChange");
        if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            Debug.Log("rightScene"); 
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("middleScene");   
          
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
        {
            Debug.Log("leftScene"); 
	            
     
        }

    }
   
   /// <summary>
   /// Read every frame by Update; onDragEventHandle sets it.
   /// </summary>
   public CatState mCatState;
		   public float speed;
   	 public float speedAcc = 0.01f;
   	 /// <summary>
   	 /// Units added to the cat's y each frame: v3 for three balloons and v2 for two.
   	 /// </summary>
   	 float v3 = 0.03f;
   	 float v2 = 0.01f;
   	 float v1 = 0.005f;
   void Update()
   {
   
			// This check runs before the Win return, so it applies in every state. isOver makes
			// the loss fire once even though the cat stays above 7.5 on later frames.
			if (m_OCat.transform.position.y > 7.5f && !isOver )
		   {
						this.GetComponent<DaysController>().GameLock();
						// The camera moves to the opposite side scene. A camera in the middle
						// scene is not moved.
						if(m_gameCamera.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
						{
						m_gameCamera.GetComponent<gameCameraController>().moveToLeftScene();
						}
						else if (m_gameCamera.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
						{
						m_gameCamera.GetComponent<gameCameraController>().moveToRightScene();
						}
						
			     isOver = true;
									Debug.Log("gamelose 29-1");
			GameManager.instance.GameLose (29,1);
			   }
   	 // After Win, Update stops moving the cat, leaving the descent to the tween in
   	 // catMoveTOGround.
   	 if (mCatState == CatState.Win) return;
   		 switch (mCatState)
   		 {
   			 case CatState.none:
   			 speed = 0;
   			 break;
   			 case CatState.ThreeBalloon:
   			 // catdiaozhe is called again on every frame while the cat rises.
   			 m_OCat.GetComponent<OBJCatController>().catdiaozhe();
   			 speed = v3;
   			 break;
   			 case CatState.TwoBalloon:
   			 m_OCat.GetComponent<OBJCatController>().catdiaozhe();
   			 speed = v2;
   			 break;
   			 case CatState.OneBalloon:
   			 speed = 0;
			 // Win is set before catMoveTOGround, so the next frame returns early and the landing
			 // sequence starts only once.
			 mCatState = CatState.Win;
			
				catMoveTOGround();
   			 break;
   			 // ZeroBalloon changes nothing, so speed keeps the value it had in the last state.
   			 case CatState.ZeroBalloon:
   			 default:
   			 break;
   		 }
   	 // The speed is added per frame, not per second. For example, three balloons at 60 frames per
   	 // second give 0.03 × 60 = 1.8 units of rise each second.
   	 m_OCat.transform.position += new Vector3(0, speed, 0);
   
   }
   /// <summary>
   /// The cat moves to the scale after a 0.5 s delay, taking 1.5 s, and the scale changes state
   /// when it lands at 2.0 s. The happy sound plays at 3.5 s and GameClear follows at 5.0 s.
   /// </summary>
   private void catMoveTOGround()
   {
		   	     				 m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
			 m_OCat.transform.DOMove(new Vector3(0.4260511f,-1.36f,0), 1.5f).SetDelay(0.5f).SetEase(Ease.InSine).OnComplete(()=>
			 {
			 
			 
			 m_OTizhongcheng.GetComponent<OBJTiZhongChengController>().State03MaomiAndBalloon();
			 });
	  			 DOTween.Sequence ()
	               .AppendInterval (3.5f)
		              .AppendCallback (()=>
	                                                     	  		 { 
																		SoundManager.instance.effect_CatHappy();
																 m_OCat.GetComponent<OBJCatController>().cathappymusic();
	                                                   })
	            .AppendInterval (1.5f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                      	  			GameManager.instance.GameClear();
	                                                   })
	               		;
   
   
   }
   private void onDragEventHandle(Notification note)
   {
			        GameObject selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
			    GameObject otherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

				   Debug.Log(" the image is :" +selfOBJ.name);
				   Debug.Log(" the obj is :" +otherOBJ.name);
				   if (selfOBJ.name.Split('_')[0] == "Imageitem48feibiao" && otherOBJ.name == "qiqiugroup")
				   {
					   // The blast runs before balloonNum is read, so the switch below sees the
					   // count after the pop.
					   otherOBJ.GetComponent<qiqiugroupcontroller>().BalloonBlast();
					    	 DOTween.Sequence ()
	               .AppendInterval (0.1f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                            // The check is needed because case 2 destroys the
	                                                            // dart before this callback runs 0.1 s later. A
	                                                            // destroyed Unity object tests false, so no
	                                                            // notification is posted for it.
	                                                            if (selfOBJ) NotificationCenter.DefaultCenter ().PostNotification (selfOBJ.gameObject.GetComponent<RectTransform> (), "onClicked");  
		    
	                                                   })
	                ;
					   // Mapping: 0 gives ThreeBalloon (0.03), 1 gives TwoBalloon (0.01), 2 uses
					   // up the dart and gives OneBalloon, which leads to Win, and 3 gives
					   // ZeroBalloon. Any other value leaves the state unchanged.
					   switch (otherOBJ.GetComponent<qiqiugroupcontroller>().balloonNum)
					   {
						   case 0:
						   	   mCatState = CatState.ThreeBalloon;
						   	break;
						   case 1:
						   mCatState = CatState.TwoBalloon;
						   	break;
						   case 2:
						   			 Destroy(selfOBJ);
						   mCatState = CatState.OneBalloon;
						   	break;
						   case 3:
						   mCatState = CatState.ZeroBalloon;
						   	break;
						   default:
						   	break;
					   
					   }
				   
				   
				   }
				   
				     else if (selfOBJ.name.Split('_')[0] == "Imageitem46qiqiu04" && otherOBJ.name == "OBJCat")
				   {
						       // The balloon item is used up and a child of the cat is shown.
						       // Speed is set at once, so the cat rises on the same frame instead
						       // of waiting for Update's switch.
						       Destroy(selfOBJ);
						        m_OCat.transform.GetChild(1).gameObject.SetActive(true);
						        mCatState = CatState.ThreeBalloon;
								speed = v3;
						   m_OTizhongcheng.GetComponent<OBJTiZhongChengController>().State02None();
				   }
				   else
				   {
				            DOTween.Sequence ()
	               .AppendInterval (0.05f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                            NotificationCenter.DefaultCenter ().PostNotification (selfOBJ.gameObject.GetComponent<RectTransform> (), "onClicked");  
	                                                   })
	                ;
				   
				      
				   }
   }
  
   private void CatClicked(Notification note)
   {
					
				// Only a cat with no balloon reacts; clicks in any other state are ignored.
				if (this.mCatState == CatState.none)
				{
						catAngryAndFuhao();
				
				}
				

   }
   /// <summary>
   /// Guards the height loss so GameLose(29,1) is called once.
   /// </summary>
   private bool isOver;
   /// <summary>
   /// Timeline: at 0.01 s girl02 fades to opaque white and moves over 0.3 s while the cat gets
   /// angry. At 1.01 s a child of the cat appears and girl02 plays "zhuashang". At 2.51 s the level
   /// is lost with code 29-2. The game stays locked throughout.
   /// </summary>
   private	void catAngryAndFuhao()
    {
			this.GetComponent<DaysController>().GameLock();
           DOTween.Sequence()
                .AppendInterval(0.01f)
                .AppendCallback(() =>
                {
	               			// A loop count of 1 means the colour tween plays once, without yoyoing
	               			// back.
	               			DOTween.To(() => m_girl02.GetComponent<tk2dSprite>().color,
			                            x => m_girl02.GetComponent<tk2dSprite>().color = x, new Color(1, 1, 1, 1), 0.3f).SetLoops(1, LoopType.Yoyo)
			                            .SetEase(Ease.InOutSine);
			                            
			                        m_girl02.transform.DOMove(new Vector3(-0.8209522f,-0.9470394f,0f), 0.3f, false);
                            m_OCat.GetComponent<OBJCatController>().catAngry();
												 })
																	
                .AppendInterval(1f)
                .AppendCallback(() =>
              {
                    m_OCat.transform.GetChild(0).gameObject.SetActive(true);
                    m_girl02.GetComponent<tk2dSpriteAnimator>().Play("zhuashang");
                })
																.AppendInterval(1.5f)
                .AppendCallback(() =>
              {
	               GameManager.instance.GameLose(29,2);
                })
	   			                ;
	                    	
	               
                    
	        }
	 /// <summary>
	 /// The order of the values matches how onDragEventHandle steps down as balloons pop. Win is a
	 /// final state in which Update no longer moves the cat.
	 /// </summary>
	 public enum CatState
	 {
		 none,
		 ThreeBalloon,
		 TwoBalloon,
		 OneBalloon,
		 ZeroBalloon,
		 Win
	 }
}
