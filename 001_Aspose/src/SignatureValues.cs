/*
 * Holds two or three ASN.1 integers and encodes them as a DER sequence. The third integer is
 * optional: the constructor stores it only when it is nonzero, its getter otherwise returns null,
 * and Open then writes a two-element sequence. The factory methods return null for null, pass an
 * existing instance through, or build a new instance from an ASN.1 collection read from an object
 * or a tagged stream.
 */
using Org.BouncyCastle.Math;
internal sealed partial class SignatureValues : WritableContent
{
	private readonly Asn1Integer firstNumber;

	private readonly Asn1Integer secondNumber;

	private readonly Asn1Integer thirdNumber;

	public SignatureValues(BigInteger first, BigInteger second, int third)
	{
		firstNumber = new Asn1Integer(first);
		secondNumber = new Asn1Integer(second);
		// A third value of zero is treated as absent, so Open encodes it the same as if it had
		// never been given.
		if (third != 0)
		{
			thirdNumber = Asn1Integer.FromInt32(third);
		}
	}

	public static SignatureValues FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is SignatureValues)
		{
			return (SignatureValues)value;
		}
		return new SignatureValues(Asn1Collection.FromObject(value));
	}

	public static SignatureValues FromTaggedObject(CellRangeExpression tagged, bool isExplicit)
	{
		return new SignatureValues(Asn1Collection.FromStream(tagged, isExplicit));
	}

	public static SignatureValues FromTaggedObjectLenient(CellRangeExpression tagged, bool isExplicit)
	{
		return new SignatureValues(Asn1Collection.FromStreamOptional(tagged, isExplicit));
	}

	public BigInteger GetFirstNumber()
	{
		return firstNumber.GetValue();
	}

	public BigInteger GetSecondNumber()
	{
		return secondNumber.GetValue();
	}

	public BigInteger GetThirdNumber()
	{
		return thirdNumber?.GetValue();
	}

	public override BinaryObject Open()
	{
		if (thirdNumber != null)
		{
			// The element order is fixed as first, second and then third, matching the order of
			// the getters.
			return new DerSequence(new WritableContent[] { firstNumber, secondNumber, thirdNumber });
		}
		return new DerSequence((WritableContent)firstNumber, (WritableContent)secondNumber);
	}
}
