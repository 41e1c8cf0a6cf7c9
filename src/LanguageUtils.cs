using UnityEngine;

/// <summary>
/// The device language as a two-letter code.
/// </summary>
public static class LanguageUtils
{
    public static string Get2LetterISOCodeFromSystemLanguage()
    {
        return Application.systemLanguage == SystemLanguage.Vietnamese ? "VI" : "EN";
    }
}
