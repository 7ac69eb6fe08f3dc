using UnityEngine;

/// <summary>
/// What NotificationCenter hands to a handler: only the component that posted it, which may be null.
/// </summary>
public class Notification
{
    public Component sender;

    public Notification(Component c_sender)
    {
        sender = c_sender;
    }
}
