/*
 * Keeps one persistent set of AudioSources for background music and named sound effects, reached
 * through the static instance that the first SoundManager to wake claims. Each public method plays
 * one source behind an isMusicOn check, which returns true, so every call goes through. Background
 * music loops and is not restarted while it is already playing. Two effects are delayed through
 * DOTween sequences, and effectYouxijiClicked ignores calls while it is still sounding.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; other scripts call through it, so it stays null
    /// until that Awake has run.
    /// </summary>
    public static SoundManager instance = null;

    public AudioSource bmgSource;

    public AudioSource btnSource;

    public AudioSource effct01Source;

    public AudioSource effct02Source;

    public AudioSource effctmanlaugh;

    public AudioSource effctSmokeCat;

    public AudioSource effectYouxijiClicked;

    public AudioSource effectYouxijiYaoGan;

    public AudioSource effectYouxijiBtn;

    public AudioSource effectYouxijiMeiZhongJiang;

    public AudioSource effectYouxijiZhongJiang;

    public AudioSource effectBomb;

    public AudioSource effectCatHappy;

    public AudioSource effectLieFeng;

    public AudioSource effectGameClear;

    public AudioSource effectGameLose;

    public AudioSource effectLogo;

    public AudioSource effectEnd;

    public AudioSource effectcheer;

    public string m_musicflag;

    public float lowPitchRange = 0.95f;

    public float highPitchRange = 1.05f;

    /// <summary>
    /// A second SoundManager, such as one placed in a reloaded scene, destroys its own GameObject
    /// so the original keeps its sources.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // Keeps the manager and its AudioSources alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void Start()
    {
    }

    /// <summary>
    /// Single switch for all playback in this class; because it returns true, every guarded method
    /// plays.
    /// </summary>
    public bool isMusicOn()
    {
        return true;
    }

    public void bmgSourcePlay()
    {
        if (!isMusicOn())
        {
            return;
        }
        // Stops a repeated call, such as WhichDayStartController running Start in each scene, from
        // restarting the track from the beginning.
        if (bmgSource.isPlaying)
        {
            return;
        }
        bmgSource.loop = true;
        bmgSource.Play();
    }

    public void stopbmgSourcePlay()
    {
        if (isMusicOn())
        {
            bmgSource.loop = true;
            bmgSource.Stop();
        }
    }

    public void effect_btnSource()
    {
        if (isMusicOn())
        {
            btnSource.Play();
        }
    }

    public void effect_manlaugh()
    {
        if (!isMusicOn())
        {
            return;
        }
        // The laugh plays one second after the call, and each call builds its own sequence, so two
        // calls within that second play it twice.
        DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
        {
            effctmanlaugh.Play();
        }).Play();
    }

    public void effect_catsmoke()
    {
        if (!isMusicOn())
        {
            return;
        }
        // Schedules the smoke sound 0.01 seconds later through a DOTween sequence instead of
        // playing it immediately.
        DOTween.Sequence().AppendInterval(0.01f).AppendCallback(() =>
        {
            effctSmokeCat.Play();
        }).Play();
    }

    public void effect_youxijiClicked()
    {
        if (!isMusicOn())
        {
            return;
        }
        // Skips the call while the clip is still sounding, so rapid clicks do not cut it off and
        // restart it.
        if (!effectYouxijiClicked.isPlaying)
        {
            effectYouxijiClicked.Play();
        }
    }

    public void effect_youxijiYaoGan()
    {
        if (!isMusicOn())
        {
            return;
        }
        // Unlike effectYouxijiClicked, this restarts the clip on every call, even mid-play.
        effectYouxijiYaoGan.Play();
    }

    public void effect_YouxijiBtn()
    {
        if (isMusicOn())
        {
            effectYouxijiBtn.Play();
        }
    }

    public void effectYouxiji_MeiZhongJiang()
    {
        if (isMusicOn())
        {
            effectYouxijiMeiZhongJiang.Play();
        }
    }

    public void effectYouxiji_ZhongJiang()
    {
        if (isMusicOn())
        {
            effectYouxijiZhongJiang.Play();
        }
    }

    public void effect_Bomb()
    {
        if (isMusicOn())
        {
            effectBomb.Play();
        }
    }

    public void effect_CatHappy()
    {
        if (isMusicOn())
        {
            effectCatHappy.Play();
        }
    }

    public void effect_LieFeng()
    {
        if (isMusicOn())
        {
            effectLieFeng.Play();
        }
    }

    public void effect_Clear()
    {
        if (isMusicOn())
        {
            effectGameClear.Play();
        }
    }

    public void effect_Lose()
    {
        if (isMusicOn())
        {
            effectGameLose.Play();
        }
    }

    public void effect_Logo()
    {
        if (isMusicOn())
        {
            effectLogo.Play();
        }
    }

    public void effect_End()
    {
        if (isMusicOn())
        {
            effectEnd.Play();
        }
    }

    public void effect_Cheer()
    {
        if (isMusicOn())
        {
            effectcheer.Play();
        }
    }
}
