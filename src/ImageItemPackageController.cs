/*
 * Manages an inventory strip whose active children are the carried items. On an "onClicked"
 * notification it refuses when four or more children are active. Otherwise it locks the camera
 * controller and spawns a temporary copy of the clicked object. The copy flies from the object's
 * screen spot to the next slot, then a permanent item is added, the copy freed and input unlocked.
 * Other scripts remove or move items out by name, each such path decrementing itemCount.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class ImageItemPackageController : MonoBehaviour
{

    public Camera mainCamera;
    public Canvas mCanvas;
    public int itemCount;

    void Start()
    {
        itemCount = 0;
        // Registers for "onClicked"; the clicked object then arrives as note.sender.
        NotificationCenter.DefaultCenter().AddObserver(this, "onClicked");
    }

    void Update()
    {

    }

    void onClicked(Notification note)
    {
		// The limit counts active children, not itemCount, so four active slot children block a
		// fifth pickup before the camera is locked.
		if( 4 <= returnActiveItemOfPackage()) {
			GameManager.instance.GameTips( LocalizationManager.GetInstance.GetValue("notCarryMore") );
			return;
		}
		
		// Input stays locked for the 0.5 s flight; the null-sender exit and the tween's completion
		// each unlock it again.
		mainCamera.GetComponent<gameCameraController>().GameLock();
        itemCount++;

        SoundManager.instance.effect_btnSource();

        if (note.sender == null)
        {
            mainCamera.GetComponent<gameCameraController>().GameUnLock();
            return;
        }
        // Only the text before the first underscore selects the item type, e.g. "key_3" yields
        // "key".
        string[] tempStr = note.sender.name.Split('_');

        var helperItem = Instantiate(FactoryItemsController.instance.CreatItemByName(tempStr[0]));
        // The flying copy loses its DragMe component, while the lasting item made by
        // addItemsByItemName keeps whatever the factory gave it.
        Destroy(helperItem.GetComponent<DragMe>());

        helperItem.transform.parent = transform.parent;
        helperItem.transform.localScale = new Vector3(1, 1, 1);
        // Starts the copy where the clicked object appears on screen, converted into the canvas
        // camera's world space.
        helperItem.transform.position = WorldToUIPoint(mCanvas, note.sender.transform);

        Vector2 canvasPoint;
        // The target child's index equals the active count, so it is the first slot past the
        // active ones when those come first; the return value is ignored and canvasPoint is used
        // as filled.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mCanvas.transform as RectTransform, transform.GetChild(returnActiveItemOfPackage()).transform.position, mCanvas.GetComponent<Camera>(), out canvasPoint))
        { }

        // The name is copied now because note.sender is destroyed before the completion callback
        // runs.
        string objname = note.sender.name;

        helperItem.transform.DOLocalMove(new Vector3(canvasPoint.x, canvasPoint.y, 0), 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
        {
            addItemsByItemName(objname);
            Destroy(helperItem);
            mainCamera.GetComponent<gameCameraController>().GameUnLock();
        });

        Destroy(note.sender.gameObject);
    }

    /// <summary>
    /// Counts children whose own active flag is set, ignoring parent state; an empty strip gives 0.
    /// </summary>
    int returnActiveItemOfPackage()
    {
        int activeItemCnt = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                activeItemCnt++;
            }
        }
        return activeItemCnt;
    }

    Vector3 WorldToUIPoint(Canvas canvas, Transform worldGo)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldGo.position);//没有将偏移考虑进去，只考虑了worldGo对象的position
        return canvas.worldCamera.ScreenToWorldPoint(screenPos);
    }

    /// <summary>
    /// Builds the factory item for the name's prefix, renames it and parents it under this strip
    /// with unit scale, returning the new object.
    /// </summary>
    public GameObject addItemsByItemName(string c_sName)
    {
        string[] tempStr = c_sName.Split('_');

        var helperItem = Instantiate(FactoryItemsController.instance.CreatItemByName(tempStr[0]));

        // Unix-epoch seconds plus a random float form the suffix, e.g. "key", 100 and 42.17 give
        // "key_10042.17", so Find can tell copies apart.
        TimeSpan timespan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        Int64 time = Convert.ToInt64(timespan.TotalSeconds);

        helperItem.name = tempStr[0] + "_" + time + UnityEngine.Random.Range(0f, 100f);

        helperItem.transform.SetParent(transform);
        helperItem.transform.localScale = new Vector3(1, 1, 1);

        return helperItem;
    }

    /// <summary>
    /// Finds a direct child by exact name and destroys it.
    /// </summary>
    public void removeItemsByName(string c_sName)
    {
        itemCount--;
        Destroy(this.transform.Find(c_sName).gameObject);
    }

    /// <summary>
    /// Moves the named item out of the strip onto the canvas root at a fixed world position;
    /// removerePosItem destroys it from there.
    /// </summary>
    public void rePosItemsByName(string c_sName)
    {
        var helperItem = this.transform.Find(c_sName).gameObject;
        itemCount--;
        helperItem.transform.parent = mCanvas.gameObject.transform;
        helperItem.transform.position = new Vector3(-40, 0, 0);
    }

    /// <summary>
    /// Destroys an item previously moved to the canvas root by rePosItemsByName.
    /// </summary>
    public void removerePosItem(string c_sName)
    {
        itemCount--;
        Destroy(mCanvas.transform.Find(c_sName).gameObject);
    }
}
