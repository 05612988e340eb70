/*
 * Pairs a ConfigDefaults identifier with a UTC time and an optional integer nonce, and encodes
 * them as a DER sequence in that order. The DateTime constructors convert the time through
 * DateFactory, and every public constructor ends in the four-argument one that checks for nulls.
 * The Parse methods either return an existing instance or build one from an ASN.1 collection
 * through a constructor taking an Asn1Collection.
 */
using System;

internal sealed partial class DatedIdentifier: WritableContent
{
	private readonly ConfigDefaults identifier;

	private readonly Asn1UtcTime issuedAt;

	private readonly Asn1Integer nonce;

	public DatedIdentifier(ConfigDefaults identifier, System.DateTime issuedAt)
		: this(identifier, issuedAt, null)
	{
	}

	public DatedIdentifier(ConfigDefaults identifier, System.DateTime issuedAt, Org.BouncyCastle.Math.BigInteger nonce)
		: this(identifier, DateFactory.CreateJzgFromDate(issuedAt), nonce)
	{
	}

	public DatedIdentifier(ConfigDefaults identifier, Asn1UtcTime issuedAt)
		: this(identifier, issuedAt, null)
	{
	}

	public DatedIdentifier(ConfigDefaults identifier, Asn1UtcTime issuedAt, Org.BouncyCastle.Math.BigInteger nonce)
	{
		// Identifier and time are required and throw ArgumentNullException when null; a null nonce
		// is allowed and leaves the nonce field null.
		this.identifier = identifier ?? throw new System.ArgumentNullException(StringTable.xjd(-301958142));
		this.issuedAt = issuedAt ?? throw new System.ArgumentNullException(StringTable.xjd(-301958017));
		if (nonce != null)
		{
			this.nonce = new Asn1Integer(nonce);
		}
		// The converted value is discarded, so anything this conversion throws surfaces in the
		// constructor; GetIssuedAt repeats it with the same 2049 argument.
		this.issuedAt.GetDateTimeInWindow(2049);
	}

	public static DatedIdentifier Parse(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is DatedIdentifier result)
		{
			return result;
		}
		return new DatedIdentifier(Asn1Collection.FromObject(obj));
	}

	public static DatedIdentifier Parse(CellRangeExpression expression, bool isExplicit)
	{
		return new DatedIdentifier(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Unlike Parse(object), a null argument throws here, and content that Asn1Collection.FromItem
	/// cannot turn into a collection yields null.
	/// </summary>
	public static DatedIdentifier Parse(WritableContent content)
	{
		if (content == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301958028));
		}
		if (content is DatedIdentifier result)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null)
		{
			return new DatedIdentifier(collection);
		}
		return null;
	}

	public static DatedIdentifier ParseTagged(CellRangeExpression expression, bool isExplicit)
	{
		return new DatedIdentifier(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public ConfigDefaults GetIdentifier()
	{
		return this.identifier;
	}

	public System.DateTime GetIssuedAt()
	{
		return this.issuedAt.GetDateTimeInWindow(2049);
	}

	public Asn1UtcTime GetIssuedAtValue()
	{
		return this.issuedAt;
	}

	public Org.BouncyCastle.Math.BigInteger GetNonceValue()
	{
		return this.nonce?.axfv();
	}

	public Asn1Integer GetNonce()
	{
		return this.nonce;
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(3);
		vector.aguv(this.identifier, this.issuedAt);
		vector.agux(this.nonce);
		return new DerSequence(vector);
	}
}
