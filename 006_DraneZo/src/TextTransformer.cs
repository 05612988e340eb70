/// <summary>
/// Converts text for particular languages. Create picks the converter: the Arabic check runs first,
/// so a language that matches both checks gets a TextDirectionConverter. Indic languages get an
/// IndicTransliterator, and any other language gets null, which callers must handle.
/// </summary>
internal abstract class TextTransformer
{
	public abstract string getNormalizeString(string text, bool highligth);

	public abstract string getNormalizeString(string text, bool highligth, DraneZo.Text.TextEditOptions.LanguageTransformation language);

	public static TextTransformer Create(string lang)
	{
		if (TextDirectionConverter.IsArabicText(lang))
		{
			return new TextDirectionConverter();
		}
		if (IndicTransliterator.IsSkippable(lang))
		{
			return new IndicTransliterator();
		}
		return null;
	}
}
