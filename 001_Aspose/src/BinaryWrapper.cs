/*
 * Wraps binary data in a BodyBlock and presents it as a BinaryObject. The factory methods pass
 * null through (or reject it in FromValue), return an existing BinaryWrapper unchanged, and
 * otherwise build a new wrapper from what Asn1Collection yields. Every comparison, hash and
 * template or descriptor call builds a fresh DerSequence over the stored body through ToTable and
 * delegates to it, so these results come from that sequence rather than from this wrapper's own
 * type.
 */
using System;

internal sealed class BinaryWrapper : BinaryObject
{
	private readonly BodyBlock body;

	public BinaryWrapper(byte[] data)
	{
		body = BigIntegerValue.bbqx(data);
	}

	/// <summary>
	/// A null value gives null rather than an exception, unlike FromValue, which throws on null.
	/// </summary>
	public static BinaryWrapper FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is BinaryWrapper result)
		{
			return result;
		}
		return new BinaryWrapper(Asn1Collection.FromObject(value));
	}

	public static BinaryWrapper FromStream(CellRangeExpression expression, bool isExplicit)
	{
		return new BinaryWrapper(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Null content throws, but content that Asn1Collection.FromItem cannot turn into a collection
	/// gives null, so callers must handle both outcomes.
	/// </summary>
	public static BinaryWrapper FromValue(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301620774));
		}
		if (content is BinaryWrapper result)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null)
		{
			return new BinaryWrapper(collection);
		}
		return null;
	}

	public static BinaryWrapper FromStreamLoose(CellRangeExpression expression, bool isExplicit)
	{
		return new BinaryWrapper(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public byte[] ToBytes3()
	{
		return ArrayCopier.acrp(body.annh());
	}

	/// <summary>
	/// A new DerSequence is allocated on each call, and each overridden member below calls this
	/// once per use.
	/// </summary>
	public BinaryObject ToTable()
	{
		return new DerSequence(body);
	}

	internal override IAppendable ResolveTemplate(int index)
	{
		return this.ToTable().ResolveTemplate(index);
	}

	internal override IAppendable ResolveTemplateSpan(int index, int start, int length)
	{
		return this.ToTable().ResolveTemplateSpan(index, start, length);
	}

	internal override ComparableEntry CreateDescriptor()
	{
		return this.ToTable().CreateDescriptor();
	}

	internal override ComparableEntry CreateDescriptorRange(int start, int length)
	{
		return this.ToTable().CreateDescriptorRange(start, length);
	}

	protected override bool EqualsCore(BinaryObject other)
	{
		return this.ToTable().IsEqualTo(other);
	}

	protected override int GetHashCodeCore()
	{
		return this.ToTable().HashValue();
	}
}
