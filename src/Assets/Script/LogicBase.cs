/*
 * Runs one level for two heroes: it places them at their spawn points, plays the level's dialog
 * keys, counts correct moves by lighting indicators, handles deaths and ends the level. Unity's
 * Start runs Initialize and then StartPlay, and subclasses extend these virtual hooks. After every
 * indicator is lit, the next correct move walks both heroes to the exit points and loads
 * nextLevelID through PiScene. A hero running out of lives reloads currLevelID instead.
 */
using UnityEngine;
using System.Collections;

public class LogicBase : MonoBehaviour {
    public static System.Action<LogicBase> OnInitialize;
    public static System.Action<LogicBase> OnStartGame;
    public static System.Action<LogicBase> OnGameWin;
    public static System.Action<LogicBase> OnGameOver;
    public static System.Action<LogicBase> OnRightMove;
    public static System.Action<HeroController> OnHeroDie;
    public static System.Action<string> OnDialog;

    private static LogicBase _instance;

    public int currLevelID = 0;
    public int nextLevelID = 0;

    public string[] keyDialogs;

    public HeroController hero1;
    public HeroController hero2;
    public Transform spawnHeroPoint1;
    public Transform spawnHeroPoint2;
    public GameObject spawnEffect1;
    public GameObject spawnEffect2;

    public Transform despawnTransform1;
    public Transform despawnTransform2;
    public float despawnRange = 2f;
    public GameObject despawnEffect1;
    public GameObject despawnEffect2;
    public GameObject[] rightIndicator;

    /// <summary>
    /// Starts at -1 so that the first RightMove call lands on indicator 0.
    /// </summary>
    protected int iterationID = -1;

    public static LogicBase instance { get { return _instance; } }
    public int iteration { get { return iterationID; } }

    protected virtual void GameWin() {
        PiScene.Load(nextLevelID, false);
    }

    protected virtual void GameOver() {
        // Freezes gameplay during the reload. PiScene advances its fade with unscaled time, and
        // Initialize sets the scale back to 1 in the reloaded scene.
        Time.timeScale = 0;
        PiScene.Load(currLevelID, false);
    }

    protected virtual void Initialize() {
        for(int i = 0; i < rightIndicator.Length; i++)
           rightIndicator[i].SetActive(false);
        
        Time.timeScale = 1;
    }

    protected virtual void DeInitialize() {

    }

    protected virtual void WhenUpdate() {
    }

    public virtual void StartPlay() {
        hero1.myTransform.position = spawnHeroPoint1.position;
        hero2.myTransform.position = spawnHeroPoint2.position;
	
	if(OnDialog != null && keyDialogs != null && keyDialogs.Length > 0) {
	  for(int i = 0; i < keyDialogs.Length; i++) {
	      if(!string.IsNullOrEmpty(keyDialogs[i]))
		OnDialog(keyDialogs[i]);
	  }
	}
    }

    /// <summary>
    /// Example: hero1 with 1 life drops to 0 and is moved to its spawn point, where its spawn
    /// effect shows. It is not respawned, and the check below calls GameOver.
    /// </summary>
    public virtual void KillHero(HeroController hero) {
        if (hero == hero1) {
            hero1.lives --;
            hero1.myTransform.position = spawnHeroPoint1.position;
            StartCoroutine(CoOnTimer(spawnEffect1));

            if (hero1.lives > 0)
                hero1.Spawn();
        } else if (hero == hero2) {
            hero2.lives --;
            hero2.myTransform.position = spawnHeroPoint2.position;
            StartCoroutine(CoOnTimer(spawnEffect2));

            if (hero2.lives > 0)
                hero2.Spawn();
        }

        if(OnHeroDie != null)
            OnHeroDie(hero);

        // Losing either hero ends the level, so both need lives left.
        if (hero1.lives < 1 || hero2.lives < 1) {
            GameOver();
        }

    }

    /// <summary>
    /// Example with three indicators: the first three calls light indicators 0, 1 and 2. The fourth
    /// gives 3, which is past the array, and starts the exit sequence.
    /// </summary>
    public virtual void RightMove() {
        iterationID ++;

        if (iterationID >= 0) {
            if (iterationID < rightIndicator.Length) {
                rightIndicator[iterationID].SetActive(true);
            } else {
                StartCoroutine(ActivateOut());
            }
        }

        if (OnRightMove != null)
            OnRightMove(this);
    }

    IEnumerator ActivateOut() {
        despawnEffect1.SetActive(true);
        despawnEffect2.SetActive(true);

        hero1.SetFollow(despawnTransform1);
        hero2.SetFollow(despawnTransform2);

        // Waits frame by frame until each hero is within despawnRange of a different exit point,
        // in either pairing, and then wins.
        while (!(Vector3.Distance(hero1.myTransform.position, despawnTransform1.position) < despawnRange && Vector3.Distance(hero2.myTransform.position, despawnTransform2.position) < despawnRange
               || Vector3.Distance(hero1.myTransform.position, despawnTransform2.position) < despawnRange && Vector3.Distance(hero2.myTransform.position, despawnTransform1.position) < despawnRange)) {
            yield return null;
        }

        GameWin();
    }

    protected IEnumerator CoOnTimer(GameObject go) {
        go.SetActive(true);
        yield return new WaitForSeconds(3f);
        go.SetActive(false);
    }

    /// <summary>
    /// The first enabled LogicBase becomes the shared instance, and later ones leave it unchanged.
    /// </summary>
    void OnEnable() {
        if(_instance == null) {
	  _instance = this;
	}
    }

    void OnDisable() {
        DeInitialize();
        if(_instance == this) {
	  _instance = null;
	}
    }

    void Start() {
        Initialize();
        StartPlay();
    }

    void Update() {
        WhenUpdate();
    }
}
