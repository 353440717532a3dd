/*
 * Spins a target continuously around axis at speed degrees per second. tickType chooses whether it
 * turns the transform each frame or the rigidbody each physics step.
 */
using UnityEngine;

public enum TickType {
    Update = 0,
    FixedUpdate = 1
}

public class Rotator : MonoBehaviour {
    public TickType tickType;
	public Transform targetTransform;
    public Rigidbody targetRigidbody;

    public Vector3 axis = new Vector3(0, 1f, 0);

	public float speed = 90f;
    public bool startWithRndRotation = true;

	void Start () {
        if (startWithRndRotation) {
            // Each angle is scaled by the matching axis component, so the default axis (0,1,0)
            // randomizes only the yaw.
            Vector3 rndRotation = new Vector3(axis.x * UnityEngine.Random.Range(0f, 366f), axis.y * UnityEngine.Random.Range(0f, 360f), axis.z * UnityEngine.Random.Range(0f, 360f));
            targetTransform.eulerAngles = rndRotation;
        }
	}

	void Update () {
        if (tickType == TickType.Update) {
            targetTransform.Rotate(axis * speed * Time.deltaTime);
        }
	}

    void FixedUpdate () {
        if (tickType == TickType.FixedUpdate) {
            targetRigidbody.MoveRotation(targetRigidbody.rotation * Quaternion.Euler(axis * speed * Time.deltaTime));
        }
    }

    [ContextMenu("myOwn")]
    private void Fill() {
        targetTransform = GetComponent<Transform>();
        targetRigidbody = GetComponent<Rigidbody>();
    }
}
