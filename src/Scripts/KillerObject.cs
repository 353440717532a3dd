/*
 * Forwards any hero touching this object, by trigger or by physical collision, to the level
 * logic's KillHero.
 */
using UnityEngine;

public class KillerObject : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		HeroController hero = other.gameObject.GetComponent<HeroController>();
		if(hero != null){
			LogicBase.instance.KillHero(hero);
		}
	}
	void OnCollisionEnter(Collision collision){
		HeroController hero = collision.collider.GetComponent<HeroController>();
		if(hero != null){
			LogicBase.instance.KillHero(hero);
		}
	}
}
