/*
 * Sets the I2 Localization language two frames after Start. It uses StartLanguage when auto-detect
 * is off. Otherwise it uses the device language if the localization data has it, or falls back to
 * DefaultLanguage.
 */
using UnityEngine;
using System.Collections;

public class i2SetLangugage : MonoBehaviour
{
    public bool AutoDetect;
    public SystemLanguage DefaultLanguage = SystemLanguage.English;
    public SystemLanguage StartLanguage;
    void Start()
    {
        StartCoroutine(Localization());
    }

    IEnumerator Localization()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (!AutoDetect)
        {
            // Names come from SystemLanguage.ToString, for example English, so they must match the
            // language names in the localization data.
            var language = StartLanguage.ToString();
            if (I2.Loc.LocalizationManager.HasLanguage(language))
            {
                I2.Loc.LocalizationManager.CurrentLanguage = language;
            }
            else
            {
                // When the name is missing, the current language is left unchanged.
                Debug.LogError("No langugage: " + language);
            }

        }
        else
        {
            var systemLanguage = Application.systemLanguage;
            if (I2.Loc.LocalizationManager.HasLanguage(systemLanguage.ToString()))
            {
                I2.Loc.LocalizationManager.CurrentLanguage = systemLanguage.ToString();
            }
            else
            {
                // The default is assigned without a HasLanguage check.
                I2.Loc.LocalizationManager.CurrentLanguage = DefaultLanguage.ToString();
            }
        }
    }
}
