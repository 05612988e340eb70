/*
 * A FormattedValueBase whose only own behavior is returning a format template from the string
 * table; both constructors hand their arguments unchanged to the base, one from a byte buffer and
 * offset, the other from three integers and a string collection.
 */
using System.Collections.Specialized;

internal sealed class BinaryRecord10 : FormattedValueBase
{
	protected override string FormatTemplate()
	{
		return StringTable.GetString2(-231418644);
	}

	public BinaryRecord10(byte[] data, int offset, ShapeTextResolver resolver)
		: base(data, offset, resolver)
	{
	}

	public BinaryRecord10(int first, int second, int third, ShapeTextResolver resolver, StringCollection values)
		: base(first, second, third, resolver, values)
	{
	}
}
