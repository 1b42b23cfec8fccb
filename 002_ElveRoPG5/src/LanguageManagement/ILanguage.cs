namespace ElveRo.PG5.LanguageManagement
{
    /// <summary>
    /// A window or control whose texts come from the language files; SetLanguage (re)applies the
    /// current language to it.
    /// </summary>
    public interface ILanguage
    {
        void SetLanguage();
    }
}
