/// <summary>
/// Integer value that sets the graphics line width when written. It parses its number from text
/// between fixed delimiters and prints it through a template after a shared prefix.
/// </summary>
internal sealed class IntegerValue3 : ValueBase3
{
	private int value;

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable5.Lookup(-844201052);
	}

	public int GetValue()
	{
		return value;
	}

	public void SetValue(int newValue)
	{
		value = newValue;
	}

	public override int ParseText(string text)
	{
		// Keeps length minus 3 characters from index 2, so "ab12c" gives "12". Text shorter than 3
		// characters or non-numeric content throws.
		string arg = text.Substring(2, text.Length - 1 - 2);
		value = int.Parse(arg);
		return 0;
	}

	public override void WriteTo(RenderContext2 context)
	{
		IGraphicsState2 state = context.GetGraphicsState();
		state.SetLineWidth(value);
	}

	public override string ToString()
	{
		string text = ValueBase3.Prefix;
		string text2 = StringTable5.Lookup(-844201046);
		string old = StringTable5.Lookup(-844751025);
		return text + text2.Replace(old, value.ToString());
	}
}
