using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests {
    /// <summary>Opens the scene and gives the dialog keys that it sent.</summary>
    static List<string> Dialogs(int scene) {
        var keys = new List<string>();
        Action<string> record = keys.Add;
        LogicBase.OnDialog += record;
        Game.Open(scene);
        LogicBase.OnDialog -= record;
        return keys;
    }

    /// <summary>How much a transform still faces the way it did, one second on (0 after a quarter turn).</summary>
    static float FacingAfterASecond(Transform t) {
        Vector3 before = t.rotation * Game.forward;
        Assets.Run(1f);
        Vector3 after = t.rotation * Game.forward;
        return before.x * after.x + before.z * after.z;
    }

    [Fact]
    public void Music_plays_its_clips_in_turn_and_goes_on_across_scene_loads() {
        Game.Open(0);
        var music = Object.FindObjectOfType<MusicPlayer>();
        Assert.Equal("Verona", music.aSource.clip.name);
        Assets.Run(12.1f);
        Assert.Equal("Balcony", music.aSource.clip.name);
        SceneManager.LoadScene(1);
        Assets.Run(9.1f);
        Assert.True(music && music.aSource.isPlaying);
        Assert.Equal("Verona", music.aSource.clip.name);
    }

    [Fact]
    public void A_level_spawns_the_heroes_sends_its_dialogs_and_after_its_right_moves_the_exits_win_it() {
        Assert.Equal(new[] { "W_lab", "R_lab" }, Dialogs(2));
        var logic = LogicBase.instance;
        Assert.Equal(logic.spawnHeroPoint1.position, logic.hero1.myTransform.position);
        Assert.Equal(logic.spawnHeroPoint2.position, logic.hero2.myTransform.position);

        for (int i = 1; i < 5; i++) logic.RightMove();
        Assert.All(logic.rightIndicator, indicator => Assert.True(indicator.activeSelf));
        Assert.False(logic.despawnEffect1.activeSelf);
        logic.RightMove();
        Assert.True(logic.despawnEffect1.activeSelf && logic.despawnEffect2.activeSelf);
        Engine.Step(Assets.Frame);
        Game.Points(logic.hero2.targetCircle, logic.despawnTransform2.position, logic.hero2.myTransform.position);

        Assets.Run(10f, () => !logic, (logic.hero1, logic.despawnTransform2), (logic.hero2, logic.despawnTransform1));
        Assert.NotNull(Object.FindObjectOfType<LogicMM>());
        Assets.Run(5f, () => !Assets.Loading);
    }

    [Fact]
    public void A_killed_hero_respawns_and_a_hero_out_of_lives_reloads_the_level_without_the_old_one() {
        Game.Open(2);
        var logic = LogicBase.instance;
        var hero = logic.hero1;
        Engine.axes["Vertical1"] = 1f;
        Assets.Run(0.5f);
        Engine.axes.Clear();

        logic.KillHero(hero);
        Assert.Equal(2, hero.lives);
        Assert.Equal(logic.spawnHeroPoint1.position, hero.myTransform.position);
        Assert.True(logic.spawnEffect1.activeSelf);
        Assert.False(hero.myCollider.enabled);
        Assets.Run(3.1f);
        Assert.False(logic.spawnEffect1.activeSelf);

        logic.KillHero(hero);
        logic.KillHero(hero);
        Assert.Equal(0f, Time.timeScale);
        Assets.Run(10f, () => LogicBase.instance && LogicBase.instance != logic && !Assets.Loading);
        Assert.Equal(3, LogicBase.instance.hero1.lives);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(FloorButton.OnPress.GetInvocationList(), handler => handler.Target == (object)logic);
    }

    [Fact]
    public void A_hazard_kills_a_hero_that_touches_it_as_trigger_or_as_collision() {
        Game.Open(3);
        var logic = (Logic01)LogicBase.instance;
        var pit = Object.FindObjectOfType<KillerObject>();
        Assets.Run(10f, () => logic.hero1.lives < 3, (logic.hero1, pit.transform));
        Assert.Equal(2, logic.hero1.lives);
        Assets.Run(20f, () => logic.hero2.lives < 3, (logic.hero2, logic.rockMovers[0].moveTransform));
        Assert.Equal(2, logic.hero2.lives);
    }

    [Fact]
    public void Level_1_puts_a_button_in_place_of_a_tile_of_each_half_and_both_pressed_take_the_next_step() {
        Game.Open(3);
        var logic = (Logic01)LogicBase.instance;
        GameObject tile1 = logic.offGO1, tile2 = logic.offGO2;
        FloorButton button1 = logic.onB1, button2 = logic.onB2;
        Assert.Contains(tile1, logic.levelMap.landHero1);
        Assert.Contains(tile2, logic.levelMap.landHero2);
        Assert.False(tile1.activeSelf || tile2.activeSelf);
        Assert.Equal(tile1.transform.position, button1.transform.position);
        Assert.Equal(ButtonType.Cross, button1.buttontype);
        Game.Points(logic.hero1.targetCircle, tile1.transform.position, logic.hero1.myTransform.position);

        Assets.Run(10f, () => logic.iteration == 1, (logic.hero1, button1.transform), (logic.hero2, button2.transform));
        Assert.True(tile1.activeSelf || tile1 == logic.offGO1);
        Assert.True(tile2.activeSelf || tile2 == logic.offGO2);
        Assert.False(button1 || button2);
        Assert.Equal(ButtonType.Circle, logic.onB1.buttontype);
        Assert.False(logic.offGO1.activeSelf);
    }

    [Fact]
    public void Level_2_freezes_a_walking_enemy_carries_it_to_the_drop_point_and_counts_it() {
        Game.Open(4);
        var logic = LogicBase.instance;
        var enemy = Object.FindObjectOfType<EnemyWalking>();
        var pick = (PickWeapon)logic.hero2.weapon;
        var shown = pick.show[0];
        Vector3 last = enemy.myTransform.position;
        bool walked = false;
        Assets.Run(20f, () => {
            Vector3 was = last;
            last = enemy.myTransform.position;
            walked |= was != last;
            return walked && was == last;
        });
        Assert.Contains(enemy.possibleMoves, tile => Vector3.Distance(tile.transform.position, last) < 0.1f);
        Assets.Run(0.8f);
        Assert.Equal(last, enemy.myTransform.position);

        Assets.Run(10f, () => Vector3.Distance(logic.hero1.myTransform.position, enemy.myTransform.position) < 2.5f, (logic.hero1, enemy.myTransform));
        Engine.buttons.Add("Fire1");
        Engine.Step(Assets.Frame);
        Engine.buttons.Clear();
        Assert.True(enemy.isFrozen && enemy.myFroze.activeSelf);
        Assert.False(enemy.myCollider.enabled);
        last = enemy.myTransform.position;
        Assets.Run(1f);
        Assert.Equal(last, enemy.myTransform.position);

        Engine.buttons.Add("Fire2");
        Engine.Step(Assets.Frame);
        Engine.buttons.Clear();
        Assert.Same(pick.pickParent, enemy.myTransform.parent);
        Assets.Run(10f, () => logic.iteration == 1, (logic.hero2, pick.loose));
        Assert.True(shown.activeSelf);
        Assert.False(enemy);
        Assert.True(logic.despawnEffect1.activeSelf);
    }

    [Fact]
    public void Level_3_opens_doors_by_their_own_button_only_and_both_plane_buttons_take_the_lab_away() {
        Game.Open(2);
        var logic = (Logic03)LogicBase.instance;
        var opener = Object.FindObjectOfType<DoorOpener>();
        Assert.True(logic.rightIndicator[0].activeSelf);
        Assert.False(logic.rightIndicator[1].activeSelf);

        Assets.Run(10f, () => opener.exact.isPressed, (logic.hero1, opener.exact.transform));
        Assert.False(opener.doors[0].activeSelf);
        Assert.Equal("on", opener.exact.targetAnimator.triggers.Last());
        Assets.Run(10f, () => !opener.exact.isPressed, (logic.hero1, logic.spawnHeroPoint1));
        Assert.True(opener.doors[0].activeSelf);
        Assert.Equal("off", opener.exact.targetAnimator.triggers.Last());

        Assets.Run(10f, () => !logic.rootLab.activeSelf, (logic.hero1, logic.fButton1.transform), (logic.hero2, logic.fButton2.transform));
        Assert.Equal(5, logic.iteration);
        Assert.True(logic.despawnEffect1.activeSelf);
        Assert.True(opener.doors[0].activeSelf);
    }

    [Fact]
    public void Level_4_is_won_by_the_first_with_all_its_coins_or_by_the_other_when_a_hero_is_out_of_lives() {
        Game.Open(5);
        var logic = LogicBase.instance;
        var coins = logic.hero2.GetComponent<CoinWeapon>().collectable.ToList();
        LogicFinal.isRomeo = true;
        Assets.Run(10f, () => !coins[0], (logic.hero2, coins[0].transform));
        Assert.Equal(1f, Time.timeScale);
        Assets.Run(10f, () => Time.timeScale == 0f, (logic.hero2, coins[1].transform));
        Assert.False(LogicFinal.isRomeo);
        Assets.Run(10f, () => Object.FindObjectOfType<LogicFinal>() && !Assets.Loading);

        Game.Open(5);
        logic = LogicBase.instance;
        for (int i = 0; i < 3; i++) logic.KillHero(logic.hero2);
        Assert.True(LogicFinal.isRomeo);
        Assert.Equal(0f, Time.timeScale);
        Assets.Run(10f, () => Object.FindObjectOfType<LogicFinal>() && !Assets.Loading);
    }

    [Fact]
    public void The_final_scene_shows_the_winner_and_plays_its_dialogs() {
        LogicFinal.isRomeo = true;
        Assert.Equal(new[] { "R_win" }, Dialogs(6));
        var final = Object.FindObjectOfType<LogicFinal>();
        Assert.True(final.died2.activeSelf && final.swim1.activeSelf);
        Assert.False(final.died1.activeSelf || final.swim2.activeSelf);

        LogicFinal.isRomeo = false;
        Assert.Equal(new[] { "J_win" }, Dialogs(6));
        final = Object.FindObjectOfType<LogicFinal>();
        Assert.True(final.died1.activeSelf && final.swim2.activeSelf);
        Assert.False(final.died2.activeSelf || final.swim1.activeSelf);
    }

    [Fact]
    public void The_main_menu_plays_its_dialogs_and_loads_the_level_when_both_heroes_reach_the_targets() {
        Assert.Equal(new[] { "W_menu", "J_menu", "R_menu" }, Dialogs(1));
        var menu = Object.FindObjectOfType<LogicMM>();
        Assets.Run(10f, () => !menu, (menu.hero1.GetComponent<HeroController>(), menu.target2), (menu.hero2.GetComponent<HeroController>(), menu.target1));
        Assert.NotNull(Object.FindObjectOfType<Logic03>());
        Assets.Run(5f, () => !Assets.Loading);
    }

    [Fact]
    public void The_in_game_ui_shows_dialogs_one_at_a_time_lives_and_progress() {
        Game.Open(2);
        var ui = Object.FindObjectOfType<InGameUI>();
        var logic = LogicBase.instance;
        Assert.True(ui.rootDialog.activeSelf);
        Assert.Equal(PiLang.Localize("W_lab"), ui.dialogText.text);
        Assert.True(ui.imgWilliam.enabled);
        Assert.False(ui.imgRomeo.enabled || ui.imgJuliet.enabled);
        Assets.Run(3.1f);
        Assert.False(ui.rootDialog.activeSelf);
        Assets.Run(1f);
        Assert.Equal(PiLang.Localize("R_lab"), ui.dialogText.text);
        Assert.True(ui.imgRomeo.enabled);
        Assert.False(ui.imgWilliam.enabled);

        var icon = ui.livesHero1[0];
        logic.KillHero(logic.hero1);
        Engine.Step(Assets.Frame);
        Assert.False(icon);
        Assert.Equal(2, ui.livesHero1.Count);
        Assert.Equal(3, ui.livesHero2.Count);
        logic.RightMove();
        Assert.Equal(0.2f, ui.lvlProgress.value);
    }

    [Fact]
    public void Editor_commands_fill_and_clear_the_map_give_an_enemy_its_moves_and_a_rotator_its_own_parts() {
        Game.Open(4);
        var map = Object.FindObjectOfType<LevelMap>();
        var old = map.createdLand[0];
        Engine.Command(map, "Take Clear");
        Assert.False(old);
        Assert.Empty(map.createdLand);
        Assert.Empty(map.landHero1);
        Engine.Command(map, "Take Fill");
        Assert.Equal(12, map.createdLand.Count);
        Assert.Equal(map.createdLand.Take(6), map.landHero1);
        Assert.Equal(map.createdLand.Skip(6), map.landHero2);
        Vector3 place = map.createdLand[3].transform.position - map.transform.position;
        Assert.Equal(new Vector3(2f, place.y, 2f), place);
        Assert.InRange(place.y, -0.1f, 0.1f);

        var enemy = Object.FindObjectOfType<EnemyWalking>();
        Engine.Command(enemy, "fill2");
        Assert.Same(map.landHero2, enemy.possibleMoves);
        Engine.Command(enemy, "fill1");
        Assert.Same(map.landHero1, enemy.possibleMoves);

        Game.Open(3);
        var rotator = Object.FindObjectOfType<Rotator>();
        rotator.targetTransform = null;
        rotator.targetRigidbody = null;
        Engine.Command(rotator, "myOwn");
        Assert.Same(rotator.transform, rotator.targetTransform);
        Assert.Same(rotator.GetComponent<Rigidbody>(), rotator.targetRigidbody);
    }

    [Fact]
    public void Scenery_the_boat_glides_and_the_water_waves() {
        Game.Open(6);
        var boat = Object.FindObjectOfType<Lodka>();
        Assets.Run(5f);
        Assert.InRange(boat.transform.position.z, 9.8f, 10.2f);
        var water = Object.FindObjectOfType<SinWater>();
        var vertices = water.GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(Mathf.Sin(Time.time) * 0.5f, vertices[1].y, 4);
        Assert.Equal(-vertices[1].y, vertices[0].y);
        Assert.Equal(Mathf.Sin(Time.time * 0.1f) * 0.1f, water.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 4);
    }

    [Fact]
    public void Scenery_rotators_turn_the_trail_lights_the_statue_and_the_rock_moves_over_and_over() {
        Game.Open(1);
        Assert.Equal(0f, FacingAfterASecond(Object.FindObjectOfType<Rotator>().transform), 2);
        var trail = Object.FindObjectOfType<Trails_enter>();
        var statue = trail.statueToDeform.GetComponent<Renderer>().material;
        var hero = Object.FindObjectOfType<HeroController>();
        Assets.Run(5f, () => statue.GetColor("_Color").r == 0f, (hero, trail.transform));
        Assert.Equal(Color.green, statue.GetColor("_Color"));
        Assets.Run(3f, null, (hero, Object.FindObjectOfType<LogicMM>().target1));
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f), statue.GetColor("_Color"));

        Game.Open(3);
        var mover = ((Logic01)LogicBase.instance).rockMovers[0];
        Vector3 start = mover.moveTransform.position;
        Assets.Run(0.9f);
        Assert.Equal(start, mover.moveTransform.position);
        Assets.Run(1.6f);
        Assert.InRange(mover.moveTransform.position.x, -0.5f, 0.5f);
        Assets.Run(1.6f);
        Assert.Equal(mover.finish.position, mover.moveTransform.position);
        Assets.Run(1.5f);
        Assert.True(mover.moveTransform.position.x < 0f);
        Assert.Equal(0f, FacingAfterASecond(mover.moveTransform), 2);
    }
}
