/*
 * Performs an elliptic-curve MQV key agreement. Assign stores this party's static and ephemeral
 * key parameters, and it must run before Version or Derive. Derive takes the peer's static and
 * ephemeral public keys and checks that they share this key's domain. It combines them with both
 * own secrets in ComputeAgreement and returns the x coordinate of the normalised shared point.
 * Version returns the curve's field size.
 */
using System;

internal class KeyAgreement : IBigValueStore
{
    protected internal EcKeyParameters2 KeyParameters;
    public KeyAgreement()
    {
    }
    public virtual void Assign(CipherParameters parameters)
    {
        EcKeyParameters2 key = KeyConverter2.ToKeyParameters(parameters) as EcKeyParameters2;
        if (key == null)
        {
            // Thrown when the given parameters do not convert to this key type; the previous key
            // stays in place.
            throw new System.ArgumentException(StringTable.GetString(-301817511));
        }
        KeyParameters = key;
    }
    public virtual int Version()
    {
        return KeyParameters.GetStaticKey().GetParameters().GetCurve().GetFieldSize();
    }
    public virtual Org.BouncyCastle.Math.BigInteger Derive(CipherParameters parameters)
    {
        // A parameter object of any other type fails this cast.
        FieldPair pair = (FieldPair)parameters;
        EcDomain staticKey = KeyParameters.GetStaticKey();
        EcDomain2 domain = staticKey.GetParameters();
        // The peer's static key must use the same curve domain as the stored static key.
        if (!domain.Equals(pair.GetFirstField().GetParameters()))
        {
            throw new System.InvalidOperationException(StringTable.GetString(-301816158));
        }
        IPoint agreed = ComputeAgreement(domain, staticKey, KeyParameters.GetEphemeralKey(), KeyParameters.GetEphemeralPublicKey(), pair.GetFirstField(), pair.GetSecondField()).Normalize();
        // A point at infinity yields no usable shared value, so it is rejected.
        if (agreed.IsInfinity())
        {
            throw new System.InvalidOperationException(StringTable.GetString(-301816093));
        }
        return agreed.GetX().ToBigInteger();
    }
    private static IPoint ComputeAgreement(EcDomain2 domain, EcDomain staticKey, EcDomain ephemeralKey, NamedReference ephemeralPublic, NamedReference otherStatic, NamedReference otherEphemeral)
    {
        Org.BouncyCastle.Math.BigInteger order = domain.GetOrder();
        // Half the order's bit length, rounded up. A 256-bit order gives halfBits 128 and power
        // 2^128.
        int halfBits = (order.BitLength() + 1) / 2;
        Org.BouncyCastle.Math.BigInteger power = Org.BouncyCastle.Math.BigInteger.One.ShiftLeft(halfBits);
        Curve curve = domain.GetCurve();
        IPoint otherEphemeralPoint;
        Org.BouncyCastle.Math.BigInteger scaled;
        IPoint ownEphemeralPoint = PointMath.ImportPoint(curve, ephemeralPublic.GetReference());
        IPoint otherStaticPoint = PointMath.ImportPoint(curve, otherStatic.GetReference());
        otherEphemeralPoint = PointMath.ImportPoint(curve, otherEphemeral.GetReference());
        // Keeps the low halfBits bits of the x coordinate and sets bit halfBits, giving x mod 2^h
        // plus 2^h.
        Org.BouncyCastle.Math.BigInteger ownBar = ownEphemeralPoint.GetX().ToBigInteger().Mod(power).SetBit(halfBits);
        // Own implicit value: static secret times ownBar plus ephemeral secret, reduced mod the
        // order.
        Org.BouncyCastle.Math.BigInteger secret = staticKey.GetSecret().Multiply(ownBar).Add(ephemeralKey.GetSecret()).Mod(order);
        Org.BouncyCastle.Math.BigInteger otherBar = otherEphemeralPoint.GetX().ToBigInteger().Mod(power).SetBit(halfBits);
        scaled = domain.GetCofactor().Multiply(secret).Mod(order);
        // Returns cofactor·s times the peer's ephemeral point, plus otherBar·cofactor·s times the
        // peer's static point.
        return PointMath.SumOfProducts(otherStaticPoint, otherBar.Multiply(scaled).Mod(order), otherEphemeralPoint, scaled);
    }
}
