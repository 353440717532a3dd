/*
 * Keeps the HUD in step with the level logic events: it sets the progress slider, removes a life
 * icon when a hero dies, and shows queued dialog lines one by one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour {

	public HeroController hero1;
	public HeroController hero2;
	public List<Image> livesHero1;
	public List<Image> livesHero2;
	public Slider lvlProgress;
	public Color colorOff;

	public GameObject rootDialog;
	public Text dialogText;
	public Image imgWilliam;
	public Image imgJuliet;
	public Image imgRomeo;
	private Coroutine cDialog;
	public float dialogStay= 3f;
	List<string> dialogQuery = new List<string>();

	void OnEnable(){
		LogicBase.OnRightMove+= WhenRightMove;
		LogicBase.OnHeroDie+= WhenHeroDie;
		LogicBase.OnDialog+= WhenDialog;
	}
	void OnDisable(){
		LogicBase.OnRightMove-= WhenRightMove;
		LogicBase.OnHeroDie-= WhenHeroDie;
		LogicBase.OnDialog-= WhenDialog;
	}
	
	void WhenRightMove(LogicBase logic){
		// For example, iteration 2 with 5 indicators gives 0.4.
		float progress = (float)logic.iteration / logic.rightIndicator.Length;
		lvlProgress.value = progress;
	}
	/// <summary>
	/// Icons are removed from the front of each hero's list; deaths past the last icon change
	/// nothing.
	/// </summary>
	void WhenHeroDie(HeroController hero){
		if(hero == hero1){
			if(livesHero1.Count > 0){
				Destroy(livesHero1[0].gameObject);
				livesHero1.RemoveAt(0);
			}
		}else if(hero == hero2){
			if(livesHero2.Count > 0){
				Destroy(livesHero2[0].gameObject);
				livesHero2.RemoveAt(0);
			}
		}
	}
	void WhenDialog(string key){
		dialogQuery.Add(key);
		// Only one coroutine runs at a time; lines added while it runs are shown after the current
		// queue.
		if(cDialog == null)cDialog = StartCoroutine(CoDialog());
	}
	IEnumerator CoDialog () {
		while(dialogQuery.Count > 0){
			// The key's first letter picks the speaker portrait; any other letter leaves the
			// portraits as they were.
			switch(dialogQuery[0][0]){
			case 'W': imgWilliam.enabled = true; imgRomeo.enabled = false; imgJuliet.enabled = false; break;
			case 'J': imgWilliam.enabled = false; imgRomeo.enabled = false; imgJuliet.enabled = true; break;
			case 'R': imgWilliam.enabled = false; imgRomeo.enabled = true; imgJuliet.enabled = false; break;
			}
			rootDialog.SetActive(true);			
			dialogText.text = PiLang.Localize(dialogQuery[0]);
			dialogQuery.RemoveAt(0);
			yield return new WaitForSeconds(dialogStay);
			rootDialog.SetActive(false);
			yield return new WaitForSeconds(1);
		}
		cDialog = null;
	}
}
