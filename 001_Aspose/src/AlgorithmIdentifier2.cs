/*
 * Holds an algorithm key plus optional parameters and encodes them as a DER sequence. The factory
 * methods take an existing instance, an arbitrary object or a stream source, and each ends in the
 * constructors, which reject a null key.
 */
using System;

internal sealed class AlgorithmIdentifier2 : WritableContent
{
	private readonly Key algorithm;

	private readonly OrderedKeyMap parameters;

	public AlgorithmIdentifier2(Key algorithm)
		: this(algorithm, null)
	{
	}

	public AlgorithmIdentifier2(Key algorithm, OrderedKeyMap parameters)
	{
		this.algorithm = algorithm ?? throw new ArgumentNullException(StringTable.xjd(-301987807));
		this.parameters = parameters;
	}

	public static AlgorithmIdentifier2 FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		// An existing instance is returned as is rather than rebuilt.
		if (obj is AlgorithmIdentifier2 result)
		{
			return result;
		}
		return new AlgorithmIdentifier2(Asn1Collection.FromObject(obj));
	}

	public static AlgorithmIdentifier2 FromKey(CellRangeExpression source, bool explicitTag)
	{
		return new AlgorithmIdentifier2(Asn1Collection.FromStream(source, explicitTag));
	}

	public static AlgorithmIdentifier2 FromPublicKey(CellRangeExpression source, bool explicitTag)
	{
		return new AlgorithmIdentifier2(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public Key GetAlgorithm()
	{
		return algorithm;
	}

	public OrderedKeyMap GetParameters()
	{
		return parameters;
	}

	public override BinaryObject Open()
	{
		// With parameters the sequence has two elements; without them it holds only the key.
		if (parameters != null)
		{
			return new DerSequence(algorithm, parameters);
		}
		return new DerSequence(algorithm);
	}
}
