/*
 * Fills an achievement window from GameLoseDataController's lists, using a 1-based index for the
 * text, the picture and a "new" badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class configImgWindowController : MonoBehaviour {
    public Text mText;
    public Image mImage;
    public Image mNewImage;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void config(int index)
    {
        // The index is 1-based, so index 1 reads element 0.
        mText.text = GameLoseDataController.instance.allAchieveKey[index - 1];
        mImage.sprite = GameLoseDataController.instance.allAchievePic[index - 1];
        // SetNativeSize resizes the image to the sprite's own pixel size.
        mImage.SetNativeSize();
        mNewImage.gameObject.SetActive(GameLoseDataController.instance.isStoryNew(index));
    }


}
