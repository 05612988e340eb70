/*
 * Collects decoded symbols as ASCII text. Each symbol the base node appends becomes one character
 * in a buffer, and Finish publishes the buffer as the string GetText returns.
 */
using System.Text;

internal sealed class AsciiTextSink2 : BaseNode
{
	private string text;

	private StringBuilder buffer;

	public AsciiTextSink2(EncoderOptions options, BaseNode next)
		: base(options, next)
	{
		SetFlag(true);
		// No prefixes are recognised, and the three terminator sequences are the ASCII bytes of
		// looked-up strings.
		Prefixes = new byte[0][];
		Terminators = new byte[3][]
		{
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844702103)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753817)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753847))
		};
		buffer = new StringBuilder();
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public override void Reset()
	{
		text = null;
		buffer = new StringBuilder();
		base.Reset();
	}

	protected override bool TryReadBytes(int position, out byte[] bytes, out int next)
	{
		// Consumes nothing: the position stays unchanged, and success is reported with an empty
		// byte array.
		next = position;
		bytes = new byte[0];
		return true;
	}

	protected override void AppendSymbol(int index)
	{
		buffer.Append(Encoding.ASCII.GetString(new byte[1] { Symbols[index] }));
		base.AppendSymbol(index);
	}

	protected override void Finish()
	{
		text = buffer.ToString();
		base.Finish();
	}
}
