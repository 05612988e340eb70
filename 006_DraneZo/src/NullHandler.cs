/*
 * Number formatter for a null value: parsing any text yields 0, and Accept writes a null through
 * the context's writer.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
internal sealed class NullHandler : NumberFormatterBase
{
	[SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1580396083);
	}

	public override int ParseValue(string text)
	{
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		context.GetWriter().WriteNull();
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1581196489);
	}
}
