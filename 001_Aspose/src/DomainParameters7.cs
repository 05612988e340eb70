/*
 * Holds six ASN.1 integers (prime, order, generator, cofactor, counter and seed) and writes them
 * as a DER sequence. Instances come from the value constructor, from Parse, or from the two
 * factories that read a tagged source. Parse passes an existing instance through and builds any
 * other object from an ASN.1 collection. The getters unwrap each integer.
 */
using Org.BouncyCastle.Math;

internal sealed partial class DomainParameters7 : WritableContent
{
	private readonly Asn1Integer prime;

	private readonly Asn1Integer order;

	private readonly Asn1Integer generator;

	private readonly Asn1Integer cofactor;

	private readonly Asn1Integer counter;

	private readonly Asn1Integer seed;

	public DomainParameters7(BigInteger prime, BigInteger order, BigInteger generator, BigInteger cofactor, int counter, BigInteger seed)
	{
		this.prime = new Asn1Integer(prime);
		this.order = new Asn1Integer(order);
		this.generator = new Asn1Integer(generator);
		this.cofactor = new Asn1Integer(cofactor);
		// The counter is a plain int, encoded with FromInt32 and read back with GetIntValue.
		this.counter = Asn1Integer.FromInt32(counter);
		this.seed = new Asn1Integer(seed);
	}

	public static DomainParameters7 Parse(object source)
	{
		if (source == null)
		{
			// A null source gives null rather than an exception.
			return null;
		}
		if (source is DomainParameters7 result)
		{
			return result;
		}
		return new DomainParameters7(Asn1Collection.FromObject(source));
	}

	public static DomainParameters7 GetInstance(CellRangeExpression source, bool isExplicit)
	{
		return new DomainParameters7(Asn1Collection.FromStream(source, isExplicit));
	}

	public static DomainParameters7 GetInstanceValidated(CellRangeExpression source, bool isExplicit)
	{
		// Differs from GetInstance only in reading the collection through FromStreamOptional.
		return new DomainParameters7(Asn1Collection.FromStreamOptional(source, isExplicit));
	}

	public BigInteger GetPrime()
	{
		return prime.GetValue();
	}

	public BigInteger GetOrder()
	{
		return order.GetValue();
	}

	public BigInteger GetGenerator()
	{
		return generator.GetValue();
	}

	public BigInteger GetCofactor()
	{
		return cofactor.GetValue();
	}

	private int GetCounter()
	{
		return counter.GetIntValue();
	}

	public BigInteger GetSeed()
	{
		return seed.GetValue();
	}

	public override BinaryObject Open()
	{
		// The array order fixes the order of the encoded elements, so reordering these fields
		// changes the output.
		return new DerSequence(new WritableContent[6] { prime, order, generator, cofactor, counter, seed });
	}
}
