/*
 * Parses a spacing value from a control word argument and, unlike the color and indent words,
 * returns that value from ParseArgument. Rendering hands the attached data to the font context's
 * glyph processing, and ToString appends the data after the formatted value.
 */
using System.Text;
internal sealed class SpacingControlWord : OperandBase2
{
	private int spacing;

	public override string ControlWordName()
	{
		return StringTable5.Lookup(-844201407);
	}

	public int GetValue()
	{
		return spacing;
	}

	public void SetValue(int value)
	{
		spacing = value;
	}

	public override int ParseArgument(string text)
	{
		string s = text.Substring(2, text.Length - 1 - 2);
		spacing = int.Parse(s);
		return spacing;
	}

	public override void WriteTo(RenderContext2 context)
	{
		context.GetFontContext().ProcessGlyphData(GetData());
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(ValueBase3.Prefix);
		stringBuilder.Append(StringTable5.Lookup(-844201385).Replace(StringTable5.Lookup(-844751025), spacing.ToString()));
		stringBuilder.Append(GetData());
		return stringBuilder.ToString();
	}
}
