/*
 * Pairs an object identifier with content, and serializes them as a DER sequence holding the
 * identifier followed by the content under context tag 0. Both constructors reject a null part.
 * The factories return null for null input, reuse an existing pair, or build one from an
 * Asn1Collection taken from an object or a source expression.
 */
using System;

internal sealed partial class ProtectedDataPair : WritableContent
{
	private readonly ObjectIdentifier primary;

	private readonly WritableContent secondary;

	public ProtectedDataPair(ObjectIdentifier identifier, BinaryObject content)
	{
		// Each argument is checked separately, so the exception names the part that was missing.
		primary = identifier ?? throw new ArgumentNullException(StringTable.xjd(-301966430));
		secondary = content ?? throw new ArgumentNullException(StringTable.xjd(-301966433));
	}

	public ProtectedDataPair(ObjectIdentifier identifier, WritableContent content)
	{
		primary = identifier ?? throw new ArgumentNullException(StringTable.xjd(-301966444));
		secondary = content ?? throw new ArgumentNullException(StringTable.xjd(-301966463));
	}

	public static ProtectedDataPair Wrap(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is ProtectedDataPair result)
		{
			return result;
		}
		return new ProtectedDataPair(Asn1Collection.FromObject(obj));
	}

	public static ProtectedDataPair WrapSource(CellRangeExpression source, bool isExplicit)
	{
		return new ProtectedDataPair(Asn1Collection.FromStream(source, isExplicit));
	}

	public static ProtectedDataPair WrapReadOnly(CellRangeExpression source, bool isExplicit)
	{
		return new ProtectedDataPair(Asn1Collection.FromStreamOptional(source, isExplicit));
	}

	public ObjectIdentifier GetPrimary()
	{
		return primary;
	}

	/// <summary>
	/// Calls Open on the content every time, rather than returning a cached encoding.
	/// </summary>
	public BinaryObject GetSecondaryCompound()
	{
		return secondary.Open();
	}

	public WritableContent GetSecondary()
	{
		return secondary;
	}

	public override BinaryObject Open()
	{
		// Tag 0 wraps the content, while the identifier stays untagged.
		return new DerSequence(primary, new TaggedObject(0, secondary));
	}
}
