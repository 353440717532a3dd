/*
 * Hides a set of door objects while one specific floor button is held and shows them again on
 * release, listening to the static events shared by all buttons.
 */
using UnityEngine;

public class DoorOpener : MonoBehaviour {

	public ButtonType buttonType;
	public GameObject[] doors;
	public FloorButton exact;

	void OnEnable () {
		FloorButton.OnPress+= WhenPress;
		FloorButton.OnRelease+= WhenRelease;
	}
	void OnDisable () {
		FloorButton.OnPress-= WhenPress;
		FloorButton.OnRelease-= WhenRelease;
	}

	void WhenPress (FloorButton btn, HeroController hero) {
		// Both the button type and the exact instance must match, so other buttons of the same
		// type are ignored.
		if(btn.buttontype == buttonType)
		if(btn == exact){
			for (int i = 0; i < doors.Length; i++) {
				doors[i].SetActive(false);
			}
		}
	}
	void WhenRelease (FloorButton btn, HeroController hero) {
		if(btn.buttontype == buttonType)
		if(btn == exact){
			for (int i = 0; i < doors.Length; i++) {
				doors[i].SetActive(true);
			}
		}
	}
}
