/// <summary>
/// The game's languages; the values index per-language lists, so they run from 0.
/// </summary>
public enum LanguageCode
{
	AR,
	EN
}
