/*
 * A weapon that carries one frozen enemy to a drop point, with each delivery counting as a correct
 * move.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickWeapon : WeaponType {
    public List<GameObject> canPickUp;
    public List<GameObject> show;
    public Transform pickParent;
    public GameObject picked;
    public Transform loose;

    public override void Fire () {
        for (int i = 0; i < canPickUp.Count; i++) {
            EnemyWalking enemy = canPickUp[i].GetComponent<EnemyWalking>();
            // Only a frozen enemy can be taken, and only while nothing is carried, so the first
            // match in the list wins.
            if (enemy != null && enemy.isFrozen && picked == null) {
                enemy.myTransform.parent = pickParent;
                enemy.myTransform.position = pickParent.position;
                enemy.myTransform.rotation = pickParent.rotation;
                picked = enemy.gameObject;
            }
        }

        base.Fire ();
    }

    void Update () {
        // Each delivery reveals and removes the first show entry.
        if (picked != null && Vector3.Distance(loose.position, picked.transform.position) < range) {
            LogicBase.instance.RightMove();
            show[0].SetActive(true);
            show.RemoveAt(0);

            canPickUp.Remove(picked);
            // Once destroyed, picked compares equal to null under Unity's object check, which
            // frees the weapon for another pickup.
            Object.Destroy(picked.gameObject);
        }
    }
}
