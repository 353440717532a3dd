/*
 * Drives one hero: Update reads the configured input axes and fires the weapon while the fire
 * button is held, FixedUpdate moves and turns the body from that stored input, and Spawn gives a
 * blinking period without collisions.
 */
using UnityEngine;
using System.Collections;

public class HeroController : MonoBehaviour {

	public string keyIVertical = "Vertical";
	public string keyIHorizontal = "Horizontal";
	public string keyIFire= "Fire1";
	public GameObject prefabBullet;
	public WeaponType weapon;
	public int lives = 3;

	public Collider myCollider;
	public Transform myTransform;
	public Rigidbody myRigidBody;
	public Renderer myRenderer;

	public bool enableControll= true;
	public Transform targetCircle;
	private Transform targetFollow;

	//Walk
	public float walkSpeed = 1f;
	private float iptHorizontal = 0f;
	private float iptVertical = 0f;
	private bool iptFire = false;

	private float invTime = 4f;
	public void Spawn(){
		StartCoroutine(CoInvSpawn());
	}
	IEnumerator CoInvSpawn(){
		myCollider.enabled = false;
		float t = 0f;
		Color color;
		while(t < invTime){
			color = Color.white;
			// Alpha is (t*4) mod 2 clamped to 0..1, so each half second it fades in over 0.25 s
			// and stays opaque for 0.25 s; at t = 0.6 it is 0.4.
			color.a = Mathf.Clamp01((t*invTime)%2f);
			myRenderer.material.SetColor("_Color", color);
			t+= Time.deltaTime;
			yield return null;
		}
		myRenderer.material.SetColor("_Color", Color.white);
		myCollider.enabled = true;
	}
	public void SetFollow(Transform target){
		targetFollow = target;
	}
	void Update(){
		// With control off, the stored input keeps its last values, and FixedUpdate still uses
		// them.
		if(enableControll){						
			iptHorizontal = Input.GetAxis (keyIHorizontal);
			iptVertical = Input.GetAxis (keyIVertical);
			iptFire = Input.GetButton (keyIFire);					
			if(iptFire){
				MakeFire();
			}
		}
	}
	void FixedUpdate(){
		myRigidBody.velocity = Vector3.zero;
		Vector3 targetPos = myTransform.position;	
		Vector3 dir = new Vector3(iptHorizontal, 0f, iptVertical);
		targetPos += dir.normalized*walkSpeed*Time.deltaTime;
		if( dir != Vector3.zero){
			Quaternion rot = Quaternion.LookRotation (dir.normalized, Vector3.up);
			myTransform.rotation = rot;
		}
			
		myTransform.position = targetPos;
		myRigidBody.MovePosition(targetPos);
	
		// The circle sits on the hero and faces along the horizontal line from the follow target
		// to the hero; without a target it is hidden.
		if(targetFollow != null){
			dir = myTransform.position - targetFollow.position;
			dir.y = 0f;
			Quaternion rotCircle = Quaternion.LookRotation(dir);
			targetCircle.position = myTransform.position;
			targetCircle.rotation = rotCircle;
		}else{
			if(targetCircle != null)if(targetCircle.gameObject.activeSelf)targetCircle.gameObject.SetActive(false);
		}
	}

	void MakeFire(){	
		if(weapon != null)weapon.Fire();
	}
}
