// Stand-in for 2D Toolkit (tk2d): the sprite animator. Only what src uses: Play(clip) and
// IsPlaying(clip). With no art here a clip has no frames, so a clip plays until the animator's
// next Update and then stops.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    private string _currentClip;
    private bool _playing;

    /// <summary>
    /// Host part, not tk2d API: the name of the clip playing now, or of the last clip played once it
    /// has stopped; null if no clip has been played.
    /// </summary>
    public string CurrentClip
    {
        get { return _currentClip; }
    }

    /// <summary>Starts the named clip from its beginning, replacing the clip playing before.</summary>
    public void Play(string name)
    {
        _currentClip = name;
        _playing = true;
    }

    /// <summary>True while the named clip is the current clip and has not yet played.</summary>
    public bool IsPlaying(string name)
    {
        return _playing && _currentClip == name;
    }

    private void Update()
    {
        _playing = false;
    }
}
