/*
 * Holds a required collection and integer plus an optional buffer, and writes them as a DER
 * sequence of two or three items. The static factories return an existing instance as is, or build
 * one from an ASN.1 collection read from an object, a stream or a single item.
 */
using System;

internal sealed partial class AlgorithmParams : WritableContent
{
	private readonly ElementCollection3 engine;

	private readonly Asn1Integer signature;

	private readonly ByteBuffer4 signatureValue;

	public AlgorithmParams(ConfigDefaults defaults, Asn1Integer number)
		: this(new ElementCollection3(new ByteBuffer7(defaults)), number)
	{
	}

	public AlgorithmParams(ElementCollection3 collection, Asn1Integer number)
		: this(collection, number, null)
	{
	}

	public AlgorithmParams(ElementCollection3 collection, Asn1Integer number, ByteBuffer4 buffer)
	{
		// Both required parts throw ArgumentNullException when null; only the buffer may be null.
		engine = collection ?? throw new ArgumentNullException(StringTable.xjd(-301730286));
		signature = number ?? throw new ArgumentNullException(StringTable.xjd(-301730289));
		signatureValue = buffer;
	}

	public static AlgorithmParams FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is AlgorithmParams)
		{
			return (AlgorithmParams)obj;
		}
		return new AlgorithmParams(Asn1Collection.FromObject(obj));
	}

	public static AlgorithmParams FromCertificate(CellRangeExpression obj, bool isExplicit)
	{
		return new AlgorithmParams(Asn1Collection.FromStream(obj, isExplicit));
	}

	/// <summary>
	/// Unlike FromObject, null input throws here, and an item that FromItem cannot turn into a
	/// collection yields null rather than an exception.
	/// </summary>
	public static AlgorithmParams FromPrimitive(WritableContent obj)
	{
		if (obj == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301730300));
		}
		if (obj is AlgorithmParams)
		{
			return (AlgorithmParams)obj;
		}
		Asn1Collection asn1Sequence = Asn1Collection.FromItem(obj);
		if (asn1Sequence != null)
		{
			return new AlgorithmParams(asn1Sequence);
		}
		return null;
	}

	public static AlgorithmParams FromRestrictedCertificate(CellRangeExpression obj, bool isExplicit)
	{
		return new AlgorithmParams(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	public ElementCollection3 GetPrimary()
	{
		return engine;
	}

	public Asn1Integer GetSecondary()
	{
		return signature;
	}

	public ByteBuffer4 GetTertiary()
	{
		return signatureValue;
	}

	/// <summary>
	/// The buffer is written third only when present, so a null buffer gives a two-item sequence in
	/// the order collection, integer.
	/// </summary>
	public override BinaryObject Open()
	{
		if (signatureValue != null)
		{
			return new DerSequence(new WritableContent[3] { engine, signature, signatureValue });
		}
		return new DerSequence((WritableContent)engine, (WritableContent)signature);
	}
}
