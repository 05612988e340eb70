/*
 * Reuses the ASCII string value handling but tags elements as Unicode strings encoded as UTF-8.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class UnicodeStringCodec : AsciiStringValue
{
	[SpecialName]
	public override ElementDataType GetDataType()
	{
		return ElementDataType.UnicodeString;
	}

	[SpecialName]
	protected override Encoding GetEncoding()
	{
		return Encoding.UTF8;
	}
}
