/*
 * Moves this object from its starting position toward the target over time seconds; afterwards
 * Lerp clamps, so it stays on the target.
 */
using UnityEngine;

public class Lodka : MonoBehaviour {

	public Transform target;
	public Transform myTransform;
	private Vector3 start;
	public float time= 200f;
	private float cTime= 0f;


	void Start () {
		start = myTransform.position;
	}
	
	void Update () {
		myTransform.position = Vector3.Lerp(start, target.position, cTime/time);
		cTime+= Time.deltaTime;
	}
}
