/*
 * Starts every patrolling enemy when play begins, then advances progress once.
 */
using UnityEngine;

public class Logic02 : LogicBase {
	
	public EnemyWalking[] enemyWalking;

	public override void StartPlay ()
	{
		base.StartPlay ();
		for (int i = 0; i < enemyWalking.Length; i++) enemyWalking[i].Initialize();
		RightMove();
	}
}
