/*
 * Wraps a big integer in a FieldElement, built from either a BlockSource or a BigInteger, and
 * hands reading (through zfn), encoding and decoding to that element.
 */
using Org.BouncyCastle.Math;

internal sealed class EncodedIntegerHolder : Asn1Encodable, IDerEncodable
{
	private readonly FieldElement element;

	public EncodedIntegerHolder(BlockSource source)
	{
		element = new FieldElement(source);
	}

	public EncodedIntegerHolder(BigInteger value)
	{
		element = new FieldElement(value);
	}

	public BigInteger ToBigInteger()
	{
		return element.zfn();
	}

	public string Identifier()
	{
		return StringTable.xjd(-301777524);
	}

	public override byte[] Encode()
	{
		return EncodingWriter.bbjg(element);
	}

	public override void Decode(EncodingWriter obj)
	{
		element.Decode(obj);
	}
}
