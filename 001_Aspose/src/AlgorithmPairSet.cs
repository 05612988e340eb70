internal sealed partial class AlgorithmPairSet : WritableContent
{
	/// <summary>
	/// First component; Open leaves it out of the encoding while it equals DefaultPair.
	/// </summary>
	private readonly FunctionWrapper first;

	private readonly FunctionWrapper second;

	private readonly FunctionWrapper third;

	public AlgorithmPairSet()
		: this(DefaultPair, ChainedPair, FallbackPair)
	{
	}

	public AlgorithmPairSet(FunctionWrapper algorithm, FunctionWrapper publicKeyParamSet)
		: this(algorithm, publicKeyParamSet, FallbackPair)
	{
	}

	/// <summary>
	/// Stores the three components as given, with no null checks here.
	/// </summary>
	public AlgorithmPairSet(FunctionWrapper algorithm, FunctionWrapper publicKeyParamSet, FunctionWrapper keyEncryption)
	{
		first = algorithm;
		second = publicKeyParamSet;
		third = keyEncryption;
	}

	public static readonly FunctionWrapper DefaultPair = new FunctionWrapper(CoreMembers.bzrx, (WritableContent)ByteBufferFactory.Instance);

	/// <summary>
	/// ChainedPair wraps DefaultPair, so it must stay below it: static initializers run in textual
	/// order, and moving it up would capture a null DefaultPair.
	/// </summary>
	public static readonly FunctionWrapper ChainedPair = new FunctionWrapper(ChartRecordKeys.ChartKey009, (WritableContent)DefaultPair);

	/// <summary>
	/// SamePair is the same reference as ChainedPair, not a separate wrapper.
	/// </summary>
	public static readonly FunctionWrapper SamePair = ChainedPair;

	public static readonly FunctionWrapper FallbackPair = new FunctionWrapper(ChartRecordKeys.ChartKey010, (WritableContent)BigIntegerValue.bbqw);

	/// <summary>
	/// Null maps to null and an existing instance comes back unchanged; anything else is read as an
	/// ASN.1 collection.
	/// </summary>
	public static AlgorithmPairSet FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is AlgorithmPairSet)
		{
			return (AlgorithmPairSet)obj;
		}
		return new AlgorithmPairSet(Asn1Collection.FromObject(obj));
	}

	public static AlgorithmPairSet FromCertificate(CellRangeExpression obj, bool isExplicit)
	{
		return new AlgorithmPairSet(Asn1Collection.FromStream(obj, isExplicit));
	}

	public static AlgorithmPairSet FromRestrictedCertificate(CellRangeExpression obj, bool isExplicit)
	{
		return new AlgorithmPairSet(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	public FunctionWrapper GetFirst()
	{
		return first;
	}

	public FunctionWrapper GetSecond()
	{
		return second;
	}

	public FunctionWrapper GetThird()
	{
		return third;
	}

	public AlgorithmPairSet WithFallback()
	{
		// Compares by reference, so a third component that merely equals FallbackPair still yields
		// a new instance that carries the shared FallbackPair object.
		if ((object)FallbackPair == third)
		{
			return this;
		}
		return new AlgorithmPairSet(first, second, FallbackPair);
	}

	/// <summary>
	/// Writes a DER sequence of only the non-default components, each as an explicit tag 0, 1 or 2;
	/// when all three are defaults the sequence is empty.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(3);
		if (!DefaultPair.Equals(first))
		{
			vector.aguv(new TaggedObject(true, 0, first));
		}
		if (!ChainedPair.Equals(second))
		{
			vector.aguv(new TaggedObject(true, 1, second));
		}
		if (!FallbackPair.Equals(third))
		{
			vector.aguv(new TaggedObject(true, 2, third));
		}
		return DerSequence.FromReadOnlyItems(vector);
	}
}
