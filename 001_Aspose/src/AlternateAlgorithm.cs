/*
 * Computes an elliptic-curve shared value from a stored private key and a peer's public key.
 * Assign must run first: it converts the parameters with KeyConverter2 and keeps them only when
 * the result is an EcDomain. Derive passes that key and the peer key to ComputePoint, which checks
 * that both share one domain, normalizes the peer point, optionally applies the cofactor,
 * multiplies and returns a field element.
 */
using System;
using System.Runtime.CompilerServices;

internal class AlternateAlgorithm : IBigValueStore
{
	protected internal EcDomain PrivateKey;

	public AlternateAlgorithm()
	{
	}

	public virtual void Assign(CipherParameters parameters)
	{
		EcDomain key = KeyConverter2.akhe(parameters) as EcDomain;
		if (key == null)
		{
			throw new ArgumentException(StringTable.xjd(-301817052));
		}
		PrivateKey = key;
	}

	public virtual int Version()
	{
		return PrivateKey.bhky().atja().oqr();
	}

	public virtual Org.BouncyCastle.Math.BigInteger Derive(CipherParameters parameters)
	{
		// The cast throws InvalidCastException when parameters is not a NamedReference, and
		// PrivateKey is null until Assign succeeds.
		return ComputePoint(PrivateKey, (NamedReference)parameters).ToBigInteger();
	}

	internal static FieldElement2 ComputePoint(EcDomain privateKey, NamedReference publicKey)
	{
		EcDomain2 domain = privateKey.bhky();
		if (!domain.Equals(publicKey.bhky()))
		{
			throw new InvalidOperationException(StringTable.xjd(-301816980));
		}
		IPoint point = PointMath.NormalizeOnCurve(domain.atja(), publicKey.GetReference());
		if (point.acdi())
		{
			throw new InvalidOperationException(StringTable.xjd(-301817678));
		}
		Org.BouncyCastle.Math.BigInteger scalar = privateKey.GetKeyValue();
		Org.BouncyCastle.Math.BigInteger cofactor = domain.atjd();
		// When the cofactor differs from cjkc, the scalar is rebuilt from atje and atjc and the
		// point is multiplied by the cofactor before the main multiplication.
		if (!cofactor.Equals(Org.BouncyCastle.Math.BigInteger.cjkc))
		{
			scalar = domain.atje().cjln(scalar).cjlc(domain.atjc());
			point = PointMath.MultiplyByScalar(point, cofactor);
		}
		IPoint result = point.accu(scalar).acdh();
		if (result.acdi())
		{
			throw new InvalidOperationException(StringTable.xjd(-301817728));
		}
		return result.accy();
	}
}
