/// <summary>
/// A parse exception that carries a label and a text, both public and writable fields; ToString
/// places the two between three table strings.
/// </summary>
internal sealed class NamedPair : ParseException
{
	public string Label;
	public string Text;

	public NamedPair(IBufferCursor cursor, string label, string text) : base(cursor)
	{
		Label = label;
		Text = text;
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-844753135) + Label + StringTable5.Lookup(-844753103) + Text + StringTable5.Lookup(-844753096);
	}
}
