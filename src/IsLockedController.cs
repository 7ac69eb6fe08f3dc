using UnityEngine;

public class IsLockedController : MonoBehaviour
{
    public int index;

    // Start is called before the first frame update
    void Start()
    {
        // Marks comic page index as state r each time this object starts.
        DataManager.instance.setManHua(index, DataManager.ManhuaState.r);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
