/*
 * A FormattedValueBase built either from bytes at an offset or from three integers with a string
 * collection; it supplies one fixed template.
 */
using System.Collections.Specialized;

internal sealed class ResourceRecord : FormattedValueBase
{
	public ResourceRecord(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver)
	{
	}

	public ResourceRecord(int first, int second, int third, ShapeTextResolver resolver, StringCollection values) : base(first, second, third, resolver, values)
	{
	}

	protected override string FormatTemplate()
	{
		return StringTable.GetString2(-231457152);
	}
}
