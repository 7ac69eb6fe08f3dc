using UnityEngine;

/// <summary>
/// Persistent singleton with no behaviour of its own. Duplicates destroy themselves.
/// </summary>
public class platformController : MonoBehaviour
{
    static public platformController instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
