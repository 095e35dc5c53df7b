/*
 * Plays the game's sound effects and background music from one scene object that other code
 * reaches through the static instance. Each effect method plays a preset clip, or a random clip
 * from an array, through NGUITools.PlaySound, and only while GameData.isEffectPaused is false.
 * Menu music and in-race music use two separate AudioSources. Update moves the race source from
 * track to track by counting elapsed time against the clip length, but only while the race has
 * started and the music is not paused. Play and resume calls are skipped while
 * GameData.isMusicPaused is set, whereas pause and stop calls always go through.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static SoundManager instance;

    public AudioListener audioListner;

    public AudioSource MenuBackGroundMusic;

    public AudioClip[] GameMusics;
    public AudioSource GameBackGroundMusic;

    public AudioClip ButtonClick;
    public AudioClip CountDown;
    public AudioClip CountDownGO;
    public AudioClip ScorllView;
    public AudioClip StartRace;
    public AudioClip UpGrade;
    public AudioClip BuySuccess;
    public AudioClip GameFail;
    public AudioClip GameWin;
    public AudioClip CountDownElimination;
    public AudioClip CountDownEliminationOver;
    public AudioClip Elimination;
    public AudioClip EatGold;
    public AudioClip ButtonBack;
    public AudioClip ExpUp;
    public AudioClip GetItem;
    public AudioClip[] GameWinVoices;
    public AudioClip[] GameFailVoices;
    public AudioClip[] KnockedVoices;
    public AudioClip[] DamageVoices;
    public AudioClip[] StuntVoices;
    public AudioClip[] StartSprintVoices;
    public AudioClip[] UseMissileVoices;


    /// <summary>
    /// Track position is kept by hand: gameMusicTime grows in Update and, on reaching
    /// gameMusicLength, the next clip in GameMusics starts. isGameMusicPaused starts true, so no
    /// time is counted before PlayGameBackGroundMusic or ResumeGameBackGroundMusic clears it.
    /// </summary>
    int gameMusicIndex;
    float gameMusicLength;
    float gameMusicTime;
    bool isGameMusicPaused = true;

    void Start () {
        isGameMusicPaused = true;
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        // Time is counted only once the race has started and the music is not paused, so pausing
        // freezes the counter where it stopped.
        if (GameData.isStartToPlay && !isGameMusicPaused)
        {
            gameMusicTime += Time.deltaTime;
            // Example: a 90-second clip is switched on the first frame where the summed deltaTime
            // reaches 90.
            if (gameMusicTime >= gameMusicLength)
            {
                ChangeGameBackGroundMusic();
            }
        }
	}

    public void PlayGameWinVoices()
    {
        if (!GameData.isEffectPaused)
        {
        }
    }

    public void PlayGameFailVoices()
    {
        if (!GameData.isEffectPaused)
        {
        }
    }

    public void PlayKnockedVoices()
    {
        if (!GameData.isEffectPaused)
        {
        }
    }

    public void PlayDamageVoices()
    {
        if (!GameData.isEffectPaused)
        {
            // The int overload of Random.Range excludes its maximum, so with four clips n is 0 to
            // 3.
            int n = Random.Range(0, DamageVoices.Length);
            NGUITools.PlaySound(DamageVoices[n]);
        }
    }

    public void PlayStuntVoices()
    {
        if (!GameData.isEffectPaused)
        {
            // Same pick as for DamageVoices: any index from 0 to StuntVoices.Length - 1.
            int n = Random.Range(0, StuntVoices.Length);
            NGUITools.PlaySound(StuntVoices[n]);
        }
    }

    public void PlayStartSprintVoices()
    {
        if (!GameData.isEffectPaused)
        {
        }
    }

    public void PlayUseMissileVoices()
    {
        if (!GameData.isEffectPaused)
        {
        }
    }

    public void PlayButtonClickEffect()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(ButtonClick);
        }
    }

    public void PlayButtonBack()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(ButtonBack);
        }
    }

    public void PlayExpUp()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(ExpUp);
        }
    }

    public void PlayGetItem()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(GetItem);
        }
    }

    public void PlayCountDown()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(CountDown);
        }
    }

    public void PlayCountDownGO()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(CountDownGO);
        }
    }

    public void PlayScorllView()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(ScorllView);
        }
    }

    /// <summary>
    /// Returns the clip length even when effects are muted, so a caller waiting on it gets the same
    /// delay either way.
    /// </summary>
    public float PlayStartRace()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(StartRace);
        }
        return StartRace.length;
    }

    public void PlayUpGrade()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(UpGrade);
        }
    }

    public void PlayBuySuccess()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(BuySuccess);
        }
    }

    public void PlayGameFail()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(GameFail);
        }
    }

    public void PlayGameWin()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(GameWin);
        }
    }

    public void PlayCountDownElimination()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(CountDownElimination);
        }
    }

    public void PlayCountDownEliminationOver()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(CountDownEliminationOver);
        }
    }

    public void PlayElimination()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(Elimination);
        }
    }

    public void PlayEatGold()
    {
        if (!GameData.isEffectPaused)
        {
            NGUITools.PlaySound(EatGold);
        }
    }

    public void PlayMenuBackGroundMusic()
    {
        if (GameData.isMusicPaused) { return; }
        MenuBackGroundMusic.Play();
    }

    public void PauseMenuBackGroundMusic()
    {
        // Pause and stop ignore GameData.isMusicPaused, so music can be silenced even while the
        // mute setting is on.
        MenuBackGroundMusic.Pause();
    }

    public void StopMenuBackGroundMusic()
    {
        MenuBackGroundMusic.Stop();
    }

    public void ResumeMenuBackGroundMusic()
    {
        // Same mute check and Play call as PlayMenuBackGroundMusic.
        if (GameData.isMusicPaused) { return; }
        MenuBackGroundMusic.Play();
    }

    public void PlayGameBackGroundMusic()
    {
        if (GameData.isMusicPaused) { return; }
        // Clearing the flag lets Update start counting time for the newly chosen first track.
        isGameMusicPaused = false;
        // The first track is random, from 0 to GameMusics.Length - 1; later tracks follow in array
        // order through ChangeGameBackGroundMusic.
        gameMusicIndex = Random.Range(0, GameMusics.Length);
        GameBackGroundMusic.clip = GameMusics[gameMusicIndex];
        GameBackGroundMusic.Play();
        // Resetting the counter and reading this clip's length keeps Update's end-of-track check
        // in step with the new clip.
        gameMusicTime = 0;
        gameMusicLength = GameMusics[gameMusicIndex].length;
    }

    /// <summary>
    /// Has no GameData.isMusicPaused check of its own; it runs only when Update finds
    /// isGameMusicPaused false.
    /// </summary>
    void ChangeGameBackGroundMusic()
    {
        gameMusicIndex++;
        // Wraps to the first clip after the last: with three clips, index 2 becomes 3 and is reset
        // to 0.
        if (gameMusicIndex > GameMusics.Length - 1) { gameMusicIndex = 0; }
        GameBackGroundMusic.clip = GameMusics[gameMusicIndex];
        GameBackGroundMusic.Play();
        gameMusicTime = 0;
        gameMusicLength = GameMusics[gameMusicIndex].length;
    }

    public void PauseGameBackGroundMusic()
    {
        // Setting the flag stops Update's counter, so the track does not advance while paused.
        isGameMusicPaused = true;
        GameBackGroundMusic.Pause();
    }

    public void StopGameBackGroundMusic()
    {
        isGameMusicPaused = true;
        // Zeroing the counter marks that no track is in progress, which makes the next
        // ResumeGameBackGroundMusic choose a new random track.
        gameMusicTime = 0;
        GameBackGroundMusic.Stop();
    }

    public void ResumeGameBackGroundMusic()
    {
        if (GameData.isMusicPaused) { return; }
        isGameMusicPaused = false;
        // A nonzero counter means a track was started and not stopped, so Play is called again on
        // the current clip. Zero goes through PlayGameBackGroundMusic to choose a new one.
        if (gameMusicTime > 0)
        {
            GameBackGroundMusic.Play();
        }
        else
        {
            PlayGameBackGroundMusic();
        }
    }

    /// <summary>
    /// Enabling or disabling this AudioListener decides whether the scene's audio is heard through
    /// it.
    /// </summary>
    public void OpenListener()
    {
        audioListner.enabled = true;
    }

    public void CloseListener()
    {
        audioListner.enabled = false;
    }
}
