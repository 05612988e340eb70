/*
 * A content stream writer that reports its resource category as XObject.
 */
#nullable enable

internal class XObjectContentWriter : ContentStreamWriter4
{
	internal override ResourceKind GetCategory()
	{
		return ResourceKind.XObject;
	}
}
