/*
 * One link in a chain of resolvers. ResolveFieldType returns this field's type when the field
 * accepts the node, otherwise defers to Next, and returns Unknown at the chain's end. SetNext
 * returns this so links can be chained.
 */
using System;
using System.Xml;

internal sealed class XmpFieldResolver : IXmpValue
{
	private readonly IXmpMetadataField field;

	private IXmpValue next;

	public XmpFieldResolver(IXmpMetadataField field)
	{
		if (field == null)
		{
			// A null field is rejected here, so later calls can rely on it being set.
			throw new ArgumentNullException(StringDecoder2.GetString(1581139471));
		}

		this.field = field;
	}

	public IXmpValue Next
	{
		get { return next; }
	}

	public IXmpValue SetNext(IXmpValue value)
	{
		next = value;
		return this;
	}

	public DraneZo.XmpFieldType ResolveFieldType(XmlNode node)
	{
		if (field != null && field.__n78bafaf0be4c72c93b4dde0b(node))
		{
			return field.FieldType();
		}

		if (Next != null)
		{
			return Next.ResolveFieldType(node);
		}

		return DraneZo.XmpFieldType.Unknown;
	}
}
