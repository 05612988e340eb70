using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

/// <summary>
/// Wraps either raw PFX bytes (with an optional password) or a ready certificate; the certificate
/// is parsed lazily on first use and then cached.
/// </summary>
internal class CertificateWrapper
{
    private X509Certificate2 certificate;
    private byte[] rawData;
    private string password;

    internal CertificateWrapper(byte[] pfxData)
    {
        this.rawData = pfxData;
    }

    internal CertificateWrapper(byte[] pfxData, string password)
    {
        this.rawData = pfxData;
        this.password = password;
    }

    internal CertificateWrapper(X509Certificate2 x509Certificate2)
    {
        this.certificate = x509Certificate2;
    }

    private X509Certificate2 LoadCertificate()
    {
        // Parsing happens once; later calls reuse the cached certificate, so a bad PFX or password
        // only fails on the first member that needs it.
        if (certificate == null)
        {
            if (this.password == null)
            {
                certificate = new X509Certificate2(rawData);
            }
            else
            {
                certificate = new X509Certificate2(rawData, password);
            }
        }

        return certificate;
    }

    /// <summary>
    /// Returns the sign for the id of the specified data.
    /// The id is determined by the public key in certificate.
    /// </summary>
    /// <param name="data"> The raw data.</param>
    /// <param name="hashAlgo"> The hash algorithm.</param>
    /// <returns> The dign.</returns>
    internal virtual byte[] SignData(byte[] data, CompressionMode2 hashAlgo)
    {
        string hashAlgoStr = GetHashAlgorithmName(hashAlgo);
        AsymmetricSignatureFormatter formatter;
        // Any private key that is not a DSACryptoServiceProvider is cast to an RSA formatter, so
        // other key types reach the RSA path.
        if (this.LoadCertificate().PrivateKey is DSACryptoServiceProvider)
        {
            formatter = new DSASignatureFormatter((AsymmetricAlgorithm)this.LoadCertificate().PrivateKey);
        }
        else
        {
            formatter = new RSAPKCS1SignatureFormatter((AsymmetricAlgorithm)this.LoadCertificate().PrivateKey);
        }

        formatter.SetHashAlgorithm(hashAlgoStr);
        // The formatter signs a precomputed digest, so the hash must be made with the same
        // algorithm named in SetHashAlgorithm above.
        byte[] hash = TransformData(data, hashAlgo);
        byte[] signature = formatter.CreateSignature(hash);
        return signature;
    }

    /// <summary>
    /// Returns the detached PKCS#7 sign of the specified data.
    /// </summary>
    /// <param name="data"> The raw data.</param>
    /// <param name="oid"> The OID.</param>
    /// <param name="hashAlgo"> The hash algorithm.</param>
    /// <returns></returns>
    internal virtual byte[] SignCms(byte[] data, string oid, CompressionMode2 hashAlgo)
    {
        // The content is embedded in the SignedCms, so the encoded result carries the data as well
        // as the signature.
        System.Security.Cryptography.Pkcs.ContentInfo contentInfo = new System.Security.Cryptography.Pkcs.ContentInfo(new System.Security.Cryptography.Oid(oid), data);
        System.Security.Cryptography.Pkcs.SignedCms Pkcs7SignCms = new System.Security.Cryptography.Pkcs.SignedCms(contentInfo);
        System.Security.Cryptography.Pkcs.CmsSigner signer = new System.Security.Cryptography.Pkcs.CmsSigner(this.LoadCertificate());
        signer.DigestAlgorithm = new Oid(GetHashAlgorithmName(hashAlgo));
        // WholeChain puts every certificate of the chain into the message, not just the signer's.
        signer.IncludeOption = System.Security.Cryptography.X509Certificates.X509IncludeOption.WholeChain;
        Pkcs7SignCms.ComputeSignature(signer);
        byte[] signature = Pkcs7SignCms.Encode();
        return signature;
    }

    /// <summary>
    /// Returns the original data if 
    /// signature verified.
    /// </summary>
    /// <param name="data"> The data.</param>
    /// <param name="noContent"> The noContent.</param>
    /// <returns> Returns true if signature verified, otherwise false.</returns>
    internal virtual bool TryVerifyCms(byte[] data, out byte[] noContent)
    {
        // Set before the try so the out value is null when decoding fails.
        noContent = null;
        try
        {
            System.Security.Cryptography.Pkcs.SignedCms Pkcs7SignedCms = new System.Security.Cryptography.Pkcs.SignedCms();
            Pkcs7SignedCms.Decode(data);
            // The content is handed out before the signature check, so it can be non-null even
            // when the method returns false.
            noContent = Pkcs7SignedCms.ContentInfo.Content;
            X509Certificate2Collection collection = new X509Certificate2Collection(this.LoadCertificate());
            // Passing true checks only the signature against this certificate and skips chain and
            // validity checks; any failure lands in the catch and yields false.
            Pkcs7SignedCms.CheckSignature(collection, true);
            return true;
        }

        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Returns true if the specified signature is correct, 
    /// false otherwise.
    /// </summary>
    /// <param name="message"> The raw data.</param>
    /// <param name="signature"> The signature data.</param>
    /// <param name="hashAlgo"> The hash algorithm.</param>
    /// <returns></returns>
    internal virtual bool VerifyData(byte[] message, byte[] signature, CompressionMode2 hashAlgo)
    {
        string hashAlgoStr = GetHashAlgorithmName(hashAlgo);
        bool success;
        if (this.LoadCertificate().PublicKey.Key is DSACryptoServiceProvider)
        {
            DSACryptoServiceProvider DSA = (DSACryptoServiceProvider)this.LoadCertificate().PublicKey.Key;
            // The DSA branch ignores hashAlgo and uses the provider's default digest.
            success = DSA.VerifyData(message, signature);
        }
        else
        {
            RSACryptoServiceProvider RSA = (RSACryptoServiceProvider)this.LoadCertificate().PublicKey.Key;
            success = RSA.VerifyData(message, hashAlgoStr, signature);
        }

        return success;
    }

    /// <summary>
    /// Unknown values fall back to SHA1, so an unsupported enum member never throws here.
    /// </summary>
    protected static string GetHashAlgorithmName(CompressionMode2 hashAlgo)
    {
        string ret;
        CompressionMode2 tempHashAlgo = hashAlgo;
        switch (tempHashAlgo)
        {
            case CompressionMode2.SHA1:
                ret = "SHA1";
                break;
            case CompressionMode2.SHA256:
                ret = "SHA256";
                break;
            case CompressionMode2.SHA384:
                ret = "SHA384";
                break;
            default:
                ret = "SHA1";
                break;
        }

        return ret;
    }

    /// <summary>
    /// Gets the xml string for public key.
    /// </summary>
    /// <returns> A xml string.</returns>
    internal virtual string GetPublicKeyXml()
    {
        return this.LoadCertificate().PublicKey.Key.ToXmlString(false);
    }

    /// <summary>
    /// Gets the raw data
    /// </summary>
    /// <returns> The raw data.</returns>
    internal virtual byte[] GetRawData()
    {
        return this.LoadCertificate().RawData;
    }

    /// <summary>
    /// Gets the issuer of the certificate.
    /// </summary>
    /// <returns> The issuer of the certificate.</returns>
    internal virtual string GetIssuer()
    {
        return this.LoadCertificate().Issuer;
    }

    /// <summary>
    /// Gets the subject name of the certificate.
    /// </summary>
    /// <returns> The subject name of the certificate.</returns>
    internal virtual string GetSimpleName()
    {
        return this.LoadCertificate().GetNameInfo(X509NameType.SimpleName, false);
    }

    /// <summary>
    /// Gets the serial number of the certificate.
    /// </summary>
    /// <returns> The serial number of the certificate.</returns>
    internal virtual string GetSerialNumberDecimal()
    {
        // The certificate's SerialNumber is a hex string; parsing it with radix 16 gives the
        // decimal form, e.g. "1F" becomes "31".
        Org.BouncyCastle.Math.BigInteger serialIntNumber = new Org.BouncyCastle.Math.BigInteger(this.LoadCertificate().SerialNumber, 16);
        return serialIntNumber.ToString();
    }

    internal X509Certificate2 GetCertificateHandle()
    {
        return this.LoadCertificate();
    }

    /// <summary>
    /// Returns the type of the signing algorithm of this certificate.
    /// <list type="bullet">
    /// <item> 
    /// <description>1：DSA</description>
    /// </item>
    /// <item> 
    /// <description>2：RSA</description>
    /// </item>
    /// </list>
    /// </summary>
    /// <returns> The key kind.</returns>
    internal virtual KeyKind GetKeyKind()
    {
        // Only the private key is checked, so a certificate loaded without one reports RSA.
        if (this.LoadCertificate().PrivateKey is DSACryptoServiceProvider)
        {
            return KeyKind.DSA;
        }

        return KeyKind.RSA;
    }

    /// <summary>
    /// Computes the hash of the data with the specified algorithm.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="hashAlgo">The hash algorithm.</param>
    /// <returns>The hash value.</returns>
    internal static byte[] TransformData(byte[] data, CompressionMode2 hashAlgo)
    {
        HashComputer hashComputer = new HashComputer(GetHashAlgorithmName(hashAlgo));
        return hashComputer.ComputeHash(data);
    }

    internal static byte[] TransformStream(Stream srm, CompressionMode2 hashAlgo)
    {
        // Rewinds to position 0 and reads until the buffer, sized to the full length, is filled.
        srm.Position = 0;
        byte[] rf = new byte[(int)srm.Length];
        int offset = 0;
        while (offset < rf.Length)
        {
            int n = srm.Read(rf, offset, rf.Length - offset);
            if (n <= 0)
            {
                break;
            }

            offset += n;
        }
        HashComputer hashComputer = new HashComputer(GetHashAlgorithmName(hashAlgo));
        return hashComputer.ComputeHash(rf);
    }

    /// <summary>
    /// Computes the ObjectID derived from the currently in use version of the .Net Framework.
    /// </summary>
    /// <param name="oid">The OID you want to retrieve an ObjectID for. This will most often
    /// be from the 1.2.840.113549.1 arc (or rsadsi).</param>
    /// <returns>The ObjectID string.</returns>
    internal virtual byte[] EncodeOid(string oid)
    {
        return CryptoConfig.EncodeOID(oid);
    }

    /// <summary>
    /// Serializes a RSA public key to a XML string.
    /// </summary>
    /// <param name="key">RSA public key.</param>
    /// <returns>Returns a XML string.</returns>
    private static string SerializeRsaKey(RSA key)
    {
        try
        {
            // Serialize the key.
            RSAParameters keyInfo = key.ExportParameters(false);
            // Hand-built XML in the KeyValue layout; returns null if the key cannot export its
            // public parameters.
            StringBuilder sb = new StringBuilder("<KeyValue>");
            // Add the modulus.
            sb.Append("<Modulus>" + Convert.ToBase64String(keyInfo.Modulus) + "</Modulus>");
            // Add the exponent.
            sb.Append("<Exponent>" + Convert.ToBase64String(keyInfo.Exponent) + "</Exponent>");
            sb.Append("</KeyValue>");
            // Return the XML string.
            return sb.ToString();
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Serializes a DSA public key to a XML string.
    /// </summary>
    /// <param name="key">DSA public key.</param>
    /// <returns>Returns a XML string.</returns>
    private static string SerializeDsaKey(DSA key)
    {
        try
        {
            // Serialize the key.
            DSAParameters keyInfo = key.ExportParameters(false);
            StringBuilder sb = new StringBuilder("<KeyValue>");
            sb.Append("<DSAKeyValue>");
            // Add the P value.
            sb.Append("<P>" + Convert.ToBase64String(keyInfo.P) + "</P>");
            // Add the Q value.
            sb.Append("<Q>" + Convert.ToBase64String(keyInfo.Q) + "</Q>");
            // Add the G value.
            sb.Append("<G>" + Convert.ToBase64String(keyInfo.G) + "</G>");
            // Add the Y value.
            sb.Append("<Y>" + Convert.ToBase64String(keyInfo.Y) + "</Y>");
            sb.Append("</DSAKeyValue>");
            sb.Append("</KeyValue>");
            return sb.ToString();
        }
        catch (Exception)
        {
            return null;
        }
    }
}
