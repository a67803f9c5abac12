/*
 * Keeps one persistent music player that picks a random clip from the menu, game or general music
 * set, depending on which menu singleton exists, and crossfades between tracks. Awake keeps the
 * first instance and destroys later copies. Init loads all clip lists once and creates a child
 * AudioSource that carries only the outgoing track. Each Update stops all music while music is
 * disabled or a win/loss screen is up. Otherwise it starts a new track whenever the main source
 * falls silent, advances the fade, and switches tracks when the menu/game mode flips. A crossfade
 * fades the back source out first and then fades the main source in.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof ( AudioSource ) )]
public class MusicPlayer : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance in Init; any later instance finds it non-null in Awake and
    /// destroys its own GameObject.
    /// </summary>
    public static MusicPlayer Instance;

    /// <summary>
    /// mainSource plays the current track; backSource keeps the previous track playing at a fading
    /// volume during a crossfade.
    /// </summary>
    private AudioSource mainSource;
    private AudioSource backSource;

    private List<AudioClip> all_music;
    private List<AudioClip> menu_music;
    private List<AudioClip> game_music;
    
    /// <summary>
    /// Mode seen on the previous CheckMode call; a difference from the current InMenu/InGame means
    /// the scene switched between menu and game.
    /// </summary>
    private bool inMenuPrev;
    private bool inGamePrev;

    /// <summary>
    /// fadeOut runs first on backSource and then hands over to fadeIn on mainSource; fadeTimer
    /// counts seconds within the current phase.
    /// </summary>
    private bool fadeIn  = false;
    private bool fadeOut = false;
    private float fadeTimer = 0;

    public bool Fade = true;
    /// <summary>
    /// Seconds per phase, so a full crossfade from a previous track lasts about twice this value.
    /// </summary>
    public float FadeTime = 1.5f;

    [System.Obsolete("Use UserSettings.MusicEnabled instead")] 
    public static bool IsAvailable { get { return UserSettings.MusicEnabled; } }

    [System.Obsolete("Use UserSettings.MusicEnabled instead")]
    public static bool Enabled { get { return UserSettings.MusicEnabled; } }

    /// <summary>
    /// Mode comes from which menu singleton exists in the loaded scene; if both exist, GetMusic
    /// gives menu music priority.
    /// </summary>
    private bool InMenu { get { return ( NMenu.Instance != null ); } }
    private bool InGame { get { return ( NGameMenu.Instance != null ); } }

    void Awake ()
    {
        //мы уже есть. Обрываем
        if (Instance == null) //мы первый экземпляр
        {
            Init();
        }
        else
        {
            DestroyObject( this.gameObject );
        }
    }

    void Init ()
    {
        //запоминаем себя для статического доступа в будущем
        Instance = this;
        
        //это место самоинициализации
        transform.parent = null;
        // Unity keeps only root objects across scene loads, hence the detach just above; the child
        // source created below survives along with this object.
        GameObject.DontDestroyOnLoad( this );
        LoadSounds();
        mainSource = base.audio;
        GameObject go = new GameObject("BackgroundMusic");
        go.transform.parent = this.transform;
        backSource = go.AddComponent<AudioSource>();

        // Seeding the previous mode here stops the first CheckMode call from treating startup as a
        // mode change.
        inMenuPrev = InMenu;
        inGamePrev = InGame;
    }

    void LoadSounds ()
    {
        // Each list is filled only once; every asset found is cast to AudioClip, so a non-audio
        // asset in these folders throws InvalidCastException.
        if ( all_music == null )
        {
            all_music = new List < AudioClip >();

            var clip_array = Resources.LoadAll( "Music" );
            foreach ( var t in clip_array )
            {
                var clip = (AudioClip)t;
                all_music.Add( clip );
            }
        }

        if ( menu_music == null )
        {
            menu_music = new List < AudioClip >();
            var clip_array = Resources.LoadAll( "Music/Menu" );
            foreach ( var t in clip_array )
            {
                var clip = (AudioClip)t;
                menu_music.Add( clip );
            }
        }

        if ( game_music == null )
        {
            game_music = new List < AudioClip >();

            var clip_array = Resources.LoadAll( "Music/Game" );
            foreach ( var t in clip_array )
            {
                var clip = (AudioClip)t;
                game_music.Add( clip );
            }
        }
    }

    void Play ( AudioClip clip )
    {
        if ( Fade )
        {
            PlaySmooth( clip );
        }
        else
        {
            PlayNow( clip );
        }
    }

    void PlayNow ( AudioClip clip )
    {
        mainSource.clip = clip;
        mainSource.Play();
    }

    void PlaySmooth ( AudioClip clip )
    {
        if ( mainSource.clip != null )
        {
            backSource.clip = mainSource.clip;
            backSource.volume = 1;

            // Copying the sample position lets the old track carry on from the same point while it
            // fades out.
            backSource.timeSamples = mainSource.timeSamples;
            backSource.Play();
        }

        mainSource.clip = clip;
        mainSource.Play();

        // The new track starts silent and ProcessFade raises its volume.
        mainSource.volume = 0;

        fadeOut = ( backSource.audio != null );
        fadeIn = !fadeOut;

        fadeTimer = 0;
    }

    void Update ()
    {
        // While music is off, both sources are stopped every frame; once music is re-enabled,
        // mainSource is idle, so the next Update starts a fresh random track.
        if ( !UserSettings.MusicEnabled )
        {
            if ( mainSource.isPlaying )
            {
                audio.Stop();
            }

            if ( backSource.isPlaying )
            {
                backSource.Stop();
            }

            return;
        }

        // On the win or loss screen music stays stopped; it resumes through the idle-source check
        // below once the state leaves Win/Loss.
        if ( InGame &&
             ( NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win ||
               NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss ) )
        {
            if ( mainSource.isPlaying )
            {
                audio.Stop();
            }

            if ( backSource.isPlaying )
            {
                backSource.Stop();
            }

            return;
        }

        if ( !mainSource.isPlaying )
        {
            PlayRandomTrack();
        }

        if ( Fade )
        {
            ProcessFade();
        }

        CheckMode();
    }

    void ProcessFade ()
    {
        if ( fadeOut )
        {
            // Mathf.Lerp clamps its factor to 0..1. With FadeTime 1.5, the volume is 0.5 after
            // 0.75 s and reaches 0 on the first frame evaluated at or beyond 1.5 s.
            backSource.volume = Mathf.Lerp( 1, 0, fadeTimer / FadeTime );
            fadeTimer += Time.deltaTime;
            if ( backSource.volume <= 0 )
            {
                fadeOut = false;
                // Fade-in starts in this same frame with a reset timer, so mainSource stays at
                // volume 0 for this frame.
                fadeIn = true;
                fadeTimer = 0;
            }
        }

        if ( fadeIn )
        {
            mainSource.volume = Mathf.Lerp( 0, 1, fadeTimer / FadeTime );
            fadeTimer += Time.deltaTime;
            if ( mainSource.volume >= 1 )
                fadeIn = false;
        }
    }

    List < AudioClip > GetMusic ()
    {
        List < AudioClip > list = null;

        // Menu music wins over game music; the general set is the fallback when the current mode's
        // list is empty or neither mode applies.
        if ( InMenu && menu_music.Count > 0 )
        {
            list = menu_music;
        }
        else if ( InGame && game_music.Count > 0 )
        {
            list = game_music;
        }
        else
        {
            list = all_music;
        }

        return list; 
    }
    
    public void PlayRandomTrack ()
    {
        List<AudioClip> list = GetMusic();

        if(list.Count > 0)
        {
            // Integer Random.Range excludes the upper bound, so with 3 clips the index is 0, 1 or
            // 2; the track that just played can be picked again.
            int track = Random.Range( 0, list.Count );
            Play( list[ track ] );
        }
    }

    void CheckMode ()
    {
        // A change in either flag restarts playback with a new random track, even in the middle of
        // a song.
        if( InGame != inGamePrev || InMenu != inMenuPrev )
        {
            inGamePrev = InGame;
            inMenuPrev = InMenu;
            OnModeChange();
        }
    }

    void OnModeChange ()
    {
        PlayRandomTrack();
    }
}
