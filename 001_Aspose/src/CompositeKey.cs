/*
 * Pairs a required inner element with three optional companion values and encodes all four as a
 * DER sequence when Open is called. The static factories accept an arbitrary object, a
 * WritableContent source or an expression stream. Each returns an existing CompositeKey unchanged
 * and otherwise builds one from an Asn1Collection.
 */
using System;

internal sealed partial class CompositeKey : WritableContent
{
	/// <summary>
	/// Only inner is checked for null; context, options and scope may each be null.
	/// </summary>
	public CompositeKey(amz inner, ByteString context, GroupInfo options, ValueWrapper3 scope)
	{
		if (inner == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301988894));
		}
		this.inner = inner;
		this.context = context;
		this.options = options;
		this.scope = scope;
	}

	/// <summary>
	/// Null input yields null rather than an exception, unlike FromSource.
	/// </summary>
	public static CompositeKey FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		CompositeKey key = obj as CompositeKey;
		if (key != null)
		{
			return key;
		}
		return new CompositeKey(Asn1Collection.FromObject(obj));
	}

	public static CompositeKey Wrap(CellRangeExpression expression, bool explicitly)
	{
		return new CompositeKey(Asn1Collection.FromStream(expression, explicitly));
	}

	/// <summary>
	/// Throws on null input, and returns null when Asn1Collection.FromItem yields no collection.
	/// </summary>
	public static CompositeKey FromSource(WritableContent source)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301988927));
		}
		CompositeKey key = source as CompositeKey;
		if (key != null)
		{
			return key;
		}
		Asn1Collection collection = Asn1Collection.FromItem(source);
		if (collection != null)
		{
			return new CompositeKey(collection);
		}
		return null;
	}

	public static CompositeKey CreateRaw(CellRangeExpression expression, bool explicitly)
	{
		return new CompositeKey(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public bool CanProcess()
	{
		return this.inner.upk();
	}

	public ByteString GetContext()
	{
		return this.context;
	}

	public GroupInfo GetOptions()
	{
		return this.options;
	}

	public ValueWrapper3 GetScope()
	{
		return this.scope;
	}

	public override BinaryObject Open()
	{
		// Capacity 4 matches the inner element plus the three companion values, which are added in
		// that fixed order.
		Asn1Vector vector = new Asn1Vector(4);
		vector.aguv((WritableContent)this.inner);
		vector.agux(new WritableContent[] { this.context, this.options, this.scope });
		return new DerSequence(vector);
	}

	private readonly amz inner;

	private readonly ByteString context;

	private readonly GroupInfo options;

	private readonly ValueWrapper3 scope;
}
