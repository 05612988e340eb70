/*
 * Creates a signature verifier for an X.509 certificate. The algorithm string picks DSA, ECDSA or
 * RSA, and any other value throws NotSupportedException. DSA and RSA rebuild a key from the
 * certificate's public key bytes and wrap a .NET signature deformatter set to the given hash
 * algorithm, together with the key size. ECDSA checks the key algorithm, resolves the curve from
 * the parameter OID, splits the uncompressed point and validates it before creating the ECDsa
 * instance.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

#nullable disable

internal static class SignatureVerifierFactory
{
  internal static ISignatureVerifier CreateVerifier(
    X509Certificate2 certificate,
    string algorithm,
    string hashAlgorithm)
  {
    // Only three predicates are checked, in order: IsEmptyLiteral chooses DSA, IsTrueLiteral
    // chooses ECDSA and IsFalseLiteral chooses RSA. The hash algorithm is not passed to the ECDSA
    // verifier.
    return AsnEncoding.IsEmptyLiteral(algorithm) ? SignatureVerifierFactory.CreateDsaVerifier(certificate, hashAlgorithm) : (AsnEncoding.IsTrueLiteral(algorithm) ? SignatureVerifierFactory.CreateEcdsaVerifier(certificate) : (AsnEncoding.IsFalseLiteral(algorithm) ? SignatureVerifierFactory.CreateRsaVerifier(certificate, hashAlgorithm) : throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581072880), (object) algorithm))));
  }

  private static ISignatureVerifier CreateDsaVerifier(X509Certificate certificate, string hashAlgorithm)
  {
    // The DSA key is built from a fixed decoded OID plus the certificate's own parameter and key
    // bytes, and the key size is taken from the resulting key.
    PublicKey publicKey = new PublicKey(new Oid(StringDecoder2.GetString(1581106527)), new AsnEncodedData(certificate.GetKeyAlgorithmParameters()), new AsnEncodedData(certificate.GetPublicKey()));
    AsymmetricAlgorithm key = publicKey.Key;
    DSASignatureDeformatter signatureDeformatter = new DSASignatureDeformatter(key);
    signatureDeformatter.SetHashAlgorithm(hashAlgorithm);
    return (ISignatureVerifier) new SignatureVerifierAdapter((AsymmetricSignatureDeformatter) signatureDeformatter, DraneZo.Security.SignatureAlgorithmType.Dsa, key.KeySize);
  }

  private static ISignatureVerifier CreateRsaVerifier(X509Certificate certificate, string hashAlgorithm)
  {
    EmbeddedBlob2 keyBlob = new EmbeddedBlob2(certificate.GetPublicKey());
    RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider();
    RSAParameters parameters = new RSAParameters();
    parameters.Modulus = keyBlob.GetPayload();
    // EmbeddedBlob2 splits the public key bytes: the payload becomes the RSA modulus and the
    // trailer the exponent.
    parameters.Exponent = keyBlob.GetTrailer();
    cryptoServiceProvider.ImportParameters(parameters);
    RSAPKCS1SignatureDeformatter signatureDeformatter = new RSAPKCS1SignatureDeformatter((AsymmetricAlgorithm) cryptoServiceProvider);
    signatureDeformatter.SetHashAlgorithm(hashAlgorithm);
    return (ISignatureVerifier) new SignatureVerifierAdapter((AsymmetricSignatureDeformatter) signatureDeformatter, DraneZo.Security.SignatureAlgorithmType.Rsa, cryptoServiceProvider.KeySize);
  }

  private static ISignatureVerifier CreateEcdsaVerifier(X509Certificate certificate)
  {
    string keyAlgorithm = certificate.GetKeyAlgorithm();
    // The certificate's key algorithm must equal the decoded expected value, or an
    // ArgumentException naming the actual algorithm is thrown.
    if (keyAlgorithm != StringDecoder2.GetString(1581106535))
      throw new ArgumentException(string.Format(StringDecoder2.GetString(1580947496), (object) keyAlgorithm));
    AsnElement algorithmParameters = new AsnElement(certificate.GetKeyAlgorithmParameters());
    // The algorithm parameters are decoded as an object identifier, and ECCurve.CreateFromValue
    // resolves it to a named curve.
    ECCurve curve = SignatureVerifierFactory.CreateCurve(algorithmParameters.DecodeObjectIdentifier());
    byte[] x;
    byte[] y;
    SignatureVerifierFactory.SplitPublicKeyPoint(certificate.GetPublicKey(), out x, out y);
    ECParameters parameters = new ECParameters()
    {
      Curve = curve,
      Q = new ECPoint()
      {
        X = x,
        Y = y
      }
    };
    // Any failure from Validate is replaced by an ArgumentException with a decoded message, and
    // the original exception is not kept.
    try
    {
      parameters.Validate();
    }
    catch (Exception)
    {
      throw new ArgumentException(StringDecoder2.GetString(1581120052));
    }
    return (ISignatureVerifier) new EcdsaVerifier(ECDsa.Create(parameters));
  }

  private static void SplitPublicKeyPoint(byte[] point, out byte[] x, out byte[] y)
  {
    // Only the SEC 1 uncompressed point format, with leading byte 0x04, is accepted.
    if (point[0] != (byte) 4)
      throw new ArgumentException(StringDecoder2.GetString(1580947670));
    // An uncompressed point is one prefix byte followed by two equal-length coordinates, so its
    // total length must be odd.
    if ((point.Length & 1) != 1)
      throw new ArgumentException(StringDecoder2.GetString(1580947588));
    // Integer division drops the prefix byte. For a 65-byte point, length is 32: bytes 1 to 32
    // form X and bytes 33 to 64 form Y.
    int length = point.Length / 2;
    x = new byte[length];
    y = new byte[length];
    Array.Copy((Array) point, 1, (Array) x, 0, length);
    Array.Copy((Array) point, 1 + length, (Array) y, 0, length);
  }

  private static ECCurve CreateCurve(string oid) => ECCurve.CreateFromValue(oid);
}
