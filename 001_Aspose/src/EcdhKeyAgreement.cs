/*
 * Holds an EcDomain key set by Assign and combines it with a peer NamedReference.
 * ComputeSharedSecret requires both keys to report equal bhky() domains and builds a scalar from
 * domain values and the private apec(). It maps the peer reference to a point with PointMath.ajub,
 * applies accu with that scalar and then acdh, and returns accy() of the result, which Derive
 * converts with maz(). If either point reports acdi(), it throws.
 */
using System;

internal class EcdhKeyAgreement : IBigValueStore
{
	public EcdhKeyAgreement()
	{
	}

	/// <summary>
	/// Must run before Version or Derive, because both read privateKey.
	/// </summary>
	public virtual void Assign(CipherParameters parameters)
	{
		EcDomain key = KeyConverter2.akhe(parameters) as EcDomain;
		if (key == null)
		{
			throw new ArgumentException(StringTable.xjd(-301817655));
		}
		this.privateKey = key;
	}

	public virtual int Version()
	{
		return this.privateKey.bhky().atja().oqr();
	}

	public virtual Org.BouncyCastle.Math.BigInteger Derive(CipherParameters parameters)
	{
		return EcdhKeyAgreement.ComputeSharedSecret(this.privateKey, (NamedReference)parameters).maz();
	}

	internal static FieldElement2 ComputeSharedSecret(EcDomain privateKey, NamedReference publicKey)
	{
		EcDomain2 domain = privateKey.bhky();
		if (!domain.Equals(publicKey.bhky()))
		{
			throw new InvalidOperationException(StringTable.xjd(-301817840));
		}
		Org.BouncyCastle.Math.BigInteger m = domain.atjd().cjln(privateKey.apec()).cjlc(domain.atjc());
		IPoint point = PointMath.ajub(domain.atja(), publicKey.GetReference());
		if (point.acdi())
		{
			throw new InvalidOperationException(StringTable.xjd(-301817755));
		}
		IPoint result = point.accu(m).acdh();
		if (result.acdi())
		{
			throw new InvalidOperationException(StringTable.xjd(-301817430));
		}
		return result.accy();
	}

	private EcDomain privateKey;
}
