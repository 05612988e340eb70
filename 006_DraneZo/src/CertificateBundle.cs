/*
 * Parses an ASN element, given as bytes or as text turned into bytes, into a version, a header, a
 * digest-algorithm operand, an optional certificate collection, an optional fallback element and a
 * list of EncryptedContentNode entries. Both constructors go through Parse. Parse loads the base
 * element and reads named children through the base indexer. The base tag type of one child then
 * decides which fields receive certificates, fallback and entries. After parsing,
 * FindCertificateBySerial and TryMatchCertificate search the stored certificate collection.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateBundle : AsnElement
{
    private byte[] data = null;
    private int version = 0;
    private WrappedItemList header = null;
    private TaggedOperand info = null;
    private X509Certificate2Collection certificates = null;
    private AsnElement fallback = null;
    private List<EncryptedContentNode> entries = null;

    internal CertificateBundle(string text)
    {
        this.Parse(AsnElement.StringToBytes(text));
    }
    internal CertificateBundle(byte[] bytes)
    {
        this.Parse(bytes);
    }
    internal byte[] GetData()
    {
        return this.data;
    }
    private void SetData(byte[] value)
    {
        this.data = value;
    }
    internal int GetVersion()
    {
        return this.version;
    }
    private void SetVersion(int value)
    {
        this.version = value;
    }
    internal WrappedItemList GetHeader()
    {
        return this.header;
    }
    private void SetHeader(WrappedItemList value)
    {
        this.header = value;
    }
    internal TaggedOperand GetInfo()
    {
        return this.info;
    }
    private void SetInfo(TaggedOperand value)
    {
        this.info = value;
    }
    internal X509Certificate2Collection GetCertificates()
    {
        return this.certificates;
    }
    private void SetCertificates(X509Certificate2Collection value)
    {
        this.certificates = value;
    }
    internal AsnElement GetFallback()
    {
        return this.fallback;
    }
    private void SetFallback(AsnElement value)
    {
        this.fallback = value;
    }
    internal List<EncryptedContentNode> GetEntries()
    {
        return this.entries;
    }
    private void SetEntries(List<EncryptedContentNode> value)
    {
        this.entries = value;
    }
    internal X509Certificate2 FindCertificateBySerial(EncryptedContentNode node)
    {
        X509Certificate2 certificate = null;
        // The wanted serial comes from the node's second child, read as an integer.
        int serial = node.anej[1].ReadIntegerContent();

        foreach (X509Certificate2 candidate in this.GetCertificates())
        {
            certificate = candidate;
            byte[] serialBytes = certificate.GetSerialNumber();
            // GetSerialNumber returns the serial least significant byte first. Short serials are
            // zero-padded at the end so that ToInt32 has four bytes, and longer ones are compared
            // on their first four bytes only. For example, {0x05} becomes {0x05,0,0,0}, which
            // reads as 5 on a little-endian machine.
            if (serialBytes.Length < 4) { Array.Resize<byte>(ref serialBytes, 4); }
            if (BitConverter.ToInt32(serialBytes, 0) == serial) { return certificate; }
        }
        // When no serial matches, the first certificate is returned instead of null.
        return this.GetCertificates()[0];
    }
    internal bool TryMatchCertificate(X509Certificate2 certificate, out X509Certificate2 issuer, out bool resolved, int mode)
    {
        // Matching is handed to an IssuerResolver built over this bundle's certificates and the
        // given mode.
        return new IssuerResolver(this.GetCertificates(), mode).TryResolveIssuer(certificate, out issuer, out resolved);
    }
    private X509Certificate2Collection ReadCertificates(AsnElement element)
    {
        // Each child's full encoding becomes one X509Certificate2, kept in child order.
        if (element.IsConstructed() == false) { throw new ArgumentException("EncryptedDataStructures Objects is not a reference type."); }

        X509Certificate2Collection result = new X509Certificate2Collection();
        for (int i = 0; i < element.GetChildCount(); i++ )
        {
            result.Add(new X509Certificate2((element[i]).GetEncodedBytes()));
        }
        return result;
    }
    private List<EncryptedContentNode> ReadEntries(AsnElement element)
    {
        // A missing element gives a null list, not an empty one.
        if (element == null) { return null; }
        if (element.IsConstructed() == false) { throw new ArgumentException("EncryptedDataStructures Objects is not a reference type."); }

        List<EncryptedContentNode> result = new List<EncryptedContentNode>();
        for (int i = 0; i < element.GetChildCount(); i++)
        {
            result.Add(new EncryptedContentNode(element[i]));
        }
        return result;
    }
    private void Parse(byte[] bytes)
    {
        this.SetData(bytes);

        // Load must run before any of the indexer lookups below, since they read the loaded
        // element.
        base.Load(bytes);

        // Only the first byte of the encoded content is kept as the version.
        this.SetVersion((base["DocumentMessageDigest"]).EncodeContent()[0]);

        this.SetHeader(new WrappedItemList(base["EncryptedAttachmentStructure"]));

        this.SetInfo(new TaggedOperand(base["DocumentSecurityStore"]));

        // Only the digest names "MD5" and "SHA1" are accepted; any other name throws.
        if ((this.GetInfo().GetRawName() != "MD5") && (this.GetInfo().GetRawName() != "SHA1")) { throw new ArgumentException("ashDy qechxpmgjyyfm ompuxringeoic-hpk-7(EG) tsntsug."); }

        AsnElement recipients = base["DocumentRecipientStructures"];
        // Tag type 0 means this child holds certificates, and entries come from
        // "DocumentTimestampStructures". Tag type 1 makes this child the fallback, and entries
        // come from "ExtraTimeStamps". Any other tag type parses this same child as the entries.
        switch (recipients.GetBaseTagType())
        {
            case 0:
                this.SetCertificates(this.ReadCertificates(recipients));
                this.SetFallback(base["ExtraTimeStamps"]);
                this.SetEntries(this.ReadEntries(base["DocumentTimestampStructures"]));
                break;
            case 1:
                this.SetCertificates(null);
                this.SetFallback(recipients);
                this.SetEntries(this.ReadEntries(base["ExtraTimeStamps"]));
                break;
            default:
                this.SetCertificates(null);
                this.SetFallback(null);
                this.SetEntries(this.ReadEntries(base["DocumentRecipientStructures"]));
                break;
        }
        // A fallback whose tag type is not 1 is dropped, and the entries are re-read from
        // "ExtraTimeStamps", replacing the list read above. In case 0, this means entries come
        // from "ExtraTimeStamps" whenever that child is not tag type 1.
        if (!(this.GetFallback() == null) && this.GetFallback().GetBaseTagType() != 1)
        {
            this.SetFallback(null);
            this.SetEntries(this.ReadEntries(base["ExtraTimeStamps"]));
        }
    }
}
