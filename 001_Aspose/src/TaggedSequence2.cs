/*
 * Holds the fields of an X.509 certificate body and encodes them as a DER sequence. The public
 * constructor requires every mandatory part, allows the two unique IDs and the extensions to be
 * null, and substitutes Asn1Integer.axfl for a missing version. FromObject, FromParser and
 * FromParserStrict build an instance from parsed ASN.1 input instead. Open writes the fields in
 * their fixed order and tags the optional ones.
 */
using System;

internal sealed partial class TaggedSequence2 : WritableContent
{
	private readonly Asn1Integer version;
	private readonly Asn1Integer serialNumber;
	private readonly FunctionWrapper signature;
	private readonly ConfigDefaults issuer;
	private readonly CipherPair validity;
	private readonly ConfigDefaults subject;
	private readonly ValueWrapper subjectPublicKeyInfo;
	private readonly ByteBuffer4 issuerUniqueId;
	private readonly ByteBuffer4 subjectUniqueId;
	private readonly OrderedKeyMap extensions;
	private readonly Asn1Collection sequence;

	public TaggedSequence2(Asn1Integer version, Asn1Integer serialNumber, FunctionWrapper signature, ConfigDefaults issuer,
		CipherPair validity, ConfigDefaults subject, ValueWrapper subjectPublicKeyInfo,
		ByteBuffer4 issuerUniqueId, ByteBuffer4 subjectUniqueId, OrderedKeyMap extensions)
	{
		this.version = version ?? Asn1Integer.axfl;
		this.serialNumber = serialNumber ?? throw new System.ArgumentNullException(StringTable.xjd(-301740446));
		this.signature = signature ?? throw new System.ArgumentNullException(StringTable.xjd(-301740449));
		this.issuer = issuer ?? throw new System.ArgumentNullException(StringTable.xjd(-301740460));
		this.validity = validity ?? throw new System.ArgumentNullException(StringTable.xjd(-301740479));
		this.subject = subject ?? throw new System.ArgumentNullException(StringTable.xjd(-301740098));
		this.subjectPublicKeyInfo = subjectPublicKeyInfo ?? throw new System.ArgumentNullException(StringTable.xjd(-301740117));
		this.issuerUniqueId = issuerUniqueId;
		this.subjectUniqueId = subjectUniqueId;
		this.extensions = extensions;

		// An issuer for which bsdv returns true is rejected even though it is not null.
		if (this.issuer.bsdv())
		{
			throw new System.ArgumentException(StringTable.xjd(-301740518));
		}

		this.sequence = null;
	}

	public static TaggedSequence2 FromObject(object obj)
	{
		if (obj == null)
			return null;

		// An existing instance is returned as it is; anything else is parsed through
		// Asn1Collection.FromObject.
		if (obj is TaggedSequence2 it)
			return it;

		return new TaggedSequence2(Asn1Collection.FromObject(obj));
	}

	public static TaggedSequence2 FromParser(CellRangeExpression taggedObj, bool isExplicit)
	{
		return new TaggedSequence2(Asn1Collection.FromStream(taggedObj, isExplicit));
	}

	public static TaggedSequence2 FromParserStrict(CellRangeExpression taggedObj, bool isExplicit)
	{
		return new TaggedSequence2(Asn1Collection.FromStreamOptional(taggedObj, isExplicit));
	}

	public int GetVersionNumber()
	{
		// Adds one to the stored value, so a stored 0 reports version 1 and a stored 2 reports
		// version 3.
		return version.axfx() + 1;
	}

	public Asn1Integer GetVersion()
	{
		return version;
	}

	public Asn1Integer GetSerialNumber()
	{
		return serialNumber;
	}

	public FunctionWrapper GetSignatureAlgorithm()
	{
		return signature;
	}

	public ConfigDefaults GetIssuer()
	{
		return issuer;
	}

	public CipherPair GetValidity()
	{
		return validity;
	}

	public Asn1Time GetNotBefore()
	{
		// Reads the first member of the validity pair; GetNotAfter reads the second.
		return GetValidity().GetFirst();
	}

	public Asn1Time GetNotAfter()
	{
		return GetValidity().GetSecond();
	}

	public ConfigDefaults GetSubject()
	{
		return subject;
	}

	public ValueWrapper GetSubjectPublicKeyInfo()
	{
		return subjectPublicKeyInfo;
	}

	public ByteBuffer4 GetIssuerUniqueId()
	{
		return issuerUniqueId;
	}

	public ByteBuffer4 GetSubjectUniqueId()
	{
		return subjectUniqueId;
	}

	public OrderedKeyMap GetExtensions()
	{
		return extensions;
	}

	public override BinaryObject Open()
	{
		// A stored sequence is reused only when the blcm check passes; otherwise the fields are
		// encoded again.
		if (sequence != null && CipherModes.blcm(CipherModes.blcg, true))
		{
			return sequence;
		}

		Asn1Vector vector = new Asn1Vector(10);

		// The version goes in explicit tag 0 and is left out when axfu(0) returns true.
		if (!version.axfu(0))
		{
			vector.aguv(new TaggedObject(true, 0, version));
		}
		// The six required fields follow in this order, then issuerUniqueId and subjectUniqueId
		// under implicit tags 1 and 2, then extensions under explicit tag 3.
		vector.aguv(new WritableContent[] { serialNumber, signature, issuer, validity, subject, subjectPublicKeyInfo });
		vector.aguv(false, 1, issuerUniqueId);
		vector.aguv(false, 2, subjectUniqueId);
		vector.aguv(true, 3, extensions);

		return new DerSequence(vector);
	}
}
