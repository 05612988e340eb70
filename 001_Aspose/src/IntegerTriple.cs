/*
 * Holds three integers exposed as an ASN.1 encodable named "DSAParameter". They can be read from a
 * source or built from values, and are DER-encoded as one sequence.
 */
using Org.BouncyCastle.Math;

internal sealed class IntegerTriple : Asn1Encodable, IDerEncodable
{
	private readonly FieldElement first;

	private readonly FieldElement second;

	private readonly FieldElement third;

	/// <summary>
	/// The three elements are read from the same source in turn, so their order in the source fixes
	/// first, second and third.
	/// </summary>
	public IntegerTriple(BlockSource c)
	{
		first = new FieldElement(c);
		second = new FieldElement(c);
		third = new FieldElement(c);
	}

	public IntegerTriple(BigInteger c, BigInteger e, BigInteger g)
	{
		first = new FieldElement(c);
		second = new FieldElement(e);
		third = new FieldElement(g);
	}

	public BigInteger FirstInteger()
	{
		return first.GetValue();
	}

	public BigInteger SecondInteger()
	{
		return second.GetValue();
	}

	public BigInteger ThirdInteger()
	{
		return third.GetValue();
	}

	public string AsnTypeName()
	{
		return "DSAParameter";
	}

	public override byte[] GetDerEncoded()
	{
		return EncodingWriter.Encode(this);
	}

	public override void GetDerEncoded(EncodingWriter c)
	{
		// The sequence keeps the fields in order: first, second, then third.
		c.WriteSequence(new Asn1Encodable[] { first, second, third });
	}
}
