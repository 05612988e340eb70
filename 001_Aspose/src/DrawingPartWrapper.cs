/*
 * Wraps a sheet result, a style value and a byte buffer as one writable item that serializes as a
 * DER sequence of those three in that order. The static factories reuse an existing wrapper or
 * build one from an Asn1Collection taken from an object, a source expression or another item. The
 * getters either return the fields or pass through to the sheet value.
 */
using System;

internal sealed partial class DrawingPartWrapper : WritableContent
{
	private readonly PartResult sheet;

	private readonly FunctionWrapper style;

	private readonly ByteBuffer4 content;

	/// <summary>
	/// A null input gives null, and an existing wrapper is returned as is instead of being rebuilt.
	/// </summary>
	public static DrawingPartWrapper Wrap(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is DrawingPartWrapper result)
		{
			return result;
		}
		return new DrawingPartWrapper(Asn1Collection.FromObject(obj));
	}

	public static DrawingPartWrapper WrapSource(CellRangeExpression source, bool isExplicit)
	{
		return new DrawingPartWrapper(Asn1Collection.FromStream(source, isExplicit));
	}

	/// <summary>
	/// Throws on a null item, and returns null when Asn1Collection.FromItem yields no collection.
	/// </summary>
	public static DrawingPartWrapper WrapOrNull(WritableContent item)
	{
		if (item == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301728530));
		}
		if (item is DrawingPartWrapper result)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(item);
		if (collection != null)
		{
			return new DrawingPartWrapper(collection);
		}
		return null;
	}

	/// <summary>
	/// Same as WrapSource, but goes through FromStreamOptional.
	/// </summary>
	public static DrawingPartWrapper WrapReadOnly(CellRangeExpression source, bool isExplicit)
	{
		return new DrawingPartWrapper(Asn1Collection.FromStreamOptional(source, isExplicit));
	}

	public PartResult GetSheet()
	{
		return sheet;
	}

	public CipherParameterHolder[] GetShapes()
	{
		return sheet.avbm();
	}

	public System.Collections.Generic.IEnumerable<CipherParameterHolder> EnumerateShapes()
	{
		return sheet.avbn();
	}

	public FunctionWrapper GetStyle()
	{
		return style;
	}

	public ByteBuffer4 GetContent()
	{
		return content;
	}

	/// <summary>
	/// Returns whatever atmp() gives for the buffer, fetched again on every call.
	/// </summary>
	public byte[] GetContentBytes()
	{
		return content.atmp();
	}

	public int GetIndex()
	{
		return sheet.avbg();
	}

	public ConfigDefaults GetLayout()
	{
		return sheet.avbj();
	}

	public Asn1Time GetPrimaryRef()
	{
		return sheet.avbk();
	}

	public Asn1Time GetSecondaryRef()
	{
		return sheet.avbl();
	}

	public OrderedKeyMap GetOwner()
	{
		return sheet.avbo();
	}

	public override BinaryObject Open()
	{
		return new DerSequence(new WritableContent[] { sheet, style, content });
	}
}
