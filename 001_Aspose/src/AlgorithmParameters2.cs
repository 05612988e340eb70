/*
 * Holds three ASN.1 values: a curve node, a key block and an integer counter. Open turns them back
 * into a DER sequence. Instances come either from raw parts through the two constructors or from a
 * parsed collection through the static From methods, which hand back an existing instance
 * unchanged. The counter is written only when counter.axfu(1) is false, so the encoded sequence
 * has either two or three elements.
 */
using System;

internal sealed partial class AlgorithmParameters2 : WritableContent
{
	private readonly BaseNodeType curve;

	private readonly BodyBlock keyBlock;

	private readonly Asn1Integer counter;

	public AlgorithmParameters2(BaseNodeType curveNode, byte[] keyBytes, int counterValue)
	{
		curve = curveNode ?? throw new ArgumentNullException("curve");
		// The raw bytes are wrapped by BigIntegerValue.bbqx and the int by Asn1Integer.axft, so
		// both constructors end with the same field types.
		keyBlock = BigIntegerValue.bbqx(keyBytes);
		counter = Asn1Integer.axft(counterValue);
	}

	public AlgorithmParameters2(BaseNodeType curveNode, BodyBlock block, Asn1Integer counterValue)
	{
		curve = curveNode ?? throw new ArgumentNullException("curve");
		keyBlock = block ?? throw new ArgumentNullException("a");
		counter = counterValue ?? throw new ArgumentNullException("b");
	}

	public static AlgorithmParameters2 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is AlgorithmParameters2 result)
		{
			return result;
		}
		return new AlgorithmParameters2(Asn1Collection.FromObject(value));
	}

	public static AlgorithmParameters2 FromParameters(CellRangeExpression expression, bool explicitly)
	{
		return new AlgorithmParameters2(Asn1Collection.FromStream(expression, explicitly));
	}

	public static AlgorithmParameters2 FromEncodable(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException("obj");
		}
		if (content is AlgorithmParameters2 result)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null)
		{
			return new AlgorithmParameters2(collection);
		}
		// Content that is neither an instance nor a collection gives null rather than an
		// exception; only a null argument throws here.
		return null;
	}

	public static AlgorithmParameters2 FromSpec(CellRangeExpression expression, bool explicitly)
	{
		return new AlgorithmParameters2(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public BaseNodeType GetCurve()
	{
		return curve;
	}

	public byte[] GetKeyBytes()
	{
		// Returns a clone of the array from annh, so a caller writing into the result leaves that
		// array untouched.
		return (byte[])keyBlock.annh().Clone();
	}

	public Org.BouncyCastle.Math.BigInteger GetInteger()
	{
		return counter.axfv();
	}

	public Asn1Integer GetCounter()
	{
		return counter;
	}

	public BodyBlock GetSecret()
	{
		return keyBlock;
	}

	public override BinaryObject Open()
	{
		if (!counter.axfu(1))
		{
			return new DerSequence(new WritableContent[] { curve, keyBlock, counter });
		}
		return new DerSequence(curve, keyBlock);
	}
}
