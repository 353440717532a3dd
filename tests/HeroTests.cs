using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HeroTests {
    [Fact]
    public void Hero_walks_turns_fires_and_respawns() {
        Engine.scenes.Add(() => {
            var go = new GameObject("Hero");
            var hero = go.AddComponent<HeroController>();
            hero.myTransform = go.transform;
            hero.myCollider = go.AddComponent<Collider>();
            hero.myRigidBody = go.AddComponent<Rigidbody>();
            hero.myRenderer = go.AddComponent<Renderer>();
            hero.targetCircle = new GameObject("Circle").transform;
            var weapon = go.AddComponent<FreezWeapon>();
            weapon.pEmmiter = go.AddComponent<ParticleSystem>();
            hero.weapon = weapon;
            hero.walkSpeed = 4f;
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene(Engine.scenes.Count - 1);
        Engine.Step(0.02f);
        var h = Object.FindObjectOfType<HeroController>();
        Engine.axes["Horizontal"] = 1f;
        for (int i = 0; i < 50; i++) Engine.Step(0.02f);
        Engine.axes.Clear();
        Assert.InRange(h.myTransform.position.x, 3.9f, 4f);
        var fwd = h.myTransform.rotation * new Vector3(0, 0, 1);
        Assert.Equal(1f, fwd.x, 3);
        Engine.buttons.Add("Fire1");
        for (int i = 0; i < 100; i++) Engine.Step(0.02f);
        Assert.Equal(1, ((FreezWeapon)h.weapon).pEmmiter.particleCount);
        for (int i = 0; i < 60; i++) Engine.Step(0.02f);
        Assert.Equal(2, ((FreezWeapon)h.weapon).pEmmiter.particleCount);
        Engine.buttons.Clear();
        Assert.False(h.targetCircle.gameObject.activeSelf);
        var target = new GameObject("T").transform;
        target.position = new Vector3(4, 0, -5);
        h.SetFollow(target);
        Engine.Step(0.02f);
        var c = h.targetCircle.rotation * new Vector3(0, 0, 1);
        Assert.Equal(1f, c.z, 3);
        Assert.Equal(h.myTransform.position, h.targetCircle.position);
        h.Spawn();
        Assert.False(h.myCollider.enabled);
        for (int i = 0; i < 190; i++) Engine.Step(0.02f);
        Assert.False(h.myCollider.enabled);
        for (int i = 0; i < 20; i++) Engine.Step(0.02f);
        Assert.True(h.myCollider.enabled);
    }
}
