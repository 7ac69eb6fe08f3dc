/*
 * Drives a drop-target image that swaps between open and closed sprites as a dragged inventory
 * item comes near. Once "onDragingItemLoaded" names the item, Update measures the 2D distance
 * every frame, opening within mfflag and closing beyond it. "onDropItem" hands the item back to
 * the scene while closed. "onDropYes" and "onDropNo" remove the item from the menu and package,
 * reset to closed and stop tracking; only No also returns it to the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ImgLajitongController : MonoBehaviour
{
    /// <summary>
    /// Tracks the shown sprite so Update swaps only when the state actually changes.
    /// </summary>
    public enum ImgLajitongState
    {
        lajitong_close,
        lajitong_open
    }

    //当前物体
    public GameObject mDragingItem;
    //本身与物品坐标
    public Vector2 mSelf;
    public Vector2 mItem;
    //真实距离
    public float mDistance;

    //道具栏
    public GameObject mGameMenu;

    /// <summary>
    /// Capture radius in world units; a distance of exactly mfflag still counts as open.
    /// </summary>
    public float mfflag;

    public Sprite mImgLajitongOpen;
    public Sprite mImgLajitongClose;
    public ImgLajitongState mImgLajitongState;

    void Start()
    {
        // Starts closed regardless of the serialized value, the same state onDropYes and onDropNo
        // reset to.
        mImgLajitongState = ImgLajitongState.lajitong_close;

        NotificationCenter.DefaultCenter().AddObserver(this, "onDragingItemLoaded");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDropItem");

        NotificationCenter.DefaultCenter().AddObserver(this, "onDropYes");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDropNo");
    }

    void onDragingItemLoaded(Notification note)
    {
        // The dragged object is looked up by name among mGameMenu's direct children, so the
        // sender's name must match one of them.
        mDragingItem = mGameMenu.transform.Find(note.sender.name).gameObject;
    }

    void onDropItem(Notification note)
    {
        if (mImgLajitongState == ImgLajitongState.lajitong_close)
        {
            // While closed, posts "addOBJtoDayScene" with the item's RectTransform as sender.
            NotificationCenter.DefaultCenter().PostNotification(note.sender.GetComponent<RectTransform>(), "addOBJtoDayScene");
        }
        else if (mImgLajitongState == ImgLajitongState.lajitong_open)
        {
        }
    }

    void onDropYes(Notification note)
    {
        Debug.Log("YES " + note.sender.name);

        // Removes the same-named object from the package controller's canvas, then destroys the
        // same-named child of mGameMenu.
        mGameMenu.transform.Find("ImageItemPackage").GetComponent<ImageItemPackageController>().removerePosItem(note.sender.name);
        Destroy(mGameMenu.transform.Find(note.sender.name).gameObject);
        this.GetComponent<Image>().sprite = mImgLajitongClose;
        mImgLajitongState = ImgLajitongState.lajitong_close;
        mDragingItem = null;
    }

    void onDropNo(Notification note)
    {
        Debug.Log("NO " + note.sender.name);
        // Unlike onDropYes, first posts "addOBJtoDayScene" for the item before the same cleanup.
        NotificationCenter.DefaultCenter().PostNotification(note.sender.GetComponent<RectTransform>(), "addOBJtoDayScene");

        mGameMenu.transform.Find("ImageItemPackage").GetComponent<ImageItemPackageController>().removerePosItem(note.sender.name);
        Destroy(mGameMenu.transform.Find(note.sender.name).gameObject);
        this.GetComponent<Image>().sprite = mImgLajitongClose;
        mImgLajitongState = ImgLajitongState.lajitong_close;
        mDragingItem = null;

    }

    void Update()
    {
        // Nothing is tracked before an item loads or after a Yes or No drop clears mDragingItem.
        if (mDragingItem == null)
            return;
        // Only x and y are compared, so depth differences never affect opening.
        mSelf = new Vector2(transform.position.x, transform.position.y);
        mItem = new Vector2(mDragingItem.transform.position.x, mDragingItem.transform.position.y);
        //求间距
        mDistance = getDistance(mSelf, mItem);

        //抓捕距离  
        if (mDistance <= mfflag && mImgLajitongState == ImgLajitongState.lajitong_close)
        {
            // Opens only from closed, e.g. with mfflag 50 a distance of 30 opens, and a later 60
            // closes.
            this.GetComponent<Image>().sprite = mImgLajitongOpen;
            mImgLajitongState = ImgLajitongState.lajitong_open;
        }
        else if (mDistance > mfflag && mImgLajitongState == ImgLajitongState.lajitong_open)
        {
            this.GetComponent<Image>().sprite = mImgLajitongClose;
            mImgLajitongState = ImgLajitongState.lajitong_close;
        }

    }

    /**
* 计算两个坐标点的距离
*
* @param startPoint 初始点
* @param endPoint 目标点
*
* @return 距离
*/
    float getDistance(Vector2 startPoint, Vector2 endPoint)
    {
        // Example: (0,0) to (3,4) gives 5.
        float xDistance = Math.Abs(endPoint.x - startPoint.x);
        float yDistance = Math.Abs(endPoint.y - startPoint.y);
        return (float)Math.Sqrt(xDistance * xDistance + yDistance * yDistance);
    }
}
