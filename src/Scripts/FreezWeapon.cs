/*
 * Freezes every EnemyWalking within range on the weapon's layers, after emitting one particle,
 * then lets the base weapon run its own firing step.
 */
using UnityEngine;

public class FreezWeapon : WeaponType {


	public ParticleSystem pEmmiter;

	public override void Fire ()
	{
		if(!canFire)return;
		if(pEmmiter != null)pEmmiter.Emit(1);
		Collider[] cols = Physics.OverlapSphere(this.transform.position, range, layerMask);	
		foreach(Collider col in cols){
			EnemyWalking e = col.gameObject.GetComponent<EnemyWalking>();
			if(e != null){
				e.Freez();
			}
		}
		base.Fire ();
	}
}
