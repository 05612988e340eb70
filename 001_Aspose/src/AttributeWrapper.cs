/*
 * Holds an ASN.1 integer plus two optional companion values and encodes them as a DER sequence.
 * Instances come either from the constructors that take an int, or from the static factories.
 * Those factories turn an arbitrary object, a tagged stream expression or another content item
 * into a collection and pass it to the parsing constructor. Open writes the integer first and then
 * hands both optional members to the vector in a single call.
 */
using System;

internal sealed class AttributeWrapper : WritableContent
{
	private readonly Asn1Integer value;

	private readonly ExtensionA extension;

	private readonly ByteBuffer4 extraData;

	/// <summary>
	/// Only the integer is read here; extension and extraData keep their default null.
	/// </summary>
	public AttributeWrapper(ParamSource source)
	{
		value = Asn1Integer.axft(source.kxk());
	}

	public AttributeWrapper(int number)
	{
		value = Asn1Integer.axft(number);
		extension = null;
		extraData = null;
	}

	public AttributeWrapper(int number, ExtensionA extension)
	{
		value = Asn1Integer.axft(number);
		this.extension = extension;
		extraData = null;
	}

	public AttributeWrapper(int number, ExtensionA extension, ExtraData extraData)
	{
		value = Asn1Integer.axft(number);
		this.extension = extension;
		this.extraData = extraData;
	}

	public static AttributeWrapper FromObject(object item)
	{
		if (item == null)
		{
			return null;
		}
		// An existing wrapper is returned unchanged; any other object is converted to a collection
		// first.
		return item as AttributeWrapper ?? new AttributeWrapper(Asn1Collection.FromObject(item));
	}

	public static AttributeWrapper Wrap(CellRangeExpression expression, bool isExplicit)
	{
		return new AttributeWrapper(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static AttributeWrapper WrapStrict(CellRangeExpression expression, bool isExplicit)
	{
		return new AttributeWrapper(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public static AttributeWrapper FromBase(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301987664));
		}
		if (content is AttributeWrapper result)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null)
		{
			return new AttributeWrapper(collection);
		}
		// Content that yields no collection returns null, unlike a null argument, which throws.
		return null;
	}

	public Org.BouncyCastle.Math.BigInteger GetValue()
	{
		return value.axfv();
	}

	public Asn1Integer GetPrimary()
	{
		return value;
	}

	public ExtensionA GetSecondary()
	{
		return extension;
	}

	public ByteBuffer4 GetTertiary()
	{
		return extraData;
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(3);
		vector.aguv(value);
		vector.agux(extension, extraData);
		return new DerSequence(vector);
	}
}
