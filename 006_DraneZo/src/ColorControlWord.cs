/// <summary>
/// Holds a color index taken from a control word's argument, starting at -1 for unset, and passes
/// it to the context's image data only once it has been set.
/// </summary>
internal sealed class ColorControlWord : ValueBase3
{
	private int colorIndex = -1;

	public override string ControlWordName()
	{
		return StringTable5.Lookup(-844198158);
	}

	public int GetColorIndex()
	{
		return colorIndex;
	}

	public void SetColorIndex(int value)
	{
		colorIndex = value;
	}

	public override int ParseArgument(string text)
	{
		// Drops the first two characters and the last one, so a five-character text like ab12c
		// parses as 12.
		colorIndex = int.Parse(text.Substring(2, text.Length - 1 - 2));
		return 0;
	}

	public override void WriteTo(RenderContext2 context)
	{
		if (colorIndex > -1)
		{
			context.GetImageData().SetHeight(colorIndex);
		}
	}

	public override string ToString()
	{
		return ValueBase3.Prefix + StringTable5.Lookup(-844198152).Replace(StringTable5.Lookup(-844751025), colorIndex.ToString());
	}
}
