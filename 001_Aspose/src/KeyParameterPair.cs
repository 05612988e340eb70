/*
 * Pairs a domain-parameter object with an ASN.1 integer key value and encodes them as a
 * two-element DER sequence. Instances come either from the two direct constructors, which reject
 * null parameters, or from the static factories. The factories parse their input through
 * Asn1Collection and build from the result.
 */
using System;

internal sealed partial class KeyParameterPair : WritableContent
{
	private readonly ConfigDefaults domainParameters;

	private readonly Asn1Integer keyValue;

	public KeyParameterPair(ConfigDefaults c, Org.BouncyCastle.Math.BigInteger e)
	{
		domainParameters = c ?? throw new ArgumentNullException(StringTable.xjd(-301967252));
		// The BigInteger is wrapped here; the other constructor takes an existing Asn1Integer and
		// also rejects a null one.
		keyValue = new Asn1Integer(e);
	}

	public KeyParameterPair(ConfigDefaults c, Asn1Integer e)
	{
		domainParameters = c ?? throw new ArgumentNullException(StringTable.xjd(-301967271));
		keyValue = e ?? throw new ArgumentNullException(StringTable.xjd(-301967274));
	}

	public KeyParameterPair(BoundRangeWrapper c)
	{
		domainParameters = c.GetStyle();
		keyValue = c.GetFormat();
	}

	/// <summary>
	/// Null yields null, and an existing instance is returned unchanged; anything else is parsed as
	/// an ASN.1 collection.
	/// </summary>
	public static KeyParameterPair FromObject(object c)
	{
		if (c == null)
		{
			return null;
		}
		if (c is KeyParameterPair result)
		{
			return result;
		}
		return new KeyParameterPair(Asn1Collection.FromObject(c));
	}

	public static KeyParameterPair FromEncoded(CellRangeExpression c, bool e)
	{
		return new KeyParameterPair(Asn1Collection.FromStream(c, e));
	}

	public static KeyParameterPair FromEncodedStrict(CellRangeExpression c, bool e)
	{
		return new KeyParameterPair(Asn1Collection.FromStreamOptional(c, e));
	}

	public ConfigDefaults GetDomainParameters()
	{
		return domainParameters;
	}

	public ConfigDefaults GetCurveParameters()
	{
		return domainParameters;
	}

	public Asn1Integer GetKeyValue()
	{
		return keyValue;
	}

	/// <summary>
	/// Returns the same stored instance as GetKeyValue.
	/// </summary>
	public Asn1Integer GetKeyValueCopy()
	{
		return keyValue;
	}

	public override BinaryObject Open()
	{
		// Element order is domain parameters first, then key value.
		return new DerSequence(domainParameters, keyValue);
	}
}
