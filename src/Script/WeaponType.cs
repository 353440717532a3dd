/*
 * A base weapon that only handles reloading; subclasses override Fire and call this version.
 */
using UnityEngine;
using System.Collections;

public enum ButtonType {
    Cross = 0,
    Square = 1,
    Triangle = 2,
    Circle = 4,
    Plane = 5
}

public class WeaponType : MonoBehaviour {
    public LayerMask layerMask;
    public float reloadTime = 3f;
    public float range = 3f;
    protected bool canFire = true;

    public virtual void Fire () {
        if (canFire) {
            // A reloadTime of 0 or less never blocks firing. Otherwise canFire stays false until
            // CoReload finishes.
            if (reloadTime > 0) {
                canFire = false;
                StartCoroutine(CoReload());
            }
        }
    }

    IEnumerator CoReload () {
        yield return new WaitForSeconds(reloadTime);
        canFire = true;
    }
}
