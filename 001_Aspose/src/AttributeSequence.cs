/*
 * Holds eight ASN.1 values in fixed positions and builds a DER sequence from them. Instances come
 * from the constructor or from the static factories. FromObject passes an existing instance
 * through and otherwise goes through Asn1Collection.FromObject. FromParts and FromPartsUnchecked
 * read from an expression through Asn1Collection. FromName takes a value out of an OrderedKeyMap.
 * Open adds the eight values to a vector in constructor order.
 */
using System;

internal sealed partial class AttributeSequence : WritableContent {
	private readonly Asn1Integer firstValue;

	private readonly FunctionWrapper secondValue;

	private readonly ConfigDefaults thirdValue;

	private readonly CipherPair fourthValue;

	private readonly ConfigDefaults fifthValue;

	private readonly ValueWrapper sixthValue;

	private readonly OrderedKeyMap seventhValue;

	private readonly ByteBuffer4 eighthValue;

	/// <summary>
	/// The first, sixth and eighth values throw ArgumentNullException when null. The other five are
	/// stored as given and may be null.
	/// </summary>
	public AttributeSequence(Asn1Integer first, FunctionWrapper second, ConfigDefaults third, CipherPair fourth, ConfigDefaults fifth, ValueWrapper sixth, OrderedKeyMap seventh, ByteBuffer4 eighth)
	{
		firstValue = first ?? throw new ArgumentNullException(StringTable.xjd(-301731120));
		secondValue = second;
		thirdValue = third;
		fourthValue = fourth;
		fifthValue = fifth;
		sixthValue = sixth ?? throw new ArgumentNullException(StringTable.xjd(-301731123));
		seventhValue = seventh;
		eighthValue = eighth ?? throw new ArgumentNullException(StringTable.xjd(-301731270));
	}

	/// <summary>
	/// Null input gives null. An AttributeSequence is returned as the same instance. Anything else
	/// is converted with Asn1Collection.FromObject and wrapped.
	/// </summary>
	public static AttributeSequence FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		AttributeSequence sequence = source as AttributeSequence;
		if (sequence != null)
		{
			return sequence;
		}
		return new AttributeSequence(Asn1Collection.FromObject(source));
	}

	public static AttributeSequence FromParts(CellRangeExpression expression, bool isExplicit)
	{
		return new AttributeSequence(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Same as FromParts, but it reads through Asn1Collection.FromStreamOptional instead of
	/// FromStream.
	/// </summary>
	public static AttributeSequence FromPartsUnchecked(CellRangeExpression expression, bool isExplicit)
	{
		return new AttributeSequence(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	/// <summary>
	/// Looks up the text value stored under OrderedKeyMap.ConstantKey37 and hands it to FromObject,
	/// so a null lookup result gives null.
	/// </summary>
	public static AttributeSequence FromName(OrderedKeyMap map)
	{
		return FromObject((object)OrderedKeyMap.FindTextValue(map, OrderedKeyMap.ConstantKey37));
	}

	public OrderedKeyMap GetSeventhValue()
	{
		return seventhValue;
	}

	public ConfigDefaults GetThirdValue()
	{
		return thirdValue;
	}

	public Asn1Integer GetFirstValue()
	{
		return firstValue;
	}

	public FunctionWrapper GetSecondValue()
	{
		return secondValue;
	}

	public ByteBuffer4 GetEighthValue()
	{
		return eighthValue;
	}

	public ConfigDefaults GetFifthValue()
	{
		return fifthValue;
	}

	public ValueWrapper GetSixthValue()
	{
		return sixthValue;
	}

	public CipherPair GetFourthValue()
	{
		return fourthValue;
	}

	public override BinaryObject Open()
	{
		// Values are added in constructor order. First, sixth and eighth go in plain, and the five
		// optional values go in with true and the numbers 0 to 4. The call order therefore fixes
		// where each value lands in the DerSequence.
		Asn1Vector vector = new Asn1Vector(8);
		vector.aguv((WritableContent)firstValue);
		vector.aguv(true, 0, (WritableContent)secondValue);
		vector.aguv(true, 1, (WritableContent)thirdValue);
		vector.aguv(true, 2, (WritableContent)fourthValue);
		vector.aguv(true, 3, (WritableContent)fifthValue);
		vector.aguv((WritableContent)sixthValue);
		vector.aguv(true, 4, (WritableContent)seventhValue);
		vector.aguv((WritableContent)eighthValue);
		return new DerSequence(vector);
	}
}
