/*
 * Sets up certificate-based encryption for a PDF document. CreateCertificateDictionary draws a
 * random seed, records one recipient per certificate, gets the key length and digest from
 * GetDigestAlgorithm, cuts the encryption key from gmuz's result and stores the options.
 * CreateEncryptDictionary then writes an encryption dictionary whose entries depend on the
 * algorithm. Its recipient entries come from the envelopes list. CreateEnvelope builds a DER
 * envelope by encrypting the seed plus permissions under a random AES key, then encrypting that
 * key with the recipient certificate's RSA key. The seed and metadata flag are instance state, so
 * CreateCertificateDictionary must run before the other steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo;

internal sealed partial class CertificateSecurityHandler
{
    /// <summary>
    /// Twenty random bytes, drawn anew by each CreateCertificateDictionary call. CreateEnvelope
    /// copies them into the start of its plaintext, so it needs this field set first.
    /// </summary>
    private byte[] seed;

    private List<CertificateRecipient> recipients;

    /// <summary>
    /// Key length in bits from GetDigestAlgorithm: 40, 128 or 256. The key holds keyLength / 8
    /// bytes.
    /// </summary>
    private int keyLength;

    /// <summary>
    /// Set by GetDigestAlgorithm before CreateEncryptDictionary runs. The Apply methods read it to
    /// choose entries.
    /// </summary>
    private bool encryptMetadata;

    private byte[] encryptionKey;

    private DraneZo.Security.CertificateEncryptionOptions encryptionOptions;

    /// <summary>
    /// DER-encoded envelopes that CreateRecipientsArray turns into the recipients array, one entry
    /// per item, in list order.
    /// </summary>
    private readonly List<byte[]> envelopes = new List<byte[]>();

    /// <summary>
    ///             Returns the certificate encryption options.
    ///             </summary>
    internal DraneZo.Security.CertificateEncryptionOptions GetEncryptionOptions()
    {
        return encryptionOptions;
    }

    private void SetEncryptionOptions(DraneZo.Security.CertificateEncryptionOptions options)
    {
        encryptionOptions = options;
    }

    /// <summary>
    ///             Encrypts the document.
    ///             </summary>
    /// <param name="doc">The document object of the PDF document.</param>
    /// <param name="access">Document permission over the document</param>
    /// <param name="cryptoAlgorithm">
    ///             <see cref="T:DraneZo.CryptoAlgorithm" />
    ///             </param>
    /// <param name="certificates">
    ///             Collection of
    ///             <see cref="T:System.Security.Cryptography.X509Certificates.X509Certificate2" />
    ///             </param>
    internal INamedNodeCollection CreateCertificateDictionary(INodeContainer doc, DraneZo.PdfPermission access, DraneZo.CryptoAlgorithm cryptoAlgorithm, IList<X509Certificate2> certificates)
    {
        // Each call replaces the earlier seed, recipients and key rather than adding to them.
        seed = new byte[20];
        using (RandomNumberGenerator rngCsp = RandomNumberGenerator.Create())
        {
            rngCsp.GetBytes(seed);
        }
        recipients = new List<CertificateRecipient>();
        foreach (X509Certificate2 certificate in certificates)
        {
            recipients.Add(new CertificateRecipient(certificate, access));
        }
        // Also fills keyLength and encryptMetadata through out parameters. An unknown algorithm
        // throws here, before any dictionary is built.
        var algorithm = GetDigestAlgorithm(cryptoAlgorithm, out keyLength, out encryptMetadata);
        var hash = gmuz(algorithm);
        // The key is the first keyLength / 8 bytes of the hash: 128 bits gives 16 bytes and 256
        // bits gives 32. The copy throws if the hash is shorter.
        encryptionKey = new byte[keyLength / 8];
        System.Array.Copy(hash, 0, encryptionKey, 0, encryptionKey.Length);
        SetEncryptionOptions(new DraneZo.Security.CertificateEncryptionOptions(certificates, access, cryptoAlgorithm, keyLength, encryptionKey, encryptMetadata));
        return CreateEncryptDictionary(doc, cryptoAlgorithm, access);
    }

    private INamedNodeCollection CreateEncryptDictionary(INodeContainer doc, DraneZo.CryptoAlgorithm cryptoAlgorithm, DraneZo.PdfPermission access)
    {
        INamedNodeCollection encrypt;
        IItemList3 envelopedData;
        // One recipients array is built up front and shared by whichever branch runs. It is placed
        // either directly on the dictionary or inside a crypt filter.
        encrypt = PdfObjectFactory.fpxw(doc);
        envelopedData = CreateRecipientsArray(doc);
        // The permission value is converted by evma and added before any algorithm-specific
        // entries.
        encrypt.Add(StringTable5.Lookup(-844735391), PdfObjectFactory.fpxx(CryptoAlgorithmMapper.evma((int)access)));
        switch (cryptoAlgorithm)
        {
            case DraneZo.CryptoAlgorithm.RC4x40:
                ApplyRc4x40(doc, encrypt, envelopedData);
                break;
            case DraneZo.CryptoAlgorithm.RC4x128:
                ApplyRc4x128(doc, encrypt, envelopedData);
                break;
            case DraneZo.CryptoAlgorithm.AESx128:
                ApplyAes128(doc, encrypt, envelopedData);
                break;
            case DraneZo.CryptoAlgorithm.AESx256:
                ApplyAes256(doc, encrypt, envelopedData);
                break;
            // Not reached through CreateCertificateDictionary, since GetDigestAlgorithm already
            // throws for unknown values.
            default:
                throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844349915), cryptoAlgorithm, null);
        }
        return encrypt;
    }

    /// <summary>
    /// Differs from ApplyAes128 only in the integer entry (5 against 4), the 256-bit filter length
    /// and the subfilter name. Both delegate recipients to a crypt filter.
    /// </summary>
    private void ApplyAes256(INodeContainer doc, INamedNodeCollection obj, IItemList3 recipientsArray)
    {
        obj.Set(StringTable5.Lookup(-845037200), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349826)));
        obj.Set(StringTable5.Lookup(-844356050), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349910)));
        obj.Set(StringTable5.Lookup(-844883851), PdfObjectFactory.fpxx(5));
        AddCryptFilter(doc, obj, recipientsArray, encryptMetadata, 256, StringTable5.Lookup(-844349754));
    }

    private void ApplyAes128(INodeContainer doc, INamedNodeCollection obj, IItemList3 recipientsArray)
    {
        obj.Set(StringTable5.Lookup(-845037200), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349826)));
        obj.Set(StringTable5.Lookup(-844356050), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349910)));
        obj.Set(StringTable5.Lookup(-844883851), PdfObjectFactory.fpxx(4));
        AddCryptFilter(doc, obj, recipientsArray, encryptMetadata, 128, StringTable5.Lookup(-844351681));
    }

    private void ApplyRc4x128(INodeContainer doc, INamedNodeCollection obj, IItemList3 recipientsArray)
    {
        obj.Set(StringTable5.Lookup(-845037200), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349826)));
        obj.Set(StringTable5.Lookup(-844915297), PdfObjectFactory.fpxx(128));
        // With the flag set, recipients sit directly on the dictionary with integer entry 2.
        // Otherwise the entry is 4 and a crypt filter records the flag as false.
        if (encryptMetadata)
        {
            obj.Set(StringTable5.Lookup(-844883851), PdfObjectFactory.fpxx(2));
            obj.Set(StringTable5.Lookup(-844356050), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349750)));
            obj.Set(StringTable5.Lookup(-844349722), (PdfObject)recipientsArray);
        }
        else
        {
            obj.Set(StringTable5.Lookup(-844883851), PdfObjectFactory.fpxx(4));
            obj.Set(StringTable5.Lookup(-844356050), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349910)));
            AddCryptFilter(doc, obj, recipientsArray, false, 128, StringTable5.Lookup(-844351710));
        }
    }

    /// <summary>
    /// The only variant with integer entry 1 and a 40-bit length. It places recipients directly on
    /// the dictionary and adds no crypt filter.
    /// </summary>
    private void ApplyRc4x40(INodeContainer doc, INamedNodeCollection obj, IItemList3 recipientsArray)
    {
        obj.Set(StringTable5.Lookup(-845037200), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349826)));
        obj.Set(StringTable5.Lookup(-844356050), PdfObjectFactory.fpxp(StringTable5.Lookup(-844349750)));
        obj.Set(StringTable5.Lookup(-844915297), PdfObjectFactory.fpxx(40));
        obj.Set(StringTable5.Lookup(-844883851), PdfObjectFactory.fpxx(1));
        obj.Set(StringTable5.Lookup(-844349722), (PdfObject)recipientsArray);
    }

    /// <summary>
    /// Nests the filter settings. The inner dictionary carries the recipients, metadata flag,
    /// subfilter name and bit length, and a wrapper dictionary stores it under one name.
    /// </summary>
    private void AddCryptFilter(INodeContainer doc, INamedNodeCollection obj, IItemList3 recipientsArray, bool encryptMetadata, int length, string subFilter)
    {
        INamedNodeCollection encrypted;
        encrypted = PdfObjectFactory.fpxw(doc);
        encrypted.Set(StringTable5.Lookup(-844349722), (PdfObject)recipientsArray);
        encrypted.Set(StringTable5.Lookup(-844351528), PdfObjectFactory.fpxn(encryptMetadata));
        encrypted.Set(StringTable5.Lookup(-844351703), PdfObjectFactory.fpxp(subFilter));
        encrypted.Set(StringTable5.Lookup(-844915297), PdfObjectFactory.fpxx(length));
        INamedNodeCollection cfObject;
        cfObject = (PdfObjectFactory.fpxw(doc));
        cfObject.Set(StringTable5.Lookup(-844351733), (PdfObject)encrypted);
        obj.Set(StringTable5.Lookup(-844202184), (PdfObject)cfObject);
        // Both entries name that same key, so both resolve to the single filter just stored.
        obj.Set(StringTable5.Lookup(-844349707), PdfObjectFactory.fpxp(StringTable5.Lookup(-844351733)));
        obj.Set(StringTable5.Lookup(-844349702), PdfObjectFactory.fpxp(StringTable5.Lookup(-844351733)));
    }

    private IItemList3 CreateRecipientsArray(INodeContainer doc)
    {
        // Each envelope is converted by MathHelper.apbv before wrapping. If no envelopes are
        // stored, the array is empty.
        var recipients = PdfObjectFactory.fpya(doc);
        foreach (byte[] envelope in this.envelopes)
        {
            recipients.Append(PdfObjectFactory.fpxv(MathHelper.apbv(envelope), doc));
        }
        return recipients;
    }

    private byte[] CreateEnvelope(CertificateRecipient recipientInfo)
    {
        var certificate = recipientInfo.famd;
        // Uses the same evma conversion of the permission value as the encryption dictionary.
        int pkcs = CryptoAlgorithmMapper.evma((int)recipientInfo.fame);
        // The plaintext is 24 bytes: the 20-byte seed followed by the 4-byte permission value.
        byte[] b = new byte[24];
        System.Array.Copy(this.seed, 0, b, 0, 20);
        byte[] pkcsHex = BitConverter.GetBytes(pkcs);
        // Forces big-endian order on any platform. For example, -4 is written as FF FF FF FC at
        // offsets 20 to 23.
        if (BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(pkcsHex);
        }
        System.Array.Copy(pkcsHex, 0, b, 20, pkcsHex.Length);
        Asn1Node envelopedData, data, encryptedContentInfo;
        TaggedNode encryptionAlgorithm;
        byte[] contentKey;
        byte[] encryptedContent;
        Asn1Node encryptedContentNode;
        Asn1Node recipientsArray;
        
        // Encrypts the plaintext under a fresh random key. That key is then encrypted for the
        // certificate by CreateRecipientInfo.
        encryptionAlgorithm = EncryptContent(b, out contentKey, out encryptedContent);

        recipientsArray = CreateRecipientInfo(certificate, contentKey);

        encryptedContentNode = CreateEncryptedContent(encryptedContent);

        // The recipient info goes into a SET, which here holds the single recipient of this
        // envelope.
        envelopedData = DerHelper.EmptySet();
        envelopedData.ebhb(recipientsArray);

        // The encrypted content info holds a content type identifier (tag 6 is an object
        // identifier), the algorithm with its IV, and then the ciphertext.
        data = DerHelper.EmptySequence();
        data.ebhb(new Asn1Node((Asn1Tag)6, PdfTextEncoder.fjnx(StringTable5.Lookup(-844349809))));
        data.ebhb(encryptionAlgorithm);
        data.ebhb(encryptedContentNode);

        encryptedContentInfo = DerHelper.EmptySequence();
        // A single zero byte under INTEGER tag 2 encodes version 0.
        encryptedContentInfo.ebhb(new Asn1Node((Asn1Tag)2, new byte[1]));
        encryptedContentInfo.ebhb(envelopedData);
        encryptedContentInfo.ebhb(data);

        var root = DerHelper.EmptySequence();
        root.ebhb(new Asn1Node((Asn1Tag)6, PdfTextEncoder.fjnx(StringTable5.Lookup(-844349788))));
        // Tag 160 (0xA0) is a constructed context-specific [0] wrapper. It places the enveloped
        // content after the outer content type identifier.
        var tagged = new Asn1Node((Asn1Tag)160);
        tagged.ebhb(encryptedContentInfo);
        root.ebhb(tagged);

        using (var ms = new MemoryStream())
        {
            root.ebgt(ms);
            return ms.ToArray();
        }
    }

    private Asn1Node CreateEncryptedContent(byte[] encryptedContentInfo)
    {
        // Tag byte 128 (0x80) marks a primitive context-specific [0] field holding the raw
        // ciphertext.
        return new Asn1Node((byte)128, encryptedContentInfo);
    }

    private Asn1Node CreateRecipientInfo(X509Certificate2 certificate, byte[] key)
    {
        // Only the random content key is encrypted with the certificate; the 24-byte plaintext
        // stays under that content key.
        var encryptedKey = EncryptKey(key, certificate);

        var returnValue = DerHelper.EmptySequence();
        returnValue.ebhb(new Asn1Node((Asn1Tag)2, new byte[1]));
        returnValue.ebhb(CreateIssuerAndSerialNumber(certificate));
        // The algorithm identifier is taken from the certificate's public key OID, with an ASN.1
        // NULL (tag 5) as parameters.
        returnValue.ebhb(new TaggedNode(certificate.PublicKey.Oid.Value, new Asn1Node((Asn1Tag)5)));
        returnValue.ebhb(DerHelper.WrapOctetString(encryptedKey));
        return returnValue;
    }

    private Asn1Node CreateIssuerAndSerialNumber(X509Certificate2 certificate)
    {
        var issuerAndSerialNumber = DerHelper.EmptySequence();
        // The issuer name goes in as its raw DER bytes, and DerHelper encodes the serial number.
        issuerAndSerialNumber.ebhb(new Asn1Node(certificate.IssuerName.RawData));
        issuerAndSerialNumber.ebhb(DerHelper.EncodeSerialNumber(certificate));
        return issuerAndSerialNumber;
    }

    private static byte[] EncryptKey(byte[] plainText, X509Certificate2 certificate)
    {
        // Only keys exposed as RSACryptoServiceProvider are accepted. Any other key type raises
        // PdfException.
        var rsaPublicKey = certificate.PublicKey.Key as RSACryptoServiceProvider;
        if (rsaPublicKey == null)
        {
            throw new PdfException(StringTable5.Lookup(-844349767));
        }
        try
        {
            // Passing false selects PKCS#1 v1.5 padding rather than OAEP.
            return rsaPublicKey.Encrypt(plainText, false);
        }
        finally
        {
            // Runs whether or not encryption throws, and releases the provider's resources.
            rsaPublicKey.Clear();
        }
    }

    private static TaggedNode EncryptContent(byte[] buffer, out byte[] key, out byte[] encryptedContent)
    {
        byte[] IV;
        // A 32-byte key and a 16-byte IV are drawn fresh on every call, so each envelope gets its
        // own content key.
        key = new byte[32];
        IV = new byte[16];
        using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            rng.GetBytes(key);
            rng.GetBytes(IV);
        }
        encryptedContent = AesCbcHelper.EncryptWithModeNoFlag(buffer, IV, key, System.Security.Cryptography.CipherMode.CBC);
        // Pairs an algorithm name from the string table with the IV as an octet string, which a
        // reader needs in order to decrypt.
        return new TaggedNode(StringTable5.Lookup(-844349570), DerHelper.WrapOctetString(IV));
    }

    /// <summary>
    /// Maps each algorithm to a key length in bits. Only AES-256 switches the digest to SHA-256;
    /// the others keep SHA-1. The metadata flag is always returned as true.
    /// </summary>
    private DigestHashAlgorithm GetDigestAlgorithm(CryptoAlgorithm cryptoAlgorithm, out int length, out bool encryptMetadata)
    {
        length = 0;
        encryptMetadata = true;
        var returnValue = DigestHashAlgorithm.Sha1;
        switch (cryptoAlgorithm)
        {
            case CryptoAlgorithm.RC4x40:
                length = 40;
                break;
            case CryptoAlgorithm.RC4x128:
                length = 128;
                break;
            case CryptoAlgorithm.AESx128:
                length = 128;
                break;
            case CryptoAlgorithm.AESx256:
                length = 256;
                returnValue = DigestHashAlgorithm.Sha256;
                break;
            default:
                throw new PdfException(StringTable5.Lookup(-844349680));
        }
        return returnValue;
    }
}
