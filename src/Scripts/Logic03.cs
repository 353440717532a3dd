/*
 * Advances progress once on setup; when a plane button is pressed while both buttons are held, it
 * hides rootLab and advances progress five times.
 */
using UnityEngine;

public class Logic03 : LogicBase {
	
	public FloorButton fButton1;
	public FloorButton fButton2;
	public GameObject rootLab;

	protected override void Initialize ()
	{
		base.Initialize ();
		FloorButton.OnPress+= WhenButtonPress;
		RightMove();
	}
	protected override void DeInitialize ()
	{
		base.DeInitialize ();
		FloorButton.OnPress-= WhenButtonPress;
	}
	void WhenButtonPress(FloorButton btn, HeroController hero){
		if(btn.buttontype == ButtonType.Plane)
		if(fButton1.isPressed && fButton2.isPressed){
			rootLab.SetActive(false);
			RightMove();		
			RightMove();		
			RightMove();		
			RightMove();		
			RightMove();		
		}		
	}
}
