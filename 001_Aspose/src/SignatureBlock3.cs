/*
 * ASN.1 block holding a version, an issuer, an optional serial number, an algorithm and a
 * signature collection. Instances come from the main constructor or from the FromObject and
 * FromEncodedStream helpers, which parse a collection first. Open encodes the fields as a DER
 * sequence in a fixed order.
 */
using System;

internal sealed partial class SignatureBlock3 : WritableContent
{
	private readonly Asn1Integer version;

	private readonly CipherStream3 issuer;

	private readonly BodyBlock serialNumber;

	private readonly FunctionWrapper algorithm;

	private readonly Asn1Collection signature;

	/// <summary>
	/// Issuer, algorithm and signature are required and throw ArgumentNullException when null; the
	/// serial number may be null.
	/// </summary>
	public SignatureBlock3(CipherStream3 issuer, BodyBlock serialNumber, FunctionWrapper algorithm, Asn1Collection signature)
	{
		// This constructor always sets the version to Asn1Integer.axfo.
		version = Asn1Integer.axfo;
		this.issuer = issuer ?? throw new ArgumentNullException(StringTable.xjd(-301989263));
		this.serialNumber = serialNumber;
		this.algorithm = algorithm ?? throw new ArgumentNullException(StringTable.xjd(-301989266));
		this.signature = signature ?? throw new ArgumentNullException(StringTable.xjd(-301989285));
	}

	/// <summary>
	/// Null gives null and an existing instance is returned as is; anything else is parsed as a
	/// collection and built into a new block.
	/// </summary>
	public static SignatureBlock3 FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		SignatureBlock3 block = obj as SignatureBlock3;
		if (block != null)
		{
			return block;
		}
		return new SignatureBlock3(Asn1Collection.FromObject(obj));
	}

	public static SignatureBlock3 FromEncodedStream(CellRangeExpression expression, bool explicitly)
	{
		return new SignatureBlock3(Asn1Collection.FromStream(expression, explicitly));
	}

	public static SignatureBlock3 FromEncodedStreamRaw(CellRangeExpression expression, bool explicitly)
	{
		return new SignatureBlock3(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public Asn1Integer GetVersion()
	{
		return version;
	}

	public CipherStream3 GetIssuer()
	{
		return issuer;
	}

	public BodyBlock GetSerialNumber()
	{
		return serialNumber;
	}

	public FunctionWrapper GetAlgorithm()
	{
		return algorithm;
	}

	public Asn1Collection GetSignature()
	{
		return signature;
	}

	/// <summary>
	/// Order: version, issuer under explicit tag 0, serial number under tag 1, then algorithm and
	/// signature.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(5);
		vector.aguv(version, new TaggedObject(true, 0, issuer));
		vector.aguv(true, 1, serialNumber);
		vector.aguv(algorithm, signature);
		return new DerSequence(vector);
	}
}
