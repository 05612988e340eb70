/*
 * Holds one BigInteger as a FieldElement, built from a BlockSource or from a given value.
 * GetEncoded hands that element to EncodingWriter.bbjg, SetEncoded hands a writer to the element,
 * and GetAlgorithmName always reports "elgamal".
 */
using Org.BouncyCastle.Math;

internal sealed class BigIntegerEncoding : Asn1Encodable, IDerEncodable
{
    // Fields
    private readonly FieldElement element;

    // Constructors
    public BigIntegerEncoding(BlockSource source)
    {
        element = new FieldElement(source);
    }

    /// <param name="value">The Y value.</param>
    public BigIntegerEncoding(BigInteger value)
    {
        element = new FieldElement(value);
    }

    // Methods
    /// <summary>
    /// Gets the Y value.
    /// </summary>
    public BigInteger ToBigInteger()
    {
        return element.zfn();
    }

    public string GetAlgorithmName()
    {
        return "elgamal";
    }

    public override byte[] GetEncoded()
    {
        return EncodingWriter.bbjg(element);
    }

    public override void SetEncoded(EncodingWriter writer)
    {
        element.mtu(writer);
    }
}
