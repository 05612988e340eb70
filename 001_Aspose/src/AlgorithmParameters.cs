/*
 * Holds an algorithm value, a required ASN.1 parameter collection and optional keyed data, and
 * encodes them as a DER sequence. The factory methods either return an existing instance or wrap
 * an Asn1Collection built from an object or read from a stream. Open then builds the encoded form
 * from the stored fields.
 */
using System;

internal sealed partial class AlgorithmParameters : WritableContent
{
	public AlgorithmParameters(ByteBuffer7 algorithm, Asn1Collection parameters, OrderedKeyMap optionalData)
	{
		// The identifier starts at the default and its flag is off, so Open leaves it out for
		// instances built by this constructor.
		this.identifier = AlgorithmParameters.DefaultIdentifier;
		this.includeIdentifier = false;
		this.algorithm = algorithm;
		if (parameters == null)
		{
			// Only parameters is checked for null here.
			throw new ArgumentNullException(StringTable.xjd(-301972197));
		}
		this.parameters = parameters;
		this.optionalData = optionalData;
	}

	/// <summary>
	/// Null gives null, and an existing instance is returned unchanged. Any other object goes to
	/// Asn1Collection.FromObject and is wrapped.
	/// </summary>
	public static AlgorithmParameters FromObject(object o)
	{
		if (o == null)
		{
			return null;
		}
		if (o is AlgorithmParameters)
		{
			return (AlgorithmParameters)o;
		}
		return new AlgorithmParameters(Asn1Collection.FromObject(o));
	}

	public static AlgorithmParameters FromNative(CellRangeExpression o, bool explicitTag)
	{
		return new AlgorithmParameters(Asn1Collection.FromStream(o, explicitTag));
	}

	public static AlgorithmParameters FromNativeRaw(CellRangeExpression o, bool explicitTag)
	{
		return new AlgorithmParameters(Asn1Collection.FromStreamOptional(o, explicitTag));
	}

	public Asn1Integer Identifier()
	{
		return this.identifier;
	}

	public ByteBuffer7 Algorithm()
	{
		return this.algorithm;
	}

	public Asn1Collection Parameters()
	{
		return this.parameters;
	}

	public OrderedKeyMap OptionalData()
	{
		return this.optionalData;
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(4);
		// The identifier is written as explicit tag 0 only when the flag is set or the identifier
		// differs from the default.
		if (this.includeIdentifier || !AlgorithmParameters.DefaultIdentifier.IsSameAs(this.identifier))
		{
			vector.aguv(new TaggedObject(true, 0, this.identifier));
		}
		// Algorithm and optionalData carry explicit tags 1 and 2 around the untagged parameters,
		// and the order of these calls fixes their positions in the sequence.
		vector.aguv(true, 1, this.algorithm);
		vector.aguv(this.parameters);
		vector.aguv(true, 2, this.optionalData);
		return new DerSequence(vector);
	}

	private static readonly Asn1Integer DefaultIdentifier = Asn1Integer.axfl;

	private readonly Asn1Integer identifier;

	private readonly bool includeIdentifier;

	private readonly ByteBuffer7 algorithm;

	private readonly Asn1Collection parameters;

	private readonly OrderedKeyMap optionalData;
}
