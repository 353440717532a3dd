/*
 * Sends its dialog keys on start. Each frame it checks whether each hero stands within range of a
 * different target, in either pairing, and if so asks PiScene to load the Play scene, which
 * ignores repeat calls mid-transition.
 */
using UnityEngine;

public class LogicMM : MonoBehaviour {
  public Transform target1;
  public Transform target2;
  public Transform hero1;
  public Transform hero2;
  public string[] keyDialog;
  public float range = 3f;

  void Start () {
    if(LogicBase.OnDialog != null) {
      for(int i = 0; i < keyDialog.Length; i++) 
      if(!string.IsNullOrEmpty(keyDialog[i])) {
	  LogicBase.OnDialog(keyDialog[i]);
      }
    }
  }

  void Update () {
    if(Vector3.Distance(target1.position, hero1.position) < range && Vector3.Distance(target2.position, hero2.position) < range 
       || Vector3.Distance(target1.position, hero2.position) < range && Vector3.Distance(target2.position, hero1.position) < range) 
      PiScene.Load((int)SceneFader.Scenes.Play, false);
  }
}
