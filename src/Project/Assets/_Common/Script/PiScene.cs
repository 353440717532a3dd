/*
 * Runs scene changes as a frame-by-frame state machine on one persistent instance. The sequence
 * is: fade in, collect garbage, load the scene, skip a few frames, unload unused assets, collect
 * again, hold black, fade out and a final hold. Load only starts a transition when none is
 * running, so requests made during a change are dropped. Timed phases use unscaled delta time, so
 * they keep going when the time scale is 0. Subclasses override the virtual phase hooks to draw
 * the fade and call the base version to advance the state.
 */
using UnityEngine;
using System;

using UnityEngine.SceneManagement;

public class PiScene : MonoBehaviour {
    #region Keys
    private static readonly string _name = "PiScene";
    private static bool _isInitialized = false;

    private static PiScene _instance;

    /// <summary>
    /// The order of a transition; Update moves through these in sequence and returns to None.
    /// </summary>
    private enum LoadState : byte { None, FadeIn, PreClean, Load, PostWait, PostLoad, PostClean, Black, FadeOut, White };
    #endregion

    #region Events
    public static Action<int> OnLoadBegin;
    public static Action OnLoadEnd;
    #endregion

    #region Disclosed
    [Range(0f, 3f)]
    public float fadeInTime = 1f, blackTime = 0.5f, fadeOutTime = 1f, whiteTime = 0f;
    [Range(0f, 3f)]
    public float quickBlackTime = 0.5f;
    [Range(0, 60)]
    public int skipFrames = 10;
    #endregion

    #region Private
    private LoadState _state = LoadState.None;

    /// <summary>
    /// The build index handed to SceneManager.LoadScene.
    /// </summary>
    protected int _sceneID = -1;
    private float _currentTime = 0f;
    private int _currentSkipFrames = 0;
    private float _blackTime = 0f;
    private AsyncOperation _resourceUnloadTask = null;
    #endregion

    #region Public
    // Functions
    public static void Initialize() {
	if(_isInitialized) return;

	Instantiate(Resources.Load(_name));
    }

    public static void Load(int sceneID, bool quick) {
	if(!_isInitialized) Initialize();

	if(_isInitialized && _instance != null && _instance._state == LoadState.None) {
            _instance._sceneID = sceneID;
            _instance._state = LoadState.FadeIn;
            _instance._currentTime = 0f;
            _instance._currentSkipFrames = _instance.skipFrames;
	    // A quick load swaps in the shorter black hold, while the fade times stay the same.
	    _instance._blackTime = quick ? _instance.quickBlackTime : _instance.blackTime;
        }
    }

    protected virtual void FadeIn(float value) {
        // The value reaches exactly 1 because Update passes 1 once the phase time is used up.
        if (value == 1f) {
            _state = LoadState.PreClean;
            _currentTime = 0f;

            if (OnLoadBegin != null)
                OnLoadBegin(_sceneID);
        }
    }

    private void PreClean() {
        GC.Collect();

        _state = LoadState.Load;
    }

    private void Load() {
	SceneManager.LoadScene(_sceneID);
        _state = LoadState.PostWait;
    }

    private void PostWait() {
        _state = LoadState.PostLoad;
    }

    private void PostLoad() {
        // The first call starts the asynchronous unload. Later frames poll it and move on only
        // once it reports done.
        if (_resourceUnloadTask == null) {
            _resourceUnloadTask = Resources.UnloadUnusedAssets();
        } else {
            if (_resourceUnloadTask.isDone) {
                _resourceUnloadTask = null;
                _state = LoadState.PostClean;
            }
        }
    }

    private void PostClean() {
        GC.Collect();

        _state = LoadState.Black;
    }

    protected virtual void Black(float value) {
        if (value == 1f) {
            _state = LoadState.FadeOut;
            _currentTime = 0f;
        }
    }

    protected virtual void FadeOut(float value) {
        if (value == 1f) {
            _state = LoadState.White;
            _currentTime = 0f;
        }
    }

    protected virtual void White(float value) {
        if (value == 1f) {
            _state = LoadState.None;

            if (OnLoadEnd != null)
                OnLoadEnd();
        }
    }

    // Behaviour
    protected void Awake() {
	if(!_isInitialized && _instance == null) {
            _instance = this;

            // Keeps this object alive through LoadScene so the transition can finish in the new
            // scene.
            DontDestroyOnLoad(gameObject);
            name = _name;

            _isInitialized = true;
        } else {
            Destroy(gameObject);
        }
    }

    protected void OnDestroy() {
        if (_instance == this) {
            _instance = null;

            OnLoadBegin = null;
            OnLoadEnd = null;
        }
    }

    protected void Update() {
        switch (_state) {
            case LoadState.FadeIn:
                _currentTime += Time.unscaledDeltaTime;
                // Example: a fadeInTime of 1 with 0.25 s elapsed gives 0.25. A time of 0, or
                // elapsed time past the limit, gives 1 and ends the phase on this frame.
                FadeIn((_currentTime < fadeInTime && fadeInTime > 0f) ? (_currentTime / fadeInTime) : 1f);
                break;
            case LoadState.PreClean:
                PreClean();
                break;
            case LoadState.Load:
                Load();
                break;
            case LoadState.PostWait:
                // With skipFrames at 10, ten frames return here and the eleventh moves on.
                if (_currentSkipFrames > 0) {
                    _currentSkipFrames --;
                    return;
                }

                PostWait();
                break;
            case LoadState.PostLoad:
                PostLoad();
                break;
            case LoadState.PostClean:
                PostClean();
                break;
            case LoadState.Black:
                _currentTime += Time.unscaledDeltaTime;
		Black((_currentTime < _blackTime && _blackTime > 0f) ? (_currentTime / _blackTime) : 1f);
                break;
            case LoadState.FadeOut:
                _currentTime += Time.unscaledDeltaTime;
                FadeOut((_currentTime < fadeOutTime && fadeOutTime > 0f) ? (_currentTime / fadeOutTime) : 1f);
                break;
            case LoadState.White:
                _currentTime += Time.unscaledDeltaTime;
                White((_currentTime < whiteTime && whiteTime > 0f) ? (_currentTime / whiteTime) : 1f);
                break;
        }
    }
    #endregion
}
