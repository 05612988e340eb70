/*
 * Wraps a BouncyCastle X.509 certificate behind the CertificateWrapper operations. Those
 * operations are name and serial queries, public-key XML export, raw signing and verification, CMS
 * signing and checking, and OID encoding. The byte-only constructor loads just a certificate and
 * its public key. The password constructor also takes a private key from a PKCS#12 store, and only
 * that key lets SignData and SignCms work. DSA and EC signatures leave SignData through
 * DerSignatureCodec.ParseDerSignature and are turned back with ToDerSignature in VerifyData. RSA
 * signatures pass through unchanged both ways.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

internal sealed class CertificateSigner: CertificateWrapper {
    
    /// <summary>
    /// Set only by the PKCS#12 constructor. After the byte-only constructor it stays null, yet
    /// SignData, SignCms and GetKeyKind all read it.
    /// </summary>
    private AsymmetricKeyParameter privateKey;
    
    /// <summary>
    /// Always taken from the certificate, so VerifyData and GetPublicKeyXml work with either
    /// constructor.
    /// </summary>
    private AsymmetricKeyParameter publicKey;
    
    private X509Certificate certificate;
    
    internal CertificateSigner(byte[] data) :
            base(data) {
        // Reads a certificate only. No key store is involved, so this instance can describe and
        // verify but holds no private key.
        X509CertificateParser parser = new Org.BouncyCastle.X509.X509CertificateParser ();
        this.certificate = parser.ReadCertificate(data);
        this.publicKey = this.certificate.GetPublicKey();
    }
    
    internal CertificateSigner(byte[] data, string password) :
            base(data, password) {
        Pkcs12Store store;
        {
            // Builds an empty PKCS#12 store with default settings; Load then fills it from the
            // data using the password.
            Pkcs12StoreBuilder builder = new Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder();
            store = builder.Build();
        }
        store.Load(new System.IO.MemoryStream(data), password.ToCharArray());
        string keyAlias = null;
        // Keeps the last alias that holds a key entry. The key and the certificate below are both
        // read from that same alias, so they belong together.
        foreach (string alias in store.Aliases) {
            if (store.IsKeyEntry(alias)) {
                keyAlias = alias;
            }
        }
        this.privateKey = store.GetKey(keyAlias).Key;
        this.certificate = store.GetCertificate(keyAlias).Certificate;
        this.publicKey = this.certificate.GetPublicKey();
    }
    
    internal override byte[] GetRawData() {
        return this.certificate.GetEncoded();
    }
    
    internal override string GetIssuerName() {
        return this.certificate.IssuerDN.ToString();
    }
    
    internal override string GetSimpleName() {
        // Returns the first common-name value of the subject DN as text.
        return this.certificate.SubjectDN.GetValueList(X509Name.CN)[0].ToString();
    }
    
    internal override string GetSerialNumberDecimal() {
        return this.certificate.SerialNumber.ToString();
    }
    
    internal override string GetPublicKeyXml() {
        // DSA and RSA keys are exported and EC keys give null. Any key that is neither DSA nor EC
        // is cast to RsaKeyParameters.
        if (this.publicKey is DsaPublicKeyParameters) {
            return CertificateSigner.ToXmlString(((DsaPublicKeyParameters)(this.publicKey)));
        }
        if (this.publicKey is ECPublicKeyParameters) {
            return null;
        }
        else {
            return CertificateSigner.ToXmlString(((RsaKeyParameters)(this.publicKey)));
        }
    }
    
    internal override byte[] SignData(byte[] data, CompressionMode2 hashAlgorithm) {
        // The hash name plus a string-table suffix chosen by key type forms the mechanism name
        // that SignerUtilities resolves. The same hashAlgorithm therefore yields a matching DSA,
        // EC or RSA scheme.
        string algorithmName = CertificateWrapper.GetHashAlgorithmName(hashAlgorithm);
        ISigner signer;
        if (this.privateKey is DsaKeyParameters) {
            signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner((algorithmName + StringTable.GetString2(-231438190)));
        }
        else if (this.privateKey is ECKeyParameters) {
            signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner((algorithmName + StringTable.GetString2(-231438496)));
        }
        else {
            signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner((algorithmName + StringTable.GetString2(-231438480)));
        }
        // true puts the signer in signing mode with the private key, and the whole data array is
        // fed to it.
        signer.Init(true, this.privateKey);
        signer.BlockUpdate(data, 0, data.Length);
        byte[] signature = signer.GenerateSignature();
        // DSA and EC output is DER, so it is passed to ParseDerSignature with a per-component byte
        // length. RSA output is returned as produced.
        if (this.privateKey is DsaPrivateKeyParameters) {
            DsaPrivateKeyParameters dsaKey = ((DsaPrivateKeyParameters)(this.privateKey));
            // The length is Q's bit length divided by 8 with integer division; for example, a
            // 256-bit Q gives 32.
            signature = DerSignatureCodec.ParseDerSignature(signature, ((DsaKeyParameters)(dsaKey)).Parameters.Q.BitLength / 8);
        }
        else if (this.privateKey is ECPrivateKeyParameters) {
            ECPrivateKeyParameters ecKey = ((ECPrivateKeyParameters)(this.privateKey));
            int fieldSize = ((ECKeyParameters)(ecKey)).Parameters.Curve.FieldSize;
            // Rounded up because curve field sizes need not be whole bytes: 521 bits gives
            // ceil(65.125) = 66, and 256 bits gives 32.
            int length = ((int)(Math.Ceiling(fieldSize / 8d)));
            signature = DerSignatureCodec.ParseDerSignature(signature, length);
        }
        return signature;
    }
    
    /// <summary>
    /// Mirrors SignData but uses the public key, so it also works for an instance built from the
    /// certificate alone.
    /// </summary>
    internal override bool VerifyData(byte[] data, byte[] signature, CompressionMode2 hashAlgorithm) {
        string algorithmName = CertificateWrapper.GetHashAlgorithmName(hashAlgorithm);
        ISigner signer;
        if (this.publicKey is DsaKeyParameters) {
            signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner((algorithmName + StringTable.GetString2(-231438190)));
        }
        else if (this.publicKey is ECKeyParameters) {
            signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner((algorithmName + StringTable.GetString2(-231438496)));
        }
        else {
            signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner((algorithmName + StringTable.GetString2(-231438480)));
        }
        signer.Init(false, this.publicKey);
        signer.BlockUpdate(data, 0, data.Length);
        // DSA and EC signatures arrive in the form SignData returns and are rebuilt as DER with
        // ToDerSignature before the check. RSA signatures are checked as given.
        if (this.publicKey is DsaKeyParameters || this.publicKey is ECKeyParameters) {
            return signer.VerifySignature(DerSignatureCodec.ToDerSignature(signature));
        }
        else {
            return signer.VerifySignature(signature);
        }
    }
    
    internal override byte[] SignCms(byte[] data, string contentType, CompressionMode2 hashAlgorithm) {
        Org.BouncyCastle.Cms.CmsSignedDataGenerator generator = new Org.BouncyCastle.Cms.CmsSignedDataGenerator();
        // DigestUtilities maps the hash name to its object identifier, which the CMS signer entry
        // records.
        string digestOid = Org.BouncyCastle.Security.DigestUtilities.GetObjectIdentifier(CertificateWrapper.GetHashAlgorithmName(hashAlgorithm)).Id;
        generator.AddSigner(this.privateKey, this.certificate, digestOid);
        byte[] result;
        {
            System.Collections.ArrayList certificates;
            {
                certificates = new System.Collections.ArrayList();
                // The signer's own certificate goes into a collection store that is added to the
                // generator, so the signed data carries it.
                certificates.Add(this.certificate);
            }
            Org.BouncyCastle.X509.Store.IX509Store certificateStore;
            {
                Org.BouncyCastle.X509.Store.X509CollectionStoreParameters storeParameters;
                {
                    storeParameters = new Org.BouncyCastle.X509.Store.X509CollectionStoreParameters(certificates);
                }
                certificateStore = Org.BouncyCastle.X509.Store.X509StoreFactory.Create(StringTable.GetString2(-231438522), storeParameters);
            }
            generator.AddCertificates(certificateStore);
        }
        Org.BouncyCastle.Cms.CmsProcessable content = new Org.BouncyCastle.Cms.CmsProcessableByteArray(data);
        // true encapsulates the content inside the signed data rather than leaving it detached.
        Org.BouncyCastle.Cms.CmsSignedData signedData = generator.Generate(contentType, content, true);
        result = signedData.GetEncoded();
        // The encoded message is parsed again and re-encoded in DER, so the returned bytes follow
        // DER's definite-length rules.
        result = Org.BouncyCastle.Asn1.Asn1Object.FromByteArray(result).GetDerEncoded();
        return result;
    }
    
    /// <summary>
    /// content is written out before any signature check, so it is filled even when the method
    /// returns false.
    /// </summary>
    internal override bool TryVerifyCms(byte[] data, out byte[] content) {
        Org.BouncyCastle.Cms.CmsSignedData signedData = new Org.BouncyCastle.Cms.CmsSignedData(data);
        {
            Org.BouncyCastle.Cms.CmsProcessable signedContent = signedData.SignedContent;
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
                    signedContent.Write(stream);
                    content = stream.ToArray();
                }
            }
        }
        Org.BouncyCastle.Cms.SignerInformationStore signerStore = signedData.GetSignerInfos();
        global::System.Collections.ICollection signers = signerStore.GetSigners();
        // Only the first signer is checked against this instance's certificate, and its result is
        // returned. With no signers the result is false.
        foreach (Org.BouncyCastle.Cms.SignerInformation signerInformation in signers) {
            return signerInformation.Verify(this.certificate);
        }
        return false;
    }
    
    internal override byte[] EncodeOid(string oid) {
        Org.BouncyCastle.Asn1.DerObjectIdentifier identifier = new Org.BouncyCastle.Asn1.DerObjectIdentifier(oid);
        // Returns the complete DER encoding of the identifier, including its tag and length bytes.
        return identifier.GetEncoded();
    }
    
    internal override KeyKind GetKeyKind() {
        // Decided from privateKey. When it is null, as after the byte-only constructor, neither
        // test matches and RSA is reported.
        if (this.privateKey is DsaKeyParameters) {
            return KeyKind.DSA;
        }
        if (this.privateKey is ECKeyParameters) {
            return KeyKind.ECDsa;
        }
        else {
            return KeyKind.RSA;
        }
    }
    
    /// <summary>
    /// Builds the XML from string-table fragments around base64 of the modulus and exponent. It
    /// then applies a string-table regex replacement with an empty string. Any exception returns
    /// null.
    /// </summary>
    private static string ToXmlString(RsaKeyParameters key) {
        try {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(1024);
            builder.Append(StringTable.GetString2(-231438549));
            builder.Append(StringTable.GetString2(-231438537));
            // BigInteger.ToByteArray is big-endian two's complement and can start with a zero sign
            // byte. The bytes pass through DerSignatureCodec.TrimLeadingZero before base64
            // encoding.
            builder.Append(System.Convert.ToBase64String(DerSignatureCodec.TrimLeadingZero(key.Modulus.ToByteArray())));
            builder.Append(StringTable.GetString2(-231438585));
            builder.Append(StringTable.GetString2(-231438576));
            builder.Append(System.Convert.ToBase64String(DerSignatureCodec.TrimLeadingZero(key.Exponent.ToByteArray())));
            builder.Append(StringTable.GetString2(-231438367));
            builder.Append(StringTable.GetString2(-231438349));
            return System.Text.RegularExpressions.Regex.Replace(builder.ToString(), StringTable.GetString2(-231438376), string.Empty);
        }
        catch (System.Exception) {
            return null;
        }
    }
    
    /// <summary>
    /// Same layout as the RSA form, but with P, Q and G from the domain parameters and the public
    /// value Y, each trimmed and base64 encoded. Failures return null.
    /// </summary>
    private static string ToXmlString(DsaPublicKeyParameters key) {
        try {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(1024);
            DsaParameters parameters = ((DsaKeyParameters)(key)).Parameters;
            builder.Append(StringTable.GetString2(-231438419));
            builder.Append(StringTable.GetString2(-231438407));
            builder.Append(System.Convert.ToBase64String(DerSignatureCodec.TrimLeadingZero(parameters.P.ToByteArray())));
            builder.Append(StringTable.GetString2(-231438413));
            builder.Append(StringTable.GetString2(-231438458));
            builder.Append(System.Convert.ToBase64String(DerSignatureCodec.TrimLeadingZero(parameters.Q.ToByteArray())));
            builder.Append(StringTable.GetString2(-231438440));
            builder.Append(StringTable.GetString2(-231438445));
            builder.Append(System.Convert.ToBase64String(DerSignatureCodec.TrimLeadingZero(parameters.G.ToByteArray())));
            builder.Append(StringTable.GetString2(-231438747));
            builder.Append(StringTable.GetString2(-231438728));
            builder.Append(System.Convert.ToBase64String(DerSignatureCodec.TrimLeadingZero(key.Y.ToByteArray())));
            builder.Append(StringTable.GetString2(-231438734));
            builder.Append(StringTable.GetString2(-231438779));
            return System.Text.RegularExpressions.Regex.Replace(builder.ToString(), StringTable.GetString2(-231438376), string.Empty);
        }
        catch (System.Exception) {
            return null;
        }
    }
}
