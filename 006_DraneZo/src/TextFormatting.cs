using System.Runtime.CompilerServices;

internal sealed class TextFormatting : FactoryBase, ILocaleSettings
{
   private string language;

   [SpecialName]
	public string GetLanguage()
	{
		string result = language;
		return result;
	}

	[SpecialName]
	public void SetLanguage(string value)
	{
		language = value;
	}

	/// <summary>
	/// The same CultureHolder2 value is returned whatever language has been set.
	/// </summary>
	[SpecialName]
	public System.Globalization.CultureInfo GetCulture()
	{
		return CultureHolder2.evro;
	}

	/// <summary>
	/// The language starts as Environment.NewLine rather than null.
	/// </summary>
	public TextFormatting()
	{
		SetLanguage(System.Environment.NewLine);
	}
}
