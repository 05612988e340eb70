/*
 * Holds an RSA PKCS#1 signature value, decoded from hex as the element's content, together with
 * the signer's certificate bytes. It can verify that signature over data and create new signatures
 * with a key loaded from a password-protected stream. SHA-1 is the only digest supported
 * throughout. Several Sign overloads and the OCSP and sign-hash members throw
 * NotImplementedException. The overloads with a bool delegate to a simpler overload only when it
 * is true.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Security;

#pragma warning disable CS1591, CS0169, CS8618, CS1573, CA2209, CA1050

internal sealed class RsaPkcs1Signature : AsnElement, ISignatureOptions
{
    /// <summary>
    /// Decoded from the certificate hex string, then parsed again on each validation and
    /// algorithm-info call.
    /// </summary>
    public readonly byte[] CertificateBytes;

    public RsaPkcs1Signature(string signatureHex, string certificateHex) : base(AsnElement.StringToBytes(signatureHex))
    {
        this.CertificateBytes = AsnElement.StringToBytes(certificateHex);
    }

    [SpecialName]
    public DigestHashAlgorithm GetDigestAlgorithm()
    {
        return DigestHashAlgorithm.Sha1;
    }

    [SpecialName]
    public void SetDigestAlgorithm(DigestHashAlgorithm algorithm)
    {
        switch (algorithm)
        {
            case DigestHashAlgorithm.Sha1:
                return;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1581108948));
        }
    }

    [SpecialName]
    public string GetReason()
    {
        return StringDecoder2.GetString(1581108915);
    }

    [SpecialName]
    public string GetContactInfo()
    {
        return StringDecoder2.GetString(1581107551);
    }

    [SpecialName]
    public bool IsLtvEnabled()
    {
        return false;
    }

    [SpecialName]
    public SignHash __nf32641f767692cbed7290ca0()
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107558));
    }

    [SpecialName]
    public void SetSignHash(SignHash signHash)
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107558));
    }

    /// <summary>
    /// Any failure while building the certificate, for example from bytes that don't parse, gives
    /// false and a fresh ValidationResult on which hkvh was called with ValidationStatus.Undefined.
    /// </summary>
    public bool ValidateSignature(byte[] data, ValidationOptions options, out ValidationResult validationResult)
    {
        bool result;
        try
        {
            X509Certificate2 certificate = new X509Certificate2(this.CertificateBytes);
            bool flag = this.ValidateSignature(data, certificate, options, out validationResult);
            result = flag;
        }
        catch
        {
            ValidationResult val = new ValidationResult();
            val.hkvh(ValidationStatus.Undefined);
            validationResult = val;
            result = false;
        }
        return result;
    }

    public bool ValidateSignature(byte[] data, X509Certificate2 certificate, ValidationOptions options, out ValidationResult validationResult)
    {
        // The result object is created before the try, so the out parameter is always set, even
        // when verification throws.
        validationResult = new ValidationResult();
        validationResult.hkvi(StringDecoder2.GetString(1581107558));
        bool result;
        try
        {
            // The RSA key is built by hand from the certificate's public-key bytes, using
            // EmbeddedBlob2's payload as the modulus and its trailer as the exponent.
            EmbeddedBlob2 publicKey = new EmbeddedBlob2(certificate.GetPublicKey());
            RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
            HashAlgorithm hashAlgorithm;
            byte[] hash;
            RSAParameters parameters = default(RSAParameters);
            parameters.Modulus = publicKey.GetPayload();
            parameters.Exponent = publicKey.GetTrailer();
            rSACryptoServiceProvider.ImportParameters(parameters);
            HashComputer hashComputer = DigestAlgorithms.GetHashAlgorithm(DigestHashAlgorithm.Sha1);
            hashAlgorithm = hashComputer.Hasher;
            RSAPKCS1SignatureDeformatter rSAPKCS1SignatureDeformatter = new RSAPKCS1SignatureDeformatter(rSACryptoServiceProvider);
            rSAPKCS1SignatureDeformatter.SetHashAlgorithm(hashComputer.Label);
            // The SHA-1 hash of data is checked against the bytes from EncodeContent. Any
            // exception in these steps turns into a false result.
            hash = hashAlgorithm.ComputeHash(data);
            result = rSAPKCS1SignatureDeformatter.VerifySignature(hash, this.EncodeContent());
        }
        catch
        {
            result = false;
        }
        return result;
    }

    private static string ComputeSignature(byte[] data, CertificateHolder holder)
    {
        HashComputer hashComputer = DigestAlgorithms.GetHashAlgorithm(DigestHashAlgorithm.Sha1);
        byte[] hash = hashComputer.Hasher.ComputeHash(data);
        System.Security.Cryptography.AsymmetricAlgorithm key = holder.gbun;
        // DSA keys are rejected with PdfException, and any other key goes to the RSA PKCS#1
        // formatter.
        if (key is System.Security.Cryptography.DSA)
        {
            throw new PdfException(StringDecoder2.GetString(1581107502));
        }
        System.Security.Cryptography.RSAPKCS1SignatureFormatter sig = new System.Security.Cryptography.RSAPKCS1SignatureFormatter(key);
        sig.SetHashAlgorithm(hashComputer.Label);
        byte[] signature = sig.CreateSignature(hash);
        // The raw signature is wrapped as an ASN.1 OCTET STRING and returned as hex from
        // GetHexPadded(0).
        AsnElement element = new AsnElement(Asn1Tag.OctetString, signature);
        string result = element.GetHexPadded(0);
        return result;
    }

    public string Sign(byte[] data, Stream stream, string password)
    {
        return RsaPkcs1Signature.ComputeSignature(data, new CertificateHolder(stream, password));
    }

    public string Sign(byte[] data, Stream stream, string password, OcspSettings ocspSettings, TimestampSettings timestampSettings)
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107692));
    }

    public string Sign(byte[] data, Stream stream, string password, OcspSettings ocspSettings, TimestampSettings timestampSettings, bool flag)
    {
        // When flag is true, the OCSP and timestamp settings are ignored and a plain signature is
        // made. When it is false, the call throws.
        if (flag)
        {
            string result = this.Sign(data, stream, password);
            return result;
        }
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107692));
    }

    public string Sign(byte[] data, X509Certificate2 certificate)
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107627));
    }

    public string Sign(byte[] data, X509Certificate2 certificate, OcspSettings ocspSettings)
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107627));
    }

    public string Sign(byte[] data, X509Certificate2 certificate, OcspSettings ocspSettings, TimestampSettings timestampSettings)
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107627));
    }

    public string Sign(byte[] data, X509Certificate2 certificate, OcspSettings ocspSettings, TimestampSettings timestampSettings, bool flag)
    {
        // The overload this delegates to also throws NotImplementedException, so this method
        // throws for either flag value.
        if (flag)
        {
            string result = this.Sign(data, certificate);
            return result;
        }
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107627));
    }

    public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
    {
        // Rebuilds the RSA key from the certificate the same way ValidateSignature does, only to
        // read its size. A 256-byte modulus, for example, gives KeySize 2048.
        EmbeddedBlob2 publicKey = new EmbeddedBlob2(new X509Certificate(this.CertificateBytes).GetPublicKey());
        RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
        RSAParameters parameters = default(RSAParameters);
        parameters.Modulus = publicKey.GetPayload();
        parameters.Exponent = publicKey.GetTrailer();
        rSACryptoServiceProvider.ImportParameters(parameters);
        return new RsaAlgorithmInfo(CryptographicStandard.Pkcs1, DigestHashAlgorithm.Sha1, rSACryptoServiceProvider.KeySize);
    }

    public System.Collections.Generic.IList<System.Collections.Generic.List<byte[]>> FetchOcspResponses(Stream stream, string password, OcspSettings ocspSettings)
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1581107692));
    }
}
