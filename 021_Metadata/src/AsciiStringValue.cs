/*
 * A string payload whose identifier is its source value; the encoding defaults to ASCII, and
 * subclasses can override it.
 */
using System.Text;
internal class AsciiStringValue : BinaryPayload<string>
{
	protected virtual Encoding GetEncoding()
	{
		return Encoding.ASCII;
	}

	public override ElementDataType GetDataType()
	{
		return ElementDataType.String;
	}

	public override string GetIdentifier()
	{
		return GetSourceValue();
	}
}
