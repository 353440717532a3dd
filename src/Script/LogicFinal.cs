/*
 * Plays the ending chosen by the static isRomeo flag. It resets the time scale to 1, shows one
 * hero's died object and the other's swim object, and sends that ending's dialog keys through
 * LogicBase.OnDialog.
 */
using UnityEngine;

public class LogicFinal : MonoBehaviour {
    public static bool isRomeo = false;
    public GameObject died1;
    public GameObject died2;
    public GameObject swim1;
    public GameObject swim2;
    public string[] keysDialog1;
    public string[] keysDialog2;

    void Start() {
      Time.timeScale = 1;

      if(isRomeo) {
	 died2.SetActive(true);
	 swim1.SetActive(true);
	 if(LogicBase.OnDialog != null) {
	   for(int i = 0; i < keysDialog1.Length; i++) {
	      LogicBase.OnDialog(keysDialog1[i]);
	   }
	 }
      } else {
	 died1.SetActive(true);
	 swim2.SetActive(true);
	 if(LogicBase.OnDialog != null) {
	  for(int i = 0; i < keysDialog2.Length; i++) {
	      LogicBase.OnDialog(keysDialog2[i]);
	  }
	 }
      }
    }
}
