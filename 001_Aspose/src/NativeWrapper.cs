/*
 * Wraps an Asn1Collection as WritableContent, and Open returns that same collection. Wrappers come
 * from any object or from a CellRangeExpression stream; the read-only variant reads through
 * FromStreamOptional.
 */
# nullable disable

internal sealed class NativeWrapper : WritableContent
{
	private readonly Asn1Collection collection;

	private NativeWrapper(Asn1Collection items)
	{
		collection = items;
	}

	public static NativeWrapper FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		// An existing wrapper is returned as is, not wrapped again.
		NativeWrapper wrapper = obj as NativeWrapper;
		if (wrapper != null)
		{
			return wrapper;
		}
		return new NativeWrapper(Asn1Collection.FromObject(obj));
	}

	public static NativeWrapper FromSource(CellRangeExpression fw, bool done)
	{
		return new NativeWrapper(Asn1Collection.FromStream(fw, done));
	}

	public static NativeWrapper FromSourceReadOnly(CellRangeExpression fw, bool done)
	{
		return new NativeWrapper(Asn1Collection.FromStreamOptional(fw, done));
	}

	public override BinaryObject Open()
	{
		return collection;
	}
}
