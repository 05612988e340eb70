/*
 * Wraps a FieldElement built from a BlockSource or a BigInteger as an ASN.1 encodable. GetValue,
 * GetEncoded and Encode all delegate to that element, and GetEncodingName returns a fixed
 * StringTable entry.
 */
using Org.BouncyCastle.Math;

internal sealed class WrappedValue
	: Asn1Encodable
	, IDerEncodable
{
	private readonly FieldElement element;

	public WrappedValue(BlockSource source)
	{
		element = new FieldElement(source);
	}

	public WrappedValue(BigInteger value)
	{
		element = new FieldElement(value);
	}

	public BigInteger GetValue()
	{
		return element.zfn();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetEncodingName()
	{
		return StringTable.xjd(-301777524);
	}

	public override byte[] GetEncoded()
	{
		return EncodingWriter.bbjg(element);
	}

	public override void Encode(EncodingWriter writer)
	{
		element.mtu(writer);
	}
}
