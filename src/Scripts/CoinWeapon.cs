/*
 * Destroys and unlists each collectable object the trigger touches; once the list is empty, each
 * further trigger entry reports this weapon's hero to Logic04.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinWeapon : WeaponType {

	public List<GameObject> collectable;
	public Logic04 logic04;
	public HeroController heroController;

	void OnTriggerEnter(Collider other){
		for (int i = 0; i < collectable.Count; i++) {
			if(other.gameObject == collectable[i]){
				Destroy(other.gameObject);
				collectable.RemoveAt(i);
				break;
			}
		}
		if(collectable.Count == 0){
			logic04.DoneCollect(heroController);
		}
	}
}
