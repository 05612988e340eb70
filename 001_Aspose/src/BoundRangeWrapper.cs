/*
 * Wraps three required parts (a tagged sequence, a function wrapper and a byte buffer) and encodes
 * them as a DER sequence in that order. The static factories return an existing wrapper unchanged.
 * Otherwise they build one from an Asn1Collection read from an object, an item or a stream. Most
 * getters simply forward to a call on the wrapped sequence, so read the target call to see what a
 * getter returns.
 */
using System;

internal sealed partial class BoundRangeWrapper : WritableContent
{
	private readonly TaggedSequence2 source;

	private readonly FunctionWrapper options;

	private readonly ByteBuffer4 keyValue;

	public BoundRangeWrapper(TaggedSequence2 c, FunctionWrapper e, ByteBuffer4 g)
	{
		// A null argument throws ArgumentNullException, so all three fields are non-null once
		// construction succeeds.
		source = c ?? throw new ArgumentNullException(StringTable.xjd(-301743456));
		options = e ?? throw new ArgumentNullException(StringTable.xjd(-301743459));
		keyValue = g ?? throw new ArgumentNullException(StringTable.xjd(-301743478));
	}

	/// <summary>
	/// Null yields null here rather than an exception, unlike FromItem, and an existing wrapper
	/// comes back as the same instance.
	/// </summary>
	public static BoundRangeWrapper FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		BoundRangeWrapper result;
		if ((result = obj as BoundRangeWrapper) != null)
		{
			return result;
		}
		return new BoundRangeWrapper(Asn1Collection.FromObject(obj));
	}

	public static BoundRangeWrapper FromStream(CellRangeExpression expression, bool explicitTag)
	{
		return new BoundRangeWrapper(Asn1Collection.FromStream(expression, explicitTag));
	}

	/// <summary>
	/// Throws on null, returns the same instance for an existing wrapper, and returns null when the
	/// item yields no collection.
	/// </summary>
	public static BoundRangeWrapper FromItem(WritableContent item)
	{
		if (item == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301743383));
		}
		BoundRangeWrapper result;
		if ((result = item as BoundRangeWrapper) != null)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(item);
		if (collection != null)
		{
			return new BoundRangeWrapper(collection);
		}
		return null;
	}

	public static BoundRangeWrapper FromStreamOptional(CellRangeExpression expression, bool explicitTag)
	{
		return new BoundRangeWrapper(Asn1Collection.FromStreamOptional(expression, explicitTag));
	}

	public TaggedSequence2 GetSource()
	{
		return source;
	}

	public int GetCount()
	{
		return source.GetVersionNumber();
	}

	public Asn1Integer GetFormat()
	{
		return source.GetSerialNumber();
	}

	public ConfigDefaults GetStyle()
	{
		return source.GetIssuer();
	}

	public CipherPair GetBorder()
	{
		return source.GetValidity();
	}

	public Asn1Time GetFillFront()
	{
		return source.GetNotBefore();
	}

	public Asn1Time GetFillBack()
	{
		return source.GetNotAfter();
	}

	public ConfigDefaults GetAlignment()
	{
		return source.GetSubject();
	}

	public ValueWrapper GetColor()
	{
		return source.GetSubjectPublicKeyInfo();
	}

	public ByteBuffer4 GetLeftKey()
	{
		return source.GetIssuerUniqueId();
	}

	public ByteBuffer4 GetRightKey()
	{
		return source.GetSubjectUniqueId();
	}

	public OrderedKeyMap GetProtection()
	{
		return source.GetExtensions();
	}

	public FunctionWrapper GetOptions()
	{
		return options;
	}

	public ByteBuffer4 GetKeyValue()
	{
		return keyValue;
	}

	public byte[] GetKeyBytes()
	{
		return keyValue.atmp();
	}

	/// <summary>
	/// Emits the three parts in field order: source, then options, then keyValue.
	/// </summary>
	public override BinaryObject Open()
	{
		return new DerSequence(new WritableContent[] { source, options, keyValue });
	}
}
