using System.Runtime.CompilerServices;
using System.Text;

internal sealed class TextValue9 : NumberFormatterBase
{
	private string text;

	[SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.DecodeString(1580704161);
	}

	// Doc: Gets key value.
	// Returns: Key value.
	public string GetText()
	{
		return text;
	}

	// Doc: Sets value of the key.
	// Param: value: Key value.
	public void SetText(string value)
	{
		text = value;
	}

	public override int __nffe9dc188f2578eaab895e81(string dataSource)
	{
		text = dataSource.Substring(1);
		return 0;
	}

	public override void Accept(IGraphicsContext3 target)
	{
		Encoding defaultEncoding = ColorConverter.GetEncoding(text);
		target.SetEncoding(defaultEncoding, false);
	}

	public override string ToString()
	{
		return NumberFormatterBase.DefaultLabel + StringDecoder2.DecodeString(1580704161) + text;
	}
}
