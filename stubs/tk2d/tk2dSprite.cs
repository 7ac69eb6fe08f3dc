// Stand-in for 2D Toolkit (tk2d): the sprite component. Only what src uses: the tint `color`
// (white by default) and `SortingOrder`. There is no art here, so nothing is drawn; the values are
// kept so that the game (and DOTween.To fades on `color`) and the tests can read them back.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    [SerializeField] private Color _color = new Color(1f, 1f, 1f, 1f);
    [SerializeField] private int _sortingOrder;

    /// <summary>Tint of the sprite; white (1,1,1,1) until set.</summary>
    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    /// <summary>Draw order within the sorting layer; 0 until set.</summary>
    public int SortingOrder
    {
        get { return _sortingOrder; }
        set { _sortingOrder = value; }
    }
}
