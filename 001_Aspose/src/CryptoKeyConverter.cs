/*
 * Converts between .NET certificate and DSA/RSA key objects and the program's own wrapper types.
 * Certificates pass through DataSource byte wrappers built from the certificate's raw encoded
 * bytes. Key conversions export .NET parameters and rebuild them as BouncyCastle BigInteger-based
 * objects, pairing public and private parts in an OperandPair. The reverse path fills
 * RSAParameters from one of three holder types and imports them into a new
 * RSACryptoServiceProvider. When no CspParameters is passed, that provider gets a fresh GUID-named
 * container.
 */
using Org.BouncyCastle.Math;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal static class CryptoKeyConverter
{
    public static X509Certificate ToX509Certificate(BoundRangeWrapper c)
    {
        // Serializes the wrapper with ToBytesOf using a table string, then parses those bytes as
        // an X509Certificate2.
        return new X509Certificate2(c.ToBytesOf(StringTable.xjd(-301979465)));
    }

    public static X509Certificate ToX509Certificate(DataSource c)
    {
        // Token() supplies the value for the BoundRangeWrapper overload above.
        return ToX509Certificate(c.Token());
    }

    public static DataSource FromX509Certificate(X509Certificate c)
    {
        return new DataSource(c.GetRawCertData());
    }

    public static DataSource FromX509Certificate(X509Certificate2 c)
    {
        return new DataSource(c.RawData);
    }

    public static ValueWrapper ToCertificateInfo(X509Certificate2 c)
    {
        if (c == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301625062));
        }
        // The certificate's raw bytes go through DataSource.xmf and then EcPointEncoder.lbg; a
        // null certificate is rejected first.
        return EcPointEncoder.lbg(FromX509Certificate(c).xmf());
    }

    public static byte[] ExportCertificateData(X509Certificate2 c)
    {
        if (c == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301625065));
        }
        // Uses the same ToBytesOf argument as ToX509Certificate, so its output can be parsed back
        // by that method.
        return ToCertificateInfo(c).ToBytesOf(StringTable.xjd(-301979465));
    }

    public static OperandPair ToKeyPair(DSA c)
    {
        // Exporting with private parameters throws CryptographicException when the key has no
        // exportable private part.
        return ToKeyPair(c.ExportParameters(includePrivateParameters: true));
    }

    public static OperandPair ToKeyPair(DSAParameters c)
    {
        DhPublicKey publicKey = ToDsaPublicKey(c);
        // The private key takes X plus a value read from the public key just built, so
        // ToDsaPublicKey must run first.
        BigIntegerKey3 privateKey = new BigIntegerKey3(ToBigInteger(c.X), publicKey.aalj());
        return new OperandPair(publicKey, privateKey);
    }

    public static DhPublicKey ToDsaPublicKey(DSA c)
    {
        return ToDsaPublicKey(c.ExportParameters(includePrivateParameters: false));
    }

    public static DhPublicKey ToDsaPublicKey(DSAParameters c)
    {
        // Seed and Counter travel together; without a seed the validation parameters are null and
        // Counter is ignored.
        ByteKey validationParameters = ((c.Seed != null) ? new ByteKey(c.Seed, c.Counter) : null);
        DsaParameters2 dsaParameters = new DsaParameters2(ToBigInteger(c.P), ToBigInteger(c.Q), ToBigInteger(c.G), validationParameters);
        return new DhPublicKey(ToBigInteger(c.Y), dsaParameters);
    }

    public static OperandPair ToKeyPair(RSA c)
    {
        return ToKeyPair(c.ExportParameters(includePrivateParameters: true));
    }

    public static OperandPair ToKeyPair(RSAParameters c)
    {
        PrimeGroupParameters publicKey = ToRsaPublicKey(c);
        // The first two arguments are read back from the public key built from Modulus and
        // Exponent, followed by D, P, Q, DP, DQ and InverseQ.
        DomainParameterSet privateKey = new DomainParameterSet(publicKey.GetPrime(), publicKey.GetModulus(), ToBigInteger(c.D), ToBigInteger(c.P), ToBigInteger(c.Q), ToBigInteger(c.DP), ToBigInteger(c.DQ), ToBigInteger(c.InverseQ));
        return new OperandPair(publicKey, privateKey);
    }

    public static PrimeGroupParameters ToRsaPublicKey(RSA c)
    {
        return ToRsaPublicKey(c.ExportParameters(includePrivateParameters: false));
    }

    public static PrimeGroupParameters ToRsaPublicKey(RSAParameters c)
    {
        // ToRsaParameters reads this object back with GetPrime as the modulus and GetModulus as
        // the exponent, or as D when axvq() is true.
        return new PrimeGroupParameters(false, ToBigInteger(c.Modulus), ToBigInteger(c.Exponent));
    }

    public static OperandPair ToKeyPair(AsymmetricAlgorithm c)
    {
        // Only DSA and RSA are handled; any other algorithm type ends in ArgumentException.
        if (c is DSA dSA)
        {
            return ToKeyPair(dSA);
        }
        if (c is RSA rSA)
        {
            return ToKeyPair(rSA);
        }
        throw new ArgumentException(StringTable.xjd(-301625076), StringTable.xjd(-301624986));
    }

    public static RSA ToRsaProvider(PrimeGroupParameters c)
    {
        return CreateProvider(ToRsaParameters(c));
    }

    public static RSA ToRsaProvider(PrimeGroupParameters c, CspParameters e)
    {
        return CreateProvider(ToRsaParameters(c), e);
    }

    public static RSA ToRsaProvider(DomainParameterSet c)
    {
        return CreateProvider(ToRsaParameters(c));
    }

    public static RSA ToRsaProvider(DomainParameterSet c, CspParameters e)
    {
        return CreateProvider(ToRsaParameters(c), e);
    }

    public static RSA ToRsaProvider(ParameterSource c)
    {
        return CreateProvider(ToRsaParameters(c));
    }

    public static RSA ToRsaProvider(ParameterSource c, CspParameters e)
    {
        return CreateProvider(ToRsaParameters(c), e);
    }

    public static RSAParameters ToRsaParameters(PrimeGroupParameters c)
    {
        RSAParameters result = default(RSAParameters);
        result.Modulus = c.GetPrime().cjlr();
        if (c.axvq())
        {
            // Treated as a private exponent padded to the modulus width, for example to 256 bytes
            // when Modulus is 256 bytes; Exponent stays null.
            result.D = ToFixedBytes(c.GetModulus(), result.Modulus.Length);
        }
        else
        {
            // Public case: only Modulus and Exponent are set, and every private field stays null.
            result.Exponent = c.GetModulus().cjlr();
        }
        return result;
    }

    public static RSAParameters ToRsaParameters(DomainParameterSet c)
    {
        RSAParameters result = default(RSAParameters);
        result.Modulus = c.GetPrime().cjlr();
        result.Exponent = c.GetQ().cjlr();
        result.P = c.GetJ().cjlr();
        result.Q = c.GetSeed().cjlr();
        // RSACryptoServiceProvider.ImportParameters expects D to match Modulus length and DP, DQ
        // and InverseQ to match the prime lengths, so these are padded rather than taken as-is.
        result.D = ToFixedBytes(c.GetModulus(), result.Modulus.Length);
        result.DP = ToFixedBytes(c.GetCofactor(), result.P.Length);
        result.DQ = ToFixedBytes(c.GetValidationBits(), result.Q.Length);
        result.InverseQ = ToFixedBytes(c.GetOrder(), result.Q.Length);
        return result;
    }

    public static RSAParameters ToRsaParameters(ParameterSource c)
    {
        RSAParameters result = default(RSAParameters);
        // The ParameterSource getters map in order onto Modulus, Exponent, P, Q, D, DP, DQ and
        // InverseQ.
        result.Modulus = c.GetCurveA().cjlr();
        result.Exponent = c.GetCurveB().cjlr();
        result.P = c.GetCurveGx().cjlr();
        result.Q = c.GetCurveGy().cjlr();
        result.D = ToFixedBytes(c.GetCurveP(), result.Modulus.Length);
        result.DP = ToFixedBytes(c.GetCurveN(), result.P.Length);
        result.DQ = ToFixedBytes(c.GetCurveH(), result.Q.Length);
        result.InverseQ = ToFixedBytes(c.GetCurveS(), result.Q.Length);
        return result;
    }

    private static byte[] ToFixedBytes(BigInteger c, int e)
    {
        // The helper takes the length first and the value second.
        return BigIntegerGenerator.ToFixedLengthBytes(e, c);
    }

    private static RSACryptoServiceProvider CreateProvider(RSAParameters c)
    {
        CspParameters cspParameters = new CspParameters();
        // A fresh GUID per call gives each provider its own key container instead of reusing one
        // by name.
        cspParameters.KeyContainerName = string.Format(StringTable.xjd(-301625005), Guid.NewGuid());
        return CreateProvider(c, cspParameters);
    }

    private static RSACryptoServiceProvider CreateProvider(RSAParameters c, CspParameters e)
    {
        RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider(e);
        // The imported parameters replace the key held by the provider's container.
        rSACryptoServiceProvider.ImportParameters(c);
        return rSACryptoServiceProvider;
    }

    private static BigInteger ToBigInteger(byte[] c)
    {
        // Sign 1 reads the bytes as an unsigned big-endian magnitude, so { 0xFF } becomes 255, not
        // -1.
        return new BigInteger(1, c);
    }
}
