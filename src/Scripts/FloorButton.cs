/*
 * Pressure plate that reacts only to colliders carrying a HeroController: it flags itself pressed,
 * fires an animator trigger and raises the static OnPress or OnRelease event, which every listener
 * receives for every button.
 */
using UnityEngine;

public class FloorButton : MonoBehaviour {

	public static System.Action<FloorButton, HeroController> OnPress;
	public static System.Action<FloorButton, HeroController> OnRelease;

	public ButtonType buttontype;
	public bool interactale = true;
	public Animator targetAnimator;
	public string keyPress= "on";
	public string keyRelease= "off";

	/// <summary>
	/// One flag, set on each hero entry and cleared on each hero exit.
	/// </summary>
	private bool _isPressed = false;
	public bool isPressed{
		get{
			return _isPressed;
		}
	}

	void OnTriggerEnter(Collider other){
		HeroController hero = other.gameObject.GetComponent<HeroController>();
		if(hero != null){
			_isPressed = true;
			if(targetAnimator != null)targetAnimator.SetTrigger(keyPress);
			if(OnPress != null)OnPress(this, hero);
		}
	}
	void OnTriggerExit(Collider other){
		HeroController hero = other.gameObject.GetComponent<HeroController>();
		if(hero != null){
			_isPressed = false;
			if (targetAnimator != null) targetAnimator.SetTrigger(keyRelease);
			if(OnRelease != null)OnRelease(this, hero);
		}
	}
}
