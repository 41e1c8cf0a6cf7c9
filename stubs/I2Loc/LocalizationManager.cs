// Stand-in for I2 Localization's LocalizationManager (I2.Loc): only holds the current language.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; }
    }
}
