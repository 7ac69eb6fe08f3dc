using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named notifications between components. Posting one calls the method of that name on each
/// observer's game object, through SendMessage, so the handler may be private and take the
/// Notification or nothing; an observer without such a method is skipped.
/// </summary>
public class NotificationCenter
{
    static NotificationCenter defaultCenter;

    // The observers of each name, in the order they were added.
    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter()
    {
        if (defaultCenter == null)
        {
            defaultCenter = new NotificationCenter();
        }
        return defaultCenter;
    }

    /// <summary>
    /// Adding the same observer twice for one name still delivers once.
    /// </summary>
    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers.Add(name, list);
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void RemoveObserver(Component observer, string name)
    {
        List<Component> list;
        if (observers.TryGetValue(name, out list))
        {
            list.Remove(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        Notification note = new Notification(sender);
        // SendMessage reaches every component of the object, so each object gets one message even
        // when two of its components observe the name.
        HashSet<GameObject> reached = new HashSet<GameObject>();
        // Loops over a copy, so a handler may add or remove observers, itself included.
        foreach (Component observer in list.ToArray())
        {
            // Skips an observer destroyed with its scene, and one that an earlier handler of this
            // post removed.
            if (observer == null || !list.Contains(observer) || !reached.Add(observer.gameObject))
            {
                continue;
            }
            observer.gameObject.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
        }
        // Observers destroyed with their scene are dropped for good.
        list.RemoveAll(o => o == null);
    }
}
