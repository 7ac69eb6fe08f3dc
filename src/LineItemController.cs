/*
 * A clickable tile that shows one of four contents through a tk2d animation. Update only reacts
 * while the OBJanniu button's shoudongFlag is true. On a left click it raycasts into
 * gameActorLayer. When the hit object has a BoxCollider and this object's name, it posts a
 * notification named by whichLine, plays a sound and calls checkResult on OBJyouxiji.
 * changeContent sets a chosen content and changetoNextState steps through the cycle. Both set the
 * animation and m_itemContent together, so the two stay in step.
 */
using UnityEngine;
using DG.Tweening;

public class LineItemController : MonoBehaviour {


	/// <summary>
	/// Must carry an OBJyouxijiController whose OBJanniu holds an OBJanniuController; Update
	/// dereferences both every frame.
	/// </summary>
	public GameObject OBJyouxiji;

	public enum ItemContent
	{
		itemDog,
		itemCat,
		itemDashu,
		itemBomb
		
	};

	private int layerInt;

	/// <summary>
	/// Used as the notification name, so listeners tell the tile's line apart by this string.
	/// </summary>
	public string whichLine;

	public ItemContent m_itemContent;
	// Use this for initialization
	void Start () {
	
		layerInt = LayerMask.GetMask(new string[]{"gameActorLayer"});
	}
	
	// Update is called once per frame
	void Update () {

		// Tiles only respond to clicks while the button toggle is on.
		if (!OBJyouxiji.GetComponent<OBJyouxijiController> ().OBJanniu.GetComponent<OBJanniuController> ().shoudongFlag) {
			
			return;
		}


		// 控制关卡
		if (Input.GetMouseButtonDown (0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			
			
			// The ray reaches 20 units; with no hit, hit.collider stays null and the check below
			// fails.
			Physics.Raycast(ray, out hit, 20f, layerInt);
			
			// The match is by name, so every running tile sharing this name reacts to the same
			// click.
			if (hit.collider && hit.collider.GetComponent<BoxCollider> () && hit.collider.gameObject.name == gameObject.name) {
				
				
				Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5);
				
				
				Debug.Log(hit.collider.gameObject.name);
				
				// 发送notification
				NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<LineItemController>(), whichLine);

				// 播放音效
				SoundManager.instance.effect_youxijiClicked();

				OBJyouxiji.GetComponent<OBJyouxijiController>().checkResult();
			}
			
		}
	}

	/// <summary>
	/// Plays the animation for the given content and records it.
	/// </summary>
	public void changeContent(ItemContent c_itemContent)
	{
		switch (c_itemContent) {

		case ItemContent.itemCat:
		{
			gameObject.GetComponent<tk2dSpriteAnimator>().Play ("cat");

			m_itemContent = ItemContent.itemCat;

			break;
		}
		case ItemContent.itemDog:
		{
			gameObject.GetComponent<tk2dSpriteAnimator>().Play ("dog");

			m_itemContent = ItemContent.itemDog;
			break;
		}
		case ItemContent.itemDashu:
		{
			gameObject.GetComponent<tk2dSpriteAnimator>().Play ("dashu");

			m_itemContent = ItemContent.itemDashu;
			break;
		}
		case ItemContent.itemBomb:
		{
			gameObject.GetComponent<tk2dSpriteAnimator>().Play ("bomb");

			m_itemContent = ItemContent.itemBomb;
			break;
		}
		default:
			break;
		}

	}

	/// <summary>
	/// Advances one step in the cycle cat → dog → dashu → bomb → cat. For example, a tile showing
	/// dashu plays "bomb" and stores itemBomb.
	/// </summary>
	public void changetoNextState()
	{

		switch (m_itemContent) {
			
		case ItemContent.itemCat:
		{
			gameObject.GetComponent<tk2dSpriteAnimator>().Play ("dog");
			
			m_itemContent = ItemContent.itemDog;
			
			break;
		}
		case ItemContent.itemDog:
		{
			gameObject.GetComponent<tk2dSpriteAnimator>().Play ("dashu");
			
			m_itemContent = ItemContent.itemDashu;
			break;
		}
		case ItemContent.itemDashu:
		{
			gameObject.GetComponent<tk2dSpriteAnimator>().Play ("bomb");
			
			m_itemContent = ItemContent.itemBomb;
			break;
		}
		case ItemContent.itemBomb:
		{
			gameObject.GetComponent<tk2dSpriteAnimator>().Play ("cat");
			
			m_itemContent = ItemContent.itemCat;
			break;
		}
		default:
			break;
		}
		
	}
}
