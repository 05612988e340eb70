/*
 * Holds a prime, two ordered values and a fourth stored value, plus three BigInteger results
 * derived from them, and encodes only the four stored values as a DER sequence. An instance is
 * built either by reading the four elements from a BlockSource in order, or from three values with
 * the fourth computed. In both cases the two exponents and crtCoefficient are recomputed rather
 * than read, so they never appear in the encoding.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class DhParameters : Asn1Encodable, IDerEncodable
{
	private readonly FieldElement prime;

	private readonly FieldElement first;

	private readonly FieldElement second;

	private readonly FieldElement inverse;

	private readonly BigInteger firstExponent;

	private readonly BigInteger secondExponent;

	private readonly BigInteger crtCoefficient;

	/// <summary>
	/// The four reads must stay in the order WriteChildren writes them: prime, first, second,
	/// inverse.
	/// </summary>
	public DhParameters(BlockSource source)
	{
		prime = new FieldElement(source);
		first = new FieldElement(source);
		second = new FieldElement(source);
		inverse = new FieldElement(source);
		firstExponent = prime.zfn().cjlo(first.zfn().cjlp(BigInteger.cjkc));
		secondExponent = prime.zfn().cjlo(second.zfn().cjlp(BigInteger.cjkc));
		crtCoefficient = BigIntegerGenerator.bnto(first.zfn(), second.zfn());
	}

	public DhParameters(BigInteger primeValue, BigInteger firstValue, BigInteger secondValue)
	{
		int num = firstValue.CompareTo(secondValue);
		// The smaller value always becomes first: given 7 and 5 the values swap to first 5 and
		// second 7, while equal values throw.
		if (num >= 0)
		{
			if (num == 0)
			{
				throw new ArgumentException(aze.xjd(-301792040));
			}
			BigInteger bigInteger = firstValue;
			firstValue = secondValue;
			secondValue = bigInteger;
		}
		prime = new FieldElement(primeValue);
		first = new FieldElement(firstValue);
		second = new FieldElement(secondValue);
		// bnto receives its arguments here in the opposite order from the crtCoefficient call
		// below.
		inverse = new FieldElement(BigIntegerGenerator.bnto(secondValue, firstValue));
		firstExponent = primeValue.cjlo(firstValue.cjlp(BigInteger.cjkc));
		secondExponent = primeValue.cjlo(secondValue.cjlp(BigInteger.cjkc));
		crtCoefficient = BigIntegerGenerator.bnto(firstValue, secondValue);
	}

	public BigInteger GetModulus()
	{
		return first.zfn().cjln(second.zfn());
	}

	public BigInteger GetPrime()
	{
		return prime.zfn();
	}

	public BigInteger GetFirst()
	{
		return first.zfn();
	}

	public BigInteger GetSecond()
	{
		return second.zfn();
	}

	public BigInteger GetFirstExponent()
	{
		return firstExponent;
	}

	public BigInteger GetSecondExponent()
	{
		return secondExponent;
	}

	public BigInteger GetCrtCoefficient()
	{
		return crtCoefficient;
	}

	public string AlgorithmName
	{
		get
		{
			return aze.xjd(-301777524);
		}
	}

	public override byte[] GetDerEncoding()
	{
		return EncodingWriter.bbjg(this);
	}

	public override void WriteChildren(EncodingWriter writer)
	{
		writer.bbjj(new Asn1Encodable[] { prime, first, second, inverse });
	}
}
