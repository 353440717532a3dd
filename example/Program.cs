// The start of the game. It does the engine's part of a run (Assets.cs holds the prefabs and scenes) and the players':
// it loads the Preload scene, fades into the main menu, turns Russian on, walks the heroes onto the menu's targets,
// then through the lab level (both plates, then the exits) and back to the menu, printing what a player would see.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;

var shown = new Dictionary<string, string>();
void Show(string what, string text) {
    if (text != null && (!shown.TryGetValue(what, out var last) || last != text)) Console.WriteLine(text);
    shown[what] = text;
}

Assets.Install();
Assets.OnFrame = () => {
    var ui = Object.FindObjectOfType<InGameUI>();
    Show("dialog", ui && ui.rootDialog.activeSelf ? "  " + ui.dialogText.text.Replace("\n", "\n  ") : null);
    Show("progress", ui && ui.lvlProgress.value > 0f ? $"[progress {ui.lvlProgress.value:0.0}]" : null);
    var fader = Object.FindObjectOfType<SceneFader>();
    Show("loading", fader && fader.textLoading.enabled ? fader.textLoading.text : null);
    var music = Object.FindObjectOfType<MusicPlayer>();
    Show("music", music && music.aSource.isPlaying ? "(music: " + music.aSource.clip.name + ")" : null);
};
PiScene.OnLoadBegin += id => Console.WriteLine("== scene " + (SceneFader.Scenes)id);

Console.WriteLine("== scene " + SceneFader.Scenes.Preload);
SceneManager.LoadScene((int)SceneFader.Scenes.Preload);
Assets.Run(0.1f);
PiScene.Load((int)SceneFader.Scenes.Mainmenu, false);
Assets.Run(10f, () => Object.FindObjectOfType<LangMenu>() && !Assets.Loading);

Assets.Run(4f);
Console.WriteLine("(the player turns Ru on)");
Object.FindObjectOfType<LangMenu>().Ru.isOn = true;
Assets.Run(8f);
var menu = Object.FindObjectOfType<LogicMM>();
Assets.Run(30f, () => !menu, (menu.hero1.GetComponent<HeroController>(), menu.target1), (menu.hero2.GetComponent<HeroController>(), menu.target2));
Assets.Run(10f, () => !Assets.Loading);

var lab = (Logic03)LogicBase.instance;
Assets.Run(8f);
Assets.Run(30f, () => lab.iteration >= lab.rightIndicator.Length, (lab.hero1, lab.fButton1.transform), (lab.hero2, lab.fButton2.transform));
Assets.Run(30f, () => !lab, (lab.hero1, lab.despawnTransform1), (lab.hero2, lab.despawnTransform2));
Assets.Run(10f, () => !Assets.Loading);
Console.WriteLine("The level is won; the main menu is back.");
