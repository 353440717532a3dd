using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StartTests {
    [Fact]
    public void Localization_reads_the_language_files_switches_and_saves_the_choice() {
        Assets.Install();
        PiLang.SetLanguage(SystemLanguage.Russian);
        Assert.Equal(SystemLanguage.Russian, PiLang.GetCurrentLanguage());
        Assert.Equal((int)SystemLanguage.Russian, PlayerPrefs.GetInt("PiLang", -1));
        Assert.Equal("Загрузка...", PiLang.Localize("LOADING"));

        PiLang.SetLanguage(SystemLanguage.English);
        Assert.Equal("Loading...", PiLang.Localize("LOADING"));
        Assert.Equal("William: Two households, both alike in dignity...\nCome, lovers, to your places.", PiLang.Localize("W_menu"));
        Assert.Equal((int)SystemLanguage.English, PlayerPrefs.GetInt("PiLang", -1));
    }

    [Fact]
    public void An_unknown_key_gives_the_key_back() {
        Assets.Install();
        Assert.Equal("NO_SUCH_KEY", PiLang.Localize("NO_SUCH_KEY"));
    }

    [Fact]
    public void The_language_menu_shows_and_switches_the_language() {
        Assets.Install();
        PiLang.SetLanguage(SystemLanguage.English);
        Game.Open(1);
        var menu = Object.FindObjectOfType<LangMenu>();
        Assert.True(menu.En.isOn);
        Assert.False(menu.Ru.isOn);

        int changes = 0;
        System.Action changed = () => changes++;
        PiLang.OnLangChanged += changed;
        menu.Ru.isOn = true;
        PiLang.OnLangChanged -= changed;
        Assert.Equal(SystemLanguage.Russian, PiLang.GetCurrentLanguage());
        Assert.Equal(1, changes);
        menu.En.isOn = false;
        menu.En.isOn = true;
        Assert.Equal(SystemLanguage.English, PiLang.GetCurrentLanguage());
    }

    [Fact]
    public void A_scene_change_fades_out_loads_and_fades_in_while_time_stands_still() {
        Game.Open(1);
        int begun = -1, ended = 0;
        Action<int> onBegin = id => begun = id;
        Action onEnd = () => ended++;
        PiScene.OnLoadBegin += onBegin;
        PiScene.OnLoadEnd += onEnd;
        Time.timeScale = 0f;

        PiScene.Load(2, false);
        var fader = Object.FindObjectOfType<SceneFader>();
        Engine.Step(Assets.Frame);
        Assert.True(fader.windowLoadingLogo.activeSelf);
        Assert.InRange(fader.spriteFade[0].color.a, 0.01f, 0.99f);
        Assert.False(fader.textLoading.enabled);

        Assets.Run(2f, () => begun >= 0);
        Assert.Equal(2, begun);
        Assert.Equal(1f, fader.spriteFade[0].color.a);
        Assert.True(fader.textLoading.enabled);
        Assert.Equal(PiLang.Localize("LOADING"), fader.textLoading.text);

        Assets.Run(5f, () => ended > 0);
        PiScene.OnLoadBegin -= onBegin;
        PiScene.OnLoadEnd -= onEnd;
        Assert.NotNull(Object.FindObjectOfType<Logic03>());
        Assert.False(fader.windowLoadingLogo.activeSelf);
        Assert.Equal(0f, fader.spriteFade[0].color.a);
        Assert.False(fader.textLoading.enabled);
    }

    [Fact]
    public void A_load_while_one_runs_is_ignored() {
        Game.Open(1);
        PiScene.Load(2, true);
        PiScene.Load(6, false);
        Assets.Run(10f, () => Object.FindObjectOfType<LogicBase>() && !Assets.Loading);
        Assert.Null(Object.FindObjectOfType<LogicFinal>());
        Assert.NotNull(Object.FindObjectOfType<Logic03>());
    }
}
