// Stand-in for 2D Toolkit (tk2d): the sprite animator. Only what src uses: Play(clip) and
// IsPlaying(clip). With no art here a clip has no frames, so each clip plays for a length in
// seconds and then stops: the length given in ClipLengths (host part, not tk2d API), otherwise one
// frame. Time is counted with Time.deltaTime in Update, on the engine stand-in's frame clock.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>
    /// Host part, not tk2d API: the length in seconds of each clip, by clip name. A clip that is not
    /// listed (or has a length of 0 or less) lasts one frame: it stops at the animator's first Update
    /// after Play. float.PositiveInfinity makes a clip play until another clip is played (a looping
    /// clip). A test or the host may fill this before or after the clip is played.
    /// </summary>
    public Dictionary<string, float> ClipLengths = new Dictionary<string, float>();

    private string _currentClip;
    private bool _playing;
    private float _elapsed;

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
        _elapsed = 0f;
        _playing = true;
    }

    /// <summary>True while the named clip is the current clip and has not yet played its length.</summary>
    public bool IsPlaying(string name)
    {
        return _playing && _currentClip == name;
    }

    private void Update()
    {
        if (!_playing)
            return;
        _elapsed += Time.deltaTime;
        // The small margin absorbs float rounding in the sum of frame times (5 x 0.02 < 0.1f).
        if (_elapsed >= LengthOf(_currentClip) - 1e-4f)
            _playing = false;
    }

    private float LengthOf(string clip)
    {
        float length;
        if (clip != null && ClipLengths != null && ClipLengths.TryGetValue(clip, out length) && length > 0f)
            return length;
        return 0f;
    }
}
