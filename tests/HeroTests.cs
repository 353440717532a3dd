using UnityEngine;
using Xunit;

public class HeroTests {
    [Fact]
    public void A_hero_walks_turns_fires_with_reload_points_its_circle_and_respawns() {
        Game.Open(4);
        var logic = LogicBase.instance;
        var hero = logic.hero1;
        var emitter = ((FreezWeapon)hero.weapon).pEmmiter;

        Engine.axes["Horizontal1"] = 1f;
        Assets.Run(1f);
        Engine.axes.Clear();
        Assert.InRange(hero.myTransform.position.x - logic.spawnHeroPoint1.position.x, 3.9f, 4f);
        Assert.Equal(new Vector3(1f, 0f, 0f), hero.myTransform.rotation * Game.forward);
        Assert.False(hero.targetCircle.gameObject.activeSelf);

        Engine.buttons.Add("Fire1");
        Assets.Run(2.9f);
        Assert.Equal(1, emitter.particleCount);
        Assets.Run(0.2f);
        Assert.Equal(2, emitter.particleCount);
        Engine.buttons.Clear();

        hero.SetFollow(logic.despawnTransform1);
        Engine.Step(Assets.Frame);
        Assert.Equal(hero.myTransform.position, hero.targetCircle.position);
        Game.Points(hero.targetCircle, logic.despawnTransform1.position, hero.myTransform.position);

        hero.Spawn();
        Assert.False(hero.myCollider.enabled);
        Assets.Run(0.1f);
        Assert.True(hero.myRenderer.material.GetColor("_Color").a < 1f);
        Assets.Run(3.8f);
        Assert.False(hero.myCollider.enabled);
        Assets.Run(0.2f);
        Assert.True(hero.myCollider.enabled);
    }
}
