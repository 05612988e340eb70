/*
 * Builds a CertificateValidationRequest from an algorithm reference, the data and an optional
 * nonce, plus builder state: a signer identifier, a PublicKeyInfo2 value and accumulated
 * attributes. Every Generate, SignNamed and GenerateFromPath overload ends in the three-argument
 * GenerateFromPath. Name-based overloads wrap the name in an ObjectIdentifier, and the resolver
 * turns identifiers into a FunctionWrapper. The state persists across calls, so one builder
 * produces requests sharing the same settings.
 */
using System;

internal sealed class SignatureBuilder
{
	private readonly IResolver resolver;

	private ObjectIdentifier signerId;

	private PublicKeyInfo2 digest;

	private readonly PropertyCollection2 attributes = new PropertyCollection2();

	public SignatureBuilder()
		: this((IResolver)FormatRegistry.Instance)
	{
	}

	public SignatureBuilder(IResolver resolver)
	{
		// A null resolver is rejected here, so Generate can call it without a check.
		this.resolver = resolver ?? throw new ArgumentNullException(StringTable.xjd(-301660286));
	}

	public void SetSignerId(ObjectIdentifier id)
	{
		this.signerId = id;
	}

	public void SetSignerName(string name)
	{
		this.SetSignerId(new ObjectIdentifier(name));
	}

	public void SetDigest(PublicKeyInfo2 value)
	{
		this.digest = value;
	}

	public void SetDetached(bool detached)
	{
		this.SetDigest(PublicKeyInfo2.upj(detached));
	}

	public void AddAttribute(ObjectIdentifier id, bool critical, WritableContent value)
	{
		// Attributes accumulate across calls, and nothing in this class removes them.
		attributes.bjnc(id, critical, value);
	}

	public void AddAttributeBytes(ObjectIdentifier id, bool critical, byte[] value)
	{
		attributes.bjnc(id, critical, value);
	}

	public CertificateValidationRequest SignNamed(string name, byte[] data)
	{
		return this.SignNamed(name, data, null);
	}

	public CertificateValidationRequest SignNamed(string name, byte[] data, Org.BouncyCastle.Math.BigInteger nonce)
	{
		if (name == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301660161));
		}
		return this.Generate(new ObjectIdentifier(name), data, nonce);
	}

	public CertificateValidationRequest Generate(ObjectIdentifier id, byte[] data)
	{
		return this.Generate(id, data, null);
	}

	public CertificateValidationRequest Generate(ObjectIdentifier id, byte[] data, Org.BouncyCastle.Math.BigInteger nonce)
	{
		FunctionWrapper function = resolver.Resolve(id);
		return this.GenerateFromPath(function, data, nonce);
	}

	public CertificateValidationRequest GenerateFromPath(FunctionWrapper function, byte[] data)
	{
		return this.GenerateFromPath(function, data, null);
	}

	public CertificateValidationRequest GenerateFromPath(FunctionWrapper function, byte[] data, Org.BouncyCastle.Math.BigInteger nonce)
	{
		if (function == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301660172));
		}
		AlgorithmIdentifier3 algorithm = new AlgorithmIdentifier3(function, data);
		Asn1Integer nonceValue = ((nonce == null) ? null : new Asn1Integer(nonce));
		// Attributes are passed only when bjne() is false; otherwise the extensions slot is null,
		// as is the nonce when none was given.
		OrderedKeyMap extensions = ((!attributes.bjne()) ? attributes.bjnd() : null);
		return new CertificateValidationRequest(new ReferenceFormula(algorithm, signerId, nonceValue, digest, extensions));
	}
}
