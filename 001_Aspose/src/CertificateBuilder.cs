/*
 * Collects the parts of an ASN.1 structure through chained calls and assembles them in Build.
 * Names, defaults, integers, operands, dates and buffered extensions all go into one ExtensionSet,
 * and attributes go into a separate list. Build wraps the serial number, the fields and the
 * attributes in a DerSequence. It then produces the Issuer from the signer, an issuer reference, a
 * query result or a default, in that order of precedence. The setters for these sources throw
 * InvalidOperationException when certain conflicting sources are already set.
 */
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Math;

internal sealed class CertificateBuilder
{
	private readonly BigInteger serialNumber;

	/// <summary>
	/// Kept in call order; Build appends them as a third element only when the list is not empty.
	/// </summary>
	private readonly List<DataSourceBase> attributes = new List<DataSourceBase>();

	private IValueReader signer;

	/// <summary>
	/// Buffered separately and merged into fields only during Build, and only when not empty.
	/// </summary>
	private readonly PropertyCollection2 extensions = new PropertyCollection2();

	private readonly ExtensionSet fields = new ExtensionSet();

	private ReferenceWrapper issuerReference;

	private int issuerKind = 2;

	private ChainMember[] chainMembers;

	private JvfSource randomSource;

	private QueryResult queryResult;

	private char[] password;

	private ByteBuffer7 keyBuffer;

	private DataSource2 keySource;

	public CertificateBuilder(BigInteger serialNumber)
	{
		this.serialNumber = serialNumber;
	}

	public CertificateBuilder WithExtensions(ChainMember[] members)
	{
		chainMembers = members;
		return this;
	}

	public CertificateBuilder WithSubject(FlagOperand operand)
	{
		return AddSubjectName(EcPointEncoder.Encode(operand));
	}

	public CertificateBuilder WithSubject(ValueWrapper name)
	{
		return AddSubjectName(name);
	}

	/// <summary>
	/// Null names are skipped, as are null defaults and null integers in the adders below.
	/// </summary>
	public CertificateBuilder AddSubjectName(ValueWrapper name)
	{
		if (name != null)
		{
			fields.AddSubject(name);
		}
		return this;
	}

	public CertificateBuilder AddIssuerDefaults(ConfigDefaults defaults)
	{
		if (defaults != null)
		{
			fields.Add(defaults);
		}
		return this;
	}

	public CertificateBuilder AddSubjectDefaults(ConfigDefaults defaults)
	{
		if (defaults != null)
		{
			fields.AddSubject(defaults);
		}
		return this;
	}

	public CertificateBuilder AddInteger(BigInteger value)
	{
		if (value != null)
		{
			fields.Add(new Asn1Integer(value));
		}
		return this;
	}

	public CertificateBuilder AddInteger(Asn1Integer value)
	{
		if (value != null)
		{
			fields.Add(value);
		}
		return this;
	}

	/// <summary>
	/// No null check here, nor in WithValidityDates, AddExtension or AddAttribute.
	/// </summary>
	public CertificateBuilder AddOperands(BinaryOperandPair operands)
	{
		fields.Add(operands);
		return this;
	}

	public CertificateBuilder WithValidityDates(DateTime? notBefore, DateTime? notAfter)
	{
		fields.Add(notBefore, notAfter);
		return this;
	}

	public CertificateBuilder AddExtension(ObjectIdentifier oid, bool critical, WritableContent value)
	{
		extensions.Add(oid, critical, value);
		return this;
	}

	public CertificateBuilder AddExtension(ObjectIdentifier oid, bool critical, byte[] value)
	{
		extensions.Add(oid, critical, value);
		return this;
	}

	public CertificateBuilder AddAttribute(DataSourceBase attribute)
	{
		attributes.Add(attribute);
		return this;
	}

	/// <summary>
	/// Calling it again just replaces the reader; Build checks signer before every other source.
	/// </summary>
	public CertificateBuilder WithSigner(IValueReader reader)
	{
		if (issuerReference != null || randomSource != null || queryResult != null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301762066));
		}
		signer = reader;
		return this;
	}

	public CertificateBuilder WithValidity(ValiditySpec validity)
	{
		// The check omits signer, so a signer set earlier still wins in Build.
		if (issuerReference != null || randomSource != null || queryResult != null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301762066));
		}
		issuerKind = 2;
		issuerReference = new ReferenceWrapper(validity);
		return this;
	}

	public CertificateBuilder WithValidity(int kind, ValiditySpec validity)
	{
		// Runs before the kind check, so a second call throws InvalidOperationException even with
		// a bad kind such as 4.
		if (issuerReference != null || randomSource != null || queryResult != null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301762066));
		}
		if (kind != 2 && kind != 3)
		{
			throw new ArgumentException(StringTable.GetString(-301762241));
		}
		issuerKind = kind;
		issuerReference = new ReferenceWrapper(validity);
		return this;
	}

	public CertificateBuilder WithQueryResult(QueryResult result)
	{
		if (signer != null || randomSource != null || issuerReference != null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301762212));
		}
		queryResult = result;
		return this;
	}

	public CertificateBuilder WithDefaultRandom()
	{
		// Does not check queryResult; if both are set, Build takes the query result branch first.
		if (signer != null || issuerReference != null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301762212));
		}
		randomSource = ByteBufferFactory.Instance;
		return this;
	}

	public CertificateBuilder WithKeySource(DataSource2 source, char[] secret)
	{
		return SetKeySource(source, secret);
	}

	public CertificateBuilder SetKeySource(DataSource2 source, char[] secret)
	{
		keySource = source;
		password = secret;
		return this;
	}

	public CertificateBuilder WithKeyData(ConfigDefaults defaults)
	{
		return WithKeyBuffer(new ByteBuffer7(defaults));
	}

	public CertificateBuilder WithKeyBuffer(ByteBuffer7 buffer)
	{
		keyBuffer = buffer;
		return this;
	}

	public SignedCertificate Build()
	{
		// Capacity 3 covers serial, fields and attributes; without attributes only two elements
		// are added.
		Asn1Vector vector = new Asn1Vector(3);
		vector.Add(new Asn1Integer(serialNumber));
		// Must happen before fields.Generate so the extensions are part of the second element.
		if (!extensions.IsEmpty())
		{
			fields.Add(extensions.Generate());
		}
		vector.Add(fields.Generate());
		if (attributes.Count > 0)
		{
			Asn1Vector attributeVector = new Asn1Vector(attributes.Count);
			foreach (DataSourceBase item in attributes)
			{
				attributeVector.Add(new ChainMember(item.GetIdentifier(), item.GetValues()));
			}
			vector.Add(new DerSequence(attributeVector));
		}
		CellRange4 body = CellRange4.FromObject(new DerSequence(vector));
		Issuer issuer;
		if (signer != null)
		{
			Key key = body.GetSheet();
			SignatureBuilder builder;
			// If either key part is missing, signing starts from the secondary part, and
			// keyBuffer, when set, is preferred over keySource and password.
			if (key.GetPrimary() == null || key.GetSecondary() == null)
			{
				builder = new SignatureBuilder(body.GetSheet().GetSecondary());
				if (keyBuffer != null)
				{
					builder.SetKey(keyBuffer);
				}
				else
				{
					builder.SetKey(keySource, password);
				}
			}
			else
			{
				builder = new SignatureBuilder(body);
			}
			issuer = new Issuer(builder.Sign(signer));
		}
		else if (issuerReference != null)
		{
			issuer = new Issuer(issuerKind, issuerReference);
		}
		else if (queryResult != null)
		{
			// Query results always use kind 3, whatever issuerKind holds.
			issuer = new Issuer(3, new ReferenceWrapper(queryResult));
		}
		else if (randomSource != null)
		{
			issuer = new Issuer();
		}
		else
		{
			issuer = new Issuer();
		}
		// chainMembers stays null unless WithExtensions was called.
		return new SignedCertificate(new ChainLink(body, issuer, chainMembers));
	}
}
