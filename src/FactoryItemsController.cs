using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the two templates of an item, keyed by its name prefix (the part before the first '_'):
/// the bar icon and the scene object that the icon becomes when dropped. There are no prefab
/// assets, so each template is built in code on its first request and kept for the callers to
/// Instantiate.
/// </summary>
public class FactoryItemsController : MonoBehaviour
{
    public static FactoryItemsController instance = null;

    /// <summary>
    /// The level's light overlay, in a scene whose bomb switch turns it on (Day17). A template
    /// cannot hold a scene object, so the switch gets it from here.
    /// </summary>
    public GameObject m_uiShoudiantongMengban;

    // The templates stay active, so their copies are active, but sit under this inactive holder,
    // so they never run, show or collide themselves.
    GameObject holder;
    Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();
    Dictionary<string, GameObject> objs = new Dictionary<string, GameObject>();

    void Awake()
    {
        instance = this;
        holder = new GameObject("ItemTemplates");
        holder.transform.SetParent(transform, false);
        holder.SetActive(false);
    }

    /// <summary>
    /// The bar icon: an Image with the drag handler. The flashlight's drag also moves the light
    /// (Day08, Day09), so only it gets DragShouDianMe.
    /// </summary>
    public GameObject CreatItemByName(string key)
    {
        GameObject item;
        if (!items.TryGetValue(key, out item))
        {
            item = newTemplate(key);
            item.AddComponent<RectTransform>();
            item.AddComponent<Image>();
            if (key == "Imageitem17Shoudiantong")
            {
                item.AddComponent<DragShouDianMe>();
            }
            else
            {
                item.AddComponent<DragMe>();
            }
            items.Add(key, item);
        }
        return item;
    }

    /// <summary>
    /// The scene object: a tappable trigger on gameActorLayer that reports what it is dropped on
    /// (OBJColliderEventHandle), plus what the levels use on that item.
    /// </summary>
    public GameObject CreatOBJByName(string key)
    {
        GameObject obj;
        if (!objs.TryGetValue(key, out obj))
        {
            obj = newTemplate(key);
            obj.layer = LayerMask.NameToLayer("gameActorLayer");
            obj.AddComponent<RectTransform>();
            obj.AddComponent<BoxCollider>().isTrigger = true;
            obj.AddComponent<OBJColliderEventHandle>();
            obj.AddComponent<tk2dSprite>();
            addExtras(key, obj);
            // A box on Day30's X-ray table is lifted by its DashuClicked, so a tap on it must not
            // pick it up a second time; every other item is picked up by a tap.
            if (obj.GetComponent<OBJdashuController>() == null)
            {
                obj.AddComponent<OBJCanPickUpActorController>();
            }
            objs.Add(key, obj);
        }
        if (obj.GetComponent<OBJkaiguan03Controller>() != null)
        {
            obj.GetComponent<OBJkaiguan03Controller>().m_uiShoudiantongMengban = m_uiShoudiantongMengban;
        }
        return obj;
    }

    GameObject newTemplate(string key)
    {
        GameObject go = new GameObject(key);
        // Parented first, so the components added next do not wake up on the template.
        go.transform.SetParent(holder.transform, false);
        return go;
    }

    /// <summary>
    /// The components that the level code uses on a dropped item besides the common ones.
    /// </summary>
    void addExtras(string key, GameObject obj)
    {
        switch (key)
        {
            // Clips: fullToEmpty (Day03, Day38new), baimao (Day28), eggToFish (Day31),
            // emptyToFull (Day38new).
            case "Imageitem08Maoliang":
            case "Imageitem49baimao":
            case "Imageitem52fishegg":
            case "Imageitem53maoliangEmpty":
                obj.AddComponent<tk2dSpriteAnimator>();
                break;
            // Thaws in the microwave (Day04).
            case "Imageitem09IceMaoLiang":
                obj.AddComponent<tk2dSpriteAnimator>();
                obj.AddComponent<OBJmaoliang>();
                break;
            // Cuts a wire of the bomb, with its sound (Day17).
            case "Imageitem06Jiandao":
                obj.AddComponent<tk2dSpriteAnimator>();
                obj.AddComponent<AudioSource>();
                obj.AddComponent<OBJJiandaoController>();
                break;
            // The bomb's switch (Day17).
            case "Imageitem29Kaiguan02":
                obj.AddComponent<tk2dSpriteAnimator>();
                obj.AddComponent<OBJkaiguan03Controller>();
                break;
            // Opened on the X-ray table (Day30).
            case "Imageitem31Xiangzibox":
            case "Imageitem31Xiangzibox02":
            case "Imageitem31Xiangzibox03":
                obj.AddComponent<tk2dSpriteAnimator>();
                obj.AddComponent<OBJdashuController>();
                break;
        }
    }
}
