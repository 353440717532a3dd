/*
 * Loads a localization table for the chosen language from a Resources text file and looks up
 * strings by key. Initialize instantiates the prefab, whose Awake registers the single persistent
 * instance and sets the initialized flag. It then tries the saved language, then the system
 * language, then startLang. Each successful change saves the choice to PlayerPrefs and raises
 * OnLangChanged, and every public call initializes lazily first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PiLang : MonoBehaviour {
    #region Keys
    private static PiLang _instance = null;
    private static readonly string _name = "PiLang";

    private static bool _isInitialized = false;
    #endregion

    #region Events
    public static System.Action OnLangChanged = null;
    #endregion

    #region Disclosed
    [Serializable]
    public class OneLangResource {
        public SystemLanguage name;
        public string path;
    }

    public OneLangResource[] languages;
    public SystemLanguage startLang = SystemLanguage.English;
    #endregion

    #region Private
    private Dictionary<string, string> _dictionary = null;
    private SystemLanguage _currentLang = SystemLanguage.Unknown;
    #endregion

    #region Public
    // Functions
    public static void Initialize() {
	if(_isInitialized) return;
	
	// Instantiate runs Awake at once, so the flag and instance checked below are already set when
	// this returns.
	Instantiate(Resources.Load(_name));

	if(_isInitialized && _instance != null) {
	    bool isDone = false;
	    // Load from preferences
	    int currLang = PlayerPrefs.GetInt(_name, -1);
	    if(currLang >= 0) {
	      // Change language
	      isDone = SetLanguage((SystemLanguage)currLang);
	    } else {
	      // Change language - auto
	      isDone = SetLanguage(Application.systemLanguage);
	    }

	    // Change language as start
	    if(!isDone) {
	      SetLanguage(_instance.startLang);
	    }
	}
    }

    public static bool SetLanguage(SystemLanguage language) {
	if(!_isInitialized) Initialize();

	if(_isInitialized && _instance != null)
	    return _instance.ChangeLanguage(language);
	else return false;
    }

    public static SystemLanguage GetCurrentLanguage() {
	if(!_isInitialized) Initialize();

	if(_isInitialized && _instance != null)
	    return _instance._currentLang;
	else return SystemLanguage.English;
    }

    public static string Localize(string key) {
	if(!_isInitialized) Initialize();

	string result = null;

	if(_isInitialized && _instance != null) {
	    if(_instance._dictionary.TryGetValue(key, out result)) {
		// Ok
	    } else {
		Debug.LogWarning(string.Format("Localization key not found: {0}", key));
		// A missing key falls back to the key itself, so untranslated text still shows something.
		result = key;
	    }
	}

	return result;
    }

    // Behaviour
    void Awake() {
	// A second copy, such as one placed in a scene, destroys itself so that only the first
	// instance survives scene loads.
	if(!_isInitialized && _instance == null) {
	  _instance = this;
	  name = _name;
	  DontDestroyOnLoad(gameObject);
	  _isInitialized = true;
	} else {
	  Destroy(gameObject);
	}
    }

    void OnDestroy() {
	if(_instance == this) {
	    _instance = null;
	    _dictionary = null;
	    languages = null;

            OnLangChanged = null;
	}
    }
    #endregion

    #region Private
    private bool ChangeLanguage(SystemLanguage lang) {
	bool result = false;

	// Asking for the current language returns false without reloading. So does a language with no
	// entry or one whose file fails to load.
	if(_instance != null && languages != null && languages.Length > 0 && _currentLang != lang) {
	    for(int i = 0; i < languages.Length; i++) {
		if(languages[i].name == lang) {
		    if(LoadFileLang(languages[i].path)) {
			_currentLang = lang;
			PlayerPrefs.SetInt(_name, (int)_currentLang);

			_isInitialized = true;
			if(OnLangChanged != null) OnLangChanged();
			result = true;
			break;
		    }
		}
	    }
	}

	return result;
    }

    private bool LoadFileLang(string path) {
	if(string.IsNullOrEmpty(path)) return false;

	TextAsset resource = Resources.Load(path, typeof(TextAsset)) as TextAsset;
	if(resource) {
	    if(_dictionary == null) _dictionary = new Dictionary<string, string>();
	    else _dictionary.Clear();

	    // Each line is one key=value pair. Lines with no '=' or with more than one are skipped,
	    // and a repeated key keeps the last value.
	    string[] rows = resource.text.Split('\n');
	    string[] pair;

	    string key, value;

	    foreach(var row in rows) {
		pair = row.Split('=');
		if(pair.Length == 2) {
		    key = pair[0].Trim();
		    // Turns the two-character sequence backslash-n in the file into a real line break.
		    value = pair[1].Trim().Replace("\\n", "\n");

		    _dictionary[key] = value;
		}
	    }

	    // Clear memory
	    Resources.UnloadAsset(resource);

	    return true;
	} else return false;
    }
    #endregion
}
