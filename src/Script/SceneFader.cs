/*
 * Draws PiScene's transition. The fade images' alpha rises with the fade-in value and falls with
 * the fade-out value, and a loading logo window covers the whole change. Localized loading text
 * shows from the end of the fade-in until the black hold ends. Each override calls the base first
 * so that the state still advances.
 */
using UnityEngine;
using UnityEngine.UI;
public class SceneFader : PiScene {
    #region Disclosed
    /// <summary>
    /// The byte values 0, 1 and 2 are cast to scene build indexes, as LogicMM does with Play.
    /// </summary>
    public enum Scenes : byte { Preload, Mainmenu, Play };
    public GameObject windowLoadingLogo;
    public Image[] spriteFade;
    public Text textLoading;
    public string keyLoading = "LOADING";
    #endregion

    #region Private
    private bool _blackLock = false;
    #endregion

    #region Public
    // Functions
    // Behaviour
    protected override void FadeIn(float value) {
        base.FadeIn(value);

        if (!windowLoadingLogo.activeSelf)
            windowLoadingLogo.SetActive(true);

        for (int i = 0; i < spriteFade.Length; i++) {
            Color tempColor = spriteFade[i].color;
            tempColor.a = value;
            spriteFade[i].color = tempColor;
        }

        if (value >= 1f) {
            textLoading.text = PiLang.Localize(keyLoading);
            textLoading.enabled = true;

            _blackLock = true;
        }
    }

    protected override void Black(float value) {
        base.Black(value);

        if(_blackLock) {
            _blackLock = false;
        }

        if(value >= 1f)
          textLoading.enabled = false;
    }

    protected override void FadeOut(float value) {
        base.FadeOut(value);

        for (int i = 0; i < spriteFade.Length; i++) {
            Color tempColor = spriteFade[i].color;
            // Example: a value of 0.25 sets alpha to 0.75.
            tempColor.a = 1f - value;
            spriteFade[i].color = tempColor;
        }
    }

    protected override void White(float value) {
        base.White (value);

        if (windowLoadingLogo.activeSelf)
            windowLoadingLogo.SetActive(false);
    }
    #endregion
}
