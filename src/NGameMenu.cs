/*
 * Runs the in-level menu as a state machine: assigning the private state property sets
 * Time.timeScale and switches which buttons, labels and widgets are active. Normal and Pause
 * toggle through Escape or the pause and play-back buttons, and OnWon and OnLost move to Win or
 * Loss. Every level load enters Loading first, then runs a coroutine that loads asynchronously
 * with a Pro license and synchronously otherwise. Start resolves missing UI references, sets
 * sprite aspect by screen orientation, enters Normal and reports the level start to analytics. The
 * Hide and Show calls set a hidden flag that also blocks Escape handling.
 */
using System.Collections;
using UnityEngine;

public class NGameMenu : MonoBehaviour
{
    /// <summary>
    /// Win and Loss are also read by MusicPlayer, which keeps music stopped while either state is
    /// active.
    /// </summary>
    public enum NGameMenuState
    {
        Normal,
        Pause,
        Win,
        Loss,
        Loading,
    }

    /// <summary>
    /// Set to the first instance in Awake; a duplicate removes only its own component, not its
    /// GameObject.
    /// </summary>
    public static NGameMenu Instance;

    /// <summary>
    /// When set, Start switches the template widget off and Show/ShowAll leave it off.
    /// </summary>
    public bool CustomUI;

    private NGameMenuState _state;
    /// <summary>
    /// Every assignment, even of the current value, reruns the matching time-scale change and Show
    /// method.
    /// </summary>
    private NGameMenuState state
    {
        get { return _state; }
        set
        {
            _state = value;
            switch (_state) 
            {
                // Normal restores the scale cached on entering Pause; a fresh instance restores 1,
                // which also clears a 0 left by Loading in the previous scene, since
                // Time.timeScale persists across scene loads.
                case NGameMenuState.Normal: Time.timeScale = cachedTimeScale; ShowNormal(); break;
                case NGameMenuState.Pause: 
                    // Pause caches the running scale before freezing time.
                    cachedTimeScale = Time.timeScale; Time.timeScale = 0; ShowPause();   break;
                case NGameMenuState.Win: 
                    Time.timeScale = winTimeScale; ShowWin();  break;
                case NGameMenuState.Loss: 
                    Time.timeScale = lossTimeScale; ShowLoss();  break;
                // Loading freezes time, but coroutines that yield null still run every frame, so
                // the load loop keeps polling.
                case NGameMenuState.Loading: Time.timeScale = 0; ShowLoading(); break;
            }
        }
    }

    public GameObject pauseButton;
    public GameObject menuButton;
    public GameObject restartButton;
    public GameObject playBackButton;
    public GameObject nextLevelButton;
    public GameObject loadingLabel;
    public GameObject winLabel;
    public GameObject lossLabel;
    public GameObject loadingIndicator;
    public GameObject controlWidget;
    public GameObject notifyWidget;

    public GameObject buttonBGSprite; 

    /// <summary>
    /// Time scales applied on entering Win and Loss; for example, 0 freezes the scene and 0.5 plays
    /// it at half speed.
    /// </summary>
    public float winTimeScale;
    public float lossTimeScale;

    public bool UseKeyboardEvents = true;
    
    private float cachedTimeScale = 1;

    public NGameMenuState State { get { return state; } }

    private string _nextLevelName = string.Empty;
    private int _nextLevel;
    /// <summary>
    /// Build index that the next-level button loads when NextLevelName is empty; a value Unity
    /// cannot load is logged and the old value is kept.
    /// </summary>
    public int NextLevel
    {
        get { return _nextLevel; }
        set {
            if( Application.CanStreamedLevelBeLoaded( value ) )
            {
                _nextLevel = value;
            }
            else
            {
                Debug.LogError( string.Format( "Level {0} not found!", value ) );
            }
        }
    }

    /// <summary>
    /// Takes priority over NextLevel in OnNextLevelButton_Click; an empty value clears it, and an
    /// unloadable name is logged and ignored.
    /// </summary>
    public string NextLevelName {
        get { return _nextLevelName; }
        set {
            if( value != string.Empty )
            {
                if( Application.CanStreamedLevelBeLoaded( value ) )
                {
                    _nextLevelName = value;
                }
                else
                {
                    Debug.LogError( string.Format( "Level {0} not found!", value ) );
                }
            }
            else
            {
                _nextLevelName = string.Empty;
            }
        }
    }
    
    public  UIRoot TemplateRoot;
    
    public UIWidget TemplateWidget;
    public UIWidget UserWidget;
    
    public BannerSetup BannerSetter;

    /// <summary>
    /// Cleared in Awake on desktop, editor and web player platforms, which leaves pausing to the
    /// Escape key.
    /// </summary>
    private bool showPauseButton = true;
    
    /// <summary>
    /// Set by Hide/HideAll and cleared by Show/ShowAll; while it is set, Escape does nothing.
    /// </summary>
    private bool hidden;
    
    public bool IsStandalone
    {
        get {
            return Application.platform == RuntimePlatform.WindowsEditor ||
                   Application.platform == RuntimePlatform.WindowsPlayer ||
                   Application.platform == RuntimePlatform.OSXEditor ||
                   Application.platform == RuntimePlatform.OSXPlayer ||
                   Application.platform == RuntimePlatform.OSXWebPlayer ||
                   Application.platform == RuntimePlatform.WindowsWebPlayer;
        }
    }
    
    public string LevelMode = "Standard";

    private void Awake ()
    {
        if ( Instance == null )
        {
            Instance = this;

            if ( IsStandalone )
            {
                showPauseButton = false;
            }
        }
        else
        {
            Destroy( this );
        }
    }
    
    private void Start ()
    {
        SetWidgets();
        // Passing false activates every control once; entering Normal below then switches off all
        // but the in-play set.
        DisableAllControls( false );

        // Portrait screens size the banner menu's sprites by width, landscape screens by height.
        if ( Screen.height > Screen.width )
        {
            UISprite[] sprites = BannerSetter.menuWidget.GetComponentsInChildren< UISprite >();
            foreach ( UISprite sprite in sprites )
            {
                sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            }
        }
        else
        {
            UISprite[] sprites = BannerSetter.menuWidget.GetComponentsInChildren< UISprite >();
            foreach ( UISprite sprite in sprites )
            {
                sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            }
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if( NMenu.AutoUnlock )
        {
            // With auto-unlock, the next build index is stored directly, skipping the check in the
            // NextLevel setter.
            _nextLevel = Application.loadedLevel + 1;
        }
        
        state = NGameMenuState.Normal;

        SafeAnalytics.StartLevel( Application.loadedLevelName, LevelMode );

        BannerSetter.SetBanner();

        if ( CustomUI )
        {
            TemplateWidget.gameObject.SetActive( false );
        }
    }
    
    void SetWidgets ()
    {
        // An unassigned root is taken from UIRoot.list only when the scene does not hold several
        // roots; otherwise the error is logged and the root stays unset.
        if ( !TemplateRoot )
        {
            if ( UIRoot.list.Count > 1 )
            {
                //Если в сцене сразу несколько рутов - мы не можем определить какой таргетить
                Debug.LogError( "Several UI Root found! Set TemplateRoot in Inspector." );
            }
            else
            {
                TemplateRoot = UIRoot.list[ 0 ];
            }
        }

        if ( !TemplateWidget )
        {
            TemplateWidget = LoadChildWidget( "TemplateWidget" );
        }

        if ( !UserWidget )
        {
            UserWidget = LoadChildWidget( "UserWidget" );
        }

        if ( !BannerSetter )
        {
            BannerSetter = GetComponent< BannerSetup >();
        }
    }

    UIWidget LoadChildWidget ( string name )
    {
        // FindChild matches a child by name directly under the root; with no match this returns
        // null and the widget field stays empty.
        Transform tr = TemplateRoot.transform.FindChild( name );
        if ( tr )
        {
            return tr.GetComponent< UIWidget >();
        }

        return null;
    }
    
    private void Update ()
    {
        CheckEscape();
        CheckMusic();
    }

    void CheckMusic ()
    {
    }

    void CheckEscape ()
    {
        if(hidden) return;

        // Escape is handled only while UseKeyboardEvents is on and the menu is not hidden.
        if ( UseKeyboardEvents && Input.GetKeyDown(KeyCode.Escape)) 
        {
            OnEscapeClick();
        } 
    }
    
    void OnEscapeClick ()
    {
        // Escape toggles between Normal and Pause and switches looping sounds to match; on Win or
        // Loss it returns to the menu, and during Loading it is ignored.
        if ( state == NGameMenuState.Normal )
        {
            state = NGameMenuState.Pause;
            SoundPlayer.TurnLoopSoundsOn( false );
        }
        else if ( state == NGameMenuState.Pause )
        {
            state = NGameMenuState.Normal;
            SoundPlayer.TurnLoopSoundsOn( true );
        }
        else if ( state == NGameMenuState.Loss || state == NGameMenuState.Win )
        {
            OnMenuButton_Click();
        }
    }
    
    void ShowNormal ()
    {
        // Each Show method first switches every control off, then turns on only what its state
        // needs.
        DisableAllControls( disable: true );
        
        if ( showPauseButton ) 
        {
            pauseButton.SetActive( true );
        }
        controlWidget.SetActive( true );
        notifyWidget.SetActive( true );
    }
    
    void ShowPause ()
    {
        DisableAllControls( disable: true );
        
        menuButton.SetActive( true );
        restartButton.SetActive( true );
        playBackButton.SetActive( true );
        notifyWidget.SetActive( true );
        
        buttonBGSprite.SetActive( true );
    }
    
    void ShowWin ()
    {
        DisableAllControls( disable: true );
		 
        menuButton.SetActive( true );
		
        restartButton.SetActive( true );
        winLabel.SetActive( true );
        notifyWidget.SetActive( true );
        
        buttonBGSprite.SetActive( true );
        // Evaluates as (LockedLevels && AutoUnlock) || !LockedLevels. A next level exists when its
        // build index is below levelCount: at index 4 of 6 levels, 5 < 6, so the button shows and
        // level 5 unlocks; at index 5 nothing is shown.
        if( NMenu.LockedLevels && NMenu.AutoUnlock || !NMenu.LockedLevels ) 
        {
            if( Application.loadedLevel + 1 < Application.levelCount )
            {
                nextLevelButton.SetActive( true );
                NMenu.UnlockLevel( Application.loadedLevel+1 );
            }
        } 

        SoundPlayer.TurnLoopSoundsOn( false );
    }
    
    void ShowLoss ()
    {
        DisableAllControls( disable: true );
		
        menuButton.SetActive( true );
		 
        restartButton.SetActive( true );
        lossLabel.SetActive( true );
        notifyWidget.SetActive( true );

        buttonBGSprite.SetActive( true );

        SoundPlayer.TurnLoopSoundsOn( false );
    }
    
    void ShowLoading ()
    {
        DisableAllControls( disable: true );
        loadingIndicator.SetActive( true );
    }
    
    /// <summary>
    /// True turns every control off and false turns them all on.
    /// </summary>
    void DisableAllControls ( bool disable = true )
    {
        // Without the on-screen pause button, it stays off whichever way disable is set.
        if ( showPauseButton )
        {
            pauseButton.SetActive( !disable );
        }
        else
        {
            pauseButton.SetActive( false );
        }

        menuButton.SetActive( !disable );
        restartButton.SetActive( !disable );
        playBackButton.SetActive( !disable );
        winLabel.SetActive( !disable );
        nextLevelButton.SetActive( !disable );
        lossLabel.SetActive( !disable );
        loadingIndicator.SetActive( !disable );
        controlWidget.SetActive( !disable );
        notifyWidget.SetActive( !disable );
        buttonBGSprite.SetActive( !disable );
    }
    
    IEnumerator LoadNewLevel ( int level )
    {
        // With a Pro license the level loads asynchronously and the coroutine checks completion
        // once per frame; otherwise LoadLevel loads it synchronously.
        if ( Application.HasProLicense() )
        {
            AsyncOperation async = Application.LoadLevelAsync( level );
            
            while ( !async.isDone )
            {
                yield return null;
            }
        }
        else
        {
            Application.LoadLevel( level );
        }
    }
    
    IEnumerator LoadNewLevel ( string levelName )
    {
        if ( Application.HasProLicense() )
        {
            AsyncOperation async = Application.LoadLevelAsync( levelName );

            while ( !async.isDone )
            {
                yield return null;
            }
        }
        else
        {
            Application.LoadLevel( levelName );
        }
    }
    
    public void LoadNextLevel ( string levelName )
    {
        // Loading is entered first, so controls are hidden and time is frozen before the load
        // starts.
        state = NGameMenuState.Loading;
        
        StartCoroutine( LoadNewLevel( levelName ) );
    }
    
    public void LoadNextLevel ( int levelNumber )
    {
        state = NGameMenuState.Loading;

        StartCoroutine( LoadNewLevel( levelNumber ) );
    }

    public void OnPauseButton_Click ()
    {
        SafeAnalytics.ButtonClick( pauseButton.name );
 
        state = NGameMenuState.Pause;

        SoundPlayer.TurnLoopSoundsOn( false );
    }
    
    public void OnMenuButton_Click ()
    {
        SafeAnalytics.ButtonClick( menuButton.name );

        state = NGameMenuState.Loading;
        StartCoroutine( LoadNewLevel( "menu" ) );
    }
    
    public void OnRestartButton_Click ()
    {
        // When the resource manager is present, it is told the app is going inactive before the
        // current build index reloads.
        if ( CustomCode.CustomResourcesManager.Instance != null )
        {
            CustomCode.CustomResourcesManager.Instance.OnApplicationInactive();
        }

        SafeAnalytics.ButtonClick( restartButton.name );

        state = NGameMenuState.Loading;
        StartCoroutine( LoadNewLevel( Application.loadedLevel ) );
    }
    
    public void OnPlayBackButton_Click ()
    {
        SafeAnalytics.ButtonClick( playBackButton.name );
        state = NGameMenuState.Normal;

        SoundPlayer.TurnLoopSoundsOn( true );
    }
    
    public void OnNextLevelButton_Click ()
    {
        SafeAnalytics.ButtonClick( nextLevelButton.name );

        state = NGameMenuState.Loading;
        // A non-empty NextLevelName takes precedence over the NextLevel index.
        if ( NextLevelName != string.Empty )
        {
            StartCoroutine( LoadNewLevel( NextLevelName ) );
        }
        else
        {
            StartCoroutine( LoadNewLevel( NextLevel ) );
        }
    }
    
    public void OnWon ()
    {
        SafeAnalytics.LevelWin( Application.loadedLevelName, LevelMode );
        
        // Winning the last build index also reports game over; with 6 levels, that is index 5.
        if ( Application.loadedLevel == Application.levelCount - 1 )
        {
            SafeAnalytics.GameOver( LevelMode );
        }

        // Entering Win shows its controls, may unlock the next level, and stops looping sounds.
        state = NGameMenuState.Win;
    }
    
    public void OnLost ()
    {
        SafeAnalytics.LevelLose( Application.loadedLevelName, LevelMode );

        state = NGameMenuState.Loss;
    }
    
    /// <summary>
    /// Hides only the template widget
    /// </summary>
    public void Hide ()
    {
        TemplateWidget.gameObject.SetActive( false );
        // The hidden flag also stops Escape from changing state until Show or ShowAll is called.
        hidden = true;
    }
    
    /// <summary>
    /// Hides template and user widgets
    /// </summary>
    public void HideAll ()
    {
        TemplateWidget.gameObject.SetActive( false );
        UserWidget.gameObject.SetActive( false );
        hidden = true;
    }
    
    /// <summary>
    /// Only shows template widget
    /// </summary>
    public void Show ()
    {
        if ( !CustomUI )
        {
            // With CustomUI the template stays off and only the hidden flag changes.
            TemplateWidget.gameObject.SetActive( true );
        }
        hidden = false;
    }
    
    /// <summary>
    /// Shows template and user widgets
    /// </summary>
    public void ShowAll ()
    {
        if ( !CustomUI )
        {
            TemplateWidget.gameObject.SetActive( true );
        }
        UserWidget.gameObject.SetActive( true );
        hidden = false;
    }
}
