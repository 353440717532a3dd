/*
 * Links two UI toggles to the PiLang language setting: Awake initializes PiLang, Start turns on
 * the toggle matching the current language, and while the menu is enabled, turning a toggle on
 * sets that language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangMenu : MonoBehaviour
{

    public Toggle En;
    public Toggle Ru;

    // Use this for initialization
    void Awake()
    {
        PiLang.Initialize();
    }
    void Start()
    {
        // Any language other than English turns the Ru toggle on.
        if (PiLang.GetCurrentLanguage() == SystemLanguage.English)
        {
            En.isOn = true;
        }
        else
        {
            Ru.isOn = true;
        }
    }

    void OnEnable()
    {
        En.onValueChanged.AddListener(WhenEn);
        Ru.onValueChanged.AddListener(WhenRu);
    }

    void OnDisable()
    {
        En.onValueChanged.RemoveListener(WhenEn);
        Ru.onValueChanged.RemoveListener(WhenRu);
    }

    void WhenEn(bool on)
    {
        // Turning a toggle off does not change the language.
        if (on)
        {
            PiLang.SetLanguage(SystemLanguage.English); // - это тот язык, который будет установлен 
        }
    }

    void WhenRu(bool on)
    {
        if (on)
        {
            PiLang.SetLanguage(SystemLanguage.Russian); // - это тот язык, который будет установлен 
        }
    }
}
