/*
 * Pairs an octet string with an integer and encodes them as a DER sequence, key first; Wrap
 * returns null for null, returns an existing instance as is, and converts anything else through
 * Asn1Collection.
 */
using Org.BouncyCastle.Math;

internal sealed partial class KeyedAlgorithmPair : WritableContent
{
	private readonly BodyBlock keyData;

	private readonly Asn1Integer algorithm;

	public KeyedAlgorithmPair(byte[] key, int algorithmId)
	{
		keyData = BigIntegerValue.CreateOctets(key);
		algorithm = Asn1Integer.FromInt(algorithmId);
	}

	public static KeyedAlgorithmPair Wrap(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is KeyedAlgorithmPair result)
		{
			return result;
		}
		return new KeyedAlgorithmPair(Asn1Collection.FromObject(value));
	}

	public static KeyedAlgorithmPair WrapReader(CellRangeExpression expression, bool isExplicit)
	{
		// WrapReader reads through FromStream, while WrapStrict reads through FromStreamOptional.
		return new KeyedAlgorithmPair(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static KeyedAlgorithmPair WrapStrict(CellRangeExpression expression, bool isExplicit)
	{
		return new KeyedAlgorithmPair(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public byte[] GetKeyMaterial()
	{
		return keyData.GetOctets();
	}

	public BigInteger GetPublicValue()
	{
		// GetPublicValue and GetAlgorithmId read the same integer field, one as a BigInteger and
		// one as the ASN.1 object.
		return algorithm.GetValue();
	}

	public Asn1Integer GetAlgorithmId()
	{
		return algorithm;
	}

	public BodyBlock GetKeyObject()
	{
		return keyData;
	}

	public override BinaryObject Open()
	{
		return new DerSequence(keyData, algorithm);
	}
}
