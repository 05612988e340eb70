/// <summary>
/// An ASN.1-encodable value that pairs an object identifier with a BigInteger. It can be built from
/// a stream, a point or given values, and is written as the identifier's bytes without their
/// leading tag byte, followed by the number.
/// </summary>
internal abstract class EcKeyBase : Asn1Encodable, IDerEncodable
{
	private readonly ObjectIdentifier parameters;

	private readonly Org.BouncyCastle.Math.BigInteger order;

	protected EcKeyBase(BlockSource c)
	{
		parameters = ObjectIdentifier.aush(EncodeParameters(c));
		order = new FieldElement(c).zfn();
	}

	protected EcKeyBase(ObjectIdentifier c, IPoint e)
	{
		order = FieldElement.zfn(e);
		parameters = c;
	}

	protected EcKeyBase(ObjectIdentifier c, Org.BouncyCastle.Math.BigInteger e)
	{
		order = e;
		parameters = c;
	}

	public virtual Org.BouncyCastle.Math.BigInteger GetOrder()
	{
		return order;
	}

	public virtual ObjectIdentifier GetParameters()
	{
		return parameters;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string AlgorithmName()
	{
		return StringTable.xjd(-301777524);
	}

	public override byte[] GetEncoded()
	{
		return EncodingWriter.bbjg((Asn1Encodable)this);
	}

	public override void WriteEncoded(EncodingWriter c)
	{
		byte[] encoded = parameters.azpg();
		c.Write(encoded, 1, encoded.Length - 1);
		FieldElement.zfn(c, order);
	}

	protected static byte[] EncodeParameters(BlockSource c)
	{
		// Rejects the lengths 0, 255 and anything over 127, then adds DER tag 6 and a short-form
		// length in front of the body, so a 3-byte body gives a 5-byte array.
		int length = c.bxqx();
		if (length == 0 || length == 255)
		{
			throw new System.IO.IOException(StringTable.xjd(-301777556));
		}
		if (length > 127)
		{
			throw new System.IO.IOException(StringTable.xjd(-301780296));
		}
		byte[] result = new byte[2 + length];
		c.bxqv(result, 2, result.Length - 2);
		result[0] = 6;
		result[1] = (byte)length;
		return result;
	}
}
