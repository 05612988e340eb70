/// <summary>
/// CssProperty keywords with shared Auto and None instances; each factory makes a new auto or none
/// instance, forwards to SetValue or GetByName, and yields null when that result is not a
/// KeywordValue.
/// </summary>
internal sealed class KeywordValue : CssProperty
{
	private KeywordValue(string name)
		: base(name, string.Empty)
	{
	}

	public static readonly KeywordValue Auto = new KeywordValue("auto");

	public static readonly KeywordValue None = new KeywordValue("none");

	internal static KeywordValue FromIntegerAuto(int value)
	{
		return new KeywordValue("auto").SetValue(value) as KeywordValue;
	}

	internal static KeywordValue FromText(string text)
	{
		return new KeywordValue("auto").GetByName(text) as KeywordValue;
	}

	internal static KeywordValue FromIntegerNone(int value)
	{
		return new KeywordValue("none").SetValue(value) as KeywordValue;
	}
}
