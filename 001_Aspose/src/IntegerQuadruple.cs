/*
 * Holds four big integers as FieldElement wrappers and makes them Asn1Encodable. The writer
 * receives them in the fixed order First, Second, Third, Fourth, and each getter unwraps one again
 * through zfn.
 */
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Math;

internal sealed class IntegerQuadruple : Asn1Encodable, IDerEncodable
{
	private readonly FieldElement First;

	private readonly FieldElement Second;

	private readonly FieldElement Third;

	private readonly FieldElement Fourth;

	/// <summary>
	/// Reads the four elements one after another from the same BlockSource, so the order of these
	/// lines fixes which value lands in which field.
	/// </summary>
	public IntegerQuadruple(BlockSource source)
	{
		First = new FieldElement(source);
		Second = new FieldElement(source);
		Third = new FieldElement(source);
		Fourth = new FieldElement(source);
	}

	public IntegerQuadruple(BigInteger first, BigInteger second, BigInteger third, BigInteger fourth)
	{
		First = new FieldElement(first);
		Second = new FieldElement(second);
		Third = new FieldElement(third);
		Fourth = new FieldElement(fourth);
	}

	[SpecialName]
	public string TypeName()
	{
		return StringTable.xjd(-301777524);
	}

	public override byte[] GetEncoded()
	{
		return EncodingWriter.bbjg(this);
	}

	public override void EncodeTo(EncodingWriter writer)
	{
		writer.bbjj(new Asn1Encodable[4] { First, Second, Third, Fourth });
	}

	public BigInteger GetThird()
	{
		return Third.zfn();
	}

	public BigInteger GetFirst()
	{
		return First.zfn();
	}

	public BigInteger GetSecond()
	{
		return Second.zfn();
	}

	public BigInteger GetFourth()
	{
		return Fourth.zfn();
	}
}
