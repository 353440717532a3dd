/*
 * Ends the level when coins are collected or a hero runs out of lives: DoneCollect records whether
 * hero1 won, stops time and loads the next level.
 */
using UnityEngine;

public class Logic04 : LogicBase {

	public void DoneCollect(HeroController hero){
		LogicFinal.isRomeo = hero == hero1;
		Time.timeScale = 0f;
		PiScene.Load(nextLevelID,false);
	}
	
	
	public override void KillHero (HeroController hero)
	{
		if(hero == hero1)
		{
			hero1.lives--;
			hero1.myTransform.position = spawnHeroPoint1.position;
			StartCoroutine(CoOnTimer(spawnEffect1));
			if(hero1.lives > 0)hero1.Spawn();
		}else if(hero == hero2){
			hero2.lives--;
			hero2.myTransform.position = spawnHeroPoint2.position;
			StartCoroutine(CoOnTimer(spawnEffect2));
			if(hero2.lives > 0)hero2.Spawn();
		}	
		if(OnHeroDie != null)OnHeroDie(hero);
		// Checks hero1 first, so when both are out of lives hero2 is recorded as the winner.
		if(hero1.lives < 1){		
			DoneCollect(hero2);
		}else if(hero2.lives < 1){   
			DoneCollect(hero1);
		}
	}
}
