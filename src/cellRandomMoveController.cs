/*
 * Moves an object endlessly to random points inside a bounds box, rotating it to a random angle
 * each time. A two-value state makes Update start a new move only after the previous move tween
 * has completed.
 */
using DG.Tweening;
using UnityEngine;


public class cellRandomMoveController : MonoBehaviour {
    public Bounds bounds;

    public CellState mCellState;
    public enum CellState {
  
        moving,
        willMove

    }

    // Use this for initialization
    void Start () {

        mCellState = CellState.willMove;

    }
	
	// Update is called once per frame
	void Update () {
        if (mCellState == CellState.willMove)
        {
            mCellState = CellState.moving;
            transform.DOLocalRotate(new Vector3(0f, 0f, Random.Range(-90, 90)), Random.Range(1f, 3f));
            // Only the move's completion resets the state. The rotation has its own random
            // duration and may end before or after the move.
            transform.DOLocalMove(getRand(), Random.Range(1f, 3f)).OnComplete(()=>{
                mCellState = CellState.willMove;
            });
        }
        

    }

    Vector3 getRand() {
      
        Vector3 center = bounds.center;
        Vector3 size = bounds.size;
        // Example: center (0,0) and size (4,2) give x from -2 to 2 and y from -1 to 1. The z value
        // is always 0.
        float x = Random.Range(center.x - size.x * 0.5f, center.x + size.x * 0.5f);
        float y = Random.Range(center.y - size.y * 0.5f, center.y + size.y * 0.5f);
        return new Vector3(x,y,0);
    
    }


}
