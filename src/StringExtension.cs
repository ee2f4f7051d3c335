/// <summary>
/// "text".Localized() looks the text up in the current language; unknown texts come back as they
/// are, so format placeholders survive.
/// </summary>
public static class StringExtension
{
    public static string Localized(this string text)
    {
        return LanguageSettings.GetString(text);
    }
}
