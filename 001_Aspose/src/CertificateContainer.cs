/*
 * Pairs a FunctionWrapper with a BodyBlock and writes them out as a two-element DER sequence, with
 * the FunctionWrapper first. The factories return null for a null input and return an existing
 * instance unchanged. Any other input is read into an Asn1Collection from an object or a stream
 * and passed to the constructor that takes a collection. The lenient stream factory reads through
 * Asn1Collection.FromStreamOptional instead.
 */
using System;

internal sealed partial class CertificateContainer : WritableContent
{
	private readonly FunctionWrapper algorithm;

	private readonly BodyBlock subjectPublicKey;

	public CertificateContainer(FunctionWrapper c, byte[] e)
	{
		this.algorithm = (c ?? throw new ArgumentNullException("algorithm"));
		// The raw bytes are wrapped by BigIntegerValue.bbqx before they are stored, so both
		// constructors end up holding a BodyBlock.
		this.subjectPublicKey = BigIntegerValue.bbqx(e);
	}

	public CertificateContainer(FunctionWrapper c, BodyBlock e)
	{
		this.algorithm = (c ?? throw new ArgumentNullException("algorithm"));
		this.subjectPublicKey = (e ?? throw new ArgumentNullException("subjectPublicKey"));
	}

	public static CertificateContainer FromObject(object c)
	{
		if (c == null)
		{
			return null;
		}
		CertificateContainer container = c as CertificateContainer;
		if (container != null)
		{
			return container;
		}
		return new CertificateContainer(Asn1Collection.FromObject(c));
	}

	public static CertificateContainer FromStream(CellRangeExpression c, bool e)
	{
		return new CertificateContainer(Asn1Collection.FromStream(c, e));
	}

	public static CertificateContainer FromStreamLenient(CellRangeExpression c, bool e)
	{
		return new CertificateContainer(Asn1Collection.FromStreamOptional(c, e));
	}

	public BodyBlock GetSignature()
	{
		return this.subjectPublicKey;
	}

	public FunctionWrapper GetIssuer()
	{
		return this.algorithm;
	}

	public byte[] GetSignatureBytes()
	{
		return this.subjectPublicKey.annh();
	}

	public override BinaryObject Open()
	{
		return new DerSequence(this.algorithm, this.subjectPublicKey);
	}
}
