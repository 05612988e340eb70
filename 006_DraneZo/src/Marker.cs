/// <summary>
/// Provides four fixed shared markers, each wrapping a text from the string table; ToString puts a
/// fixed prefix from the same table before that text.
/// </summary>
internal sealed class Marker
{
	public static Marker PrimaryTag = new Marker(StringTable5.Lookup(-844722508));

	public static Marker SecondaryTag = new Marker(StringTable5.Lookup(-844729775));

	public static Marker TertiaryTag = new Marker(StringTable5.Lookup(-844727532));

	public static Marker QuaternaryTag = new Marker(StringTable5.Lookup(-844711993));

	private string text;

	private Marker(string value)
	{
		text = value;
	}

	public string GetText()
	{
		return text;
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-843828535) + text;
	}
}
