/*
 * Tints the statue's material green when any collider enters this trigger, and light grey when any
 * collider leaves.
 */
using UnityEngine;



public class Trails_enter : MonoBehaviour {

    public GameObject statueToDeform;


	void Start () {
	
	}
	

	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        statueToDeform.GetComponent<Renderer>().material.SetColor("_Color", Color.green);
    }

    void OnTriggerExit(Collider other)
    {
         statueToDeform.GetComponent<Renderer>().material.SetColor("_Color", new Color32(0xCC,0xCC,0xCC,0XFF));
    }



}
