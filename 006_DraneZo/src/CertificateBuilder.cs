/*
 * Holds the parts of an ASN.1 structure and assembles them with ToDer into one constructed
 * SEQUENCE. The order is a fixed version integer, then the issuer's encoding, then the optional
 * serial, signature info, CA flag and extensions.
 */
using System;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateBuilder
{
    internal readonly AsnElement Version;
    internal readonly DigestInfo Issuer;
    internal readonly AsnElement Serial;
    internal readonly AsnElement SignatureInfo;
    internal readonly AsnElement CaFlag;
    private readonly X509ExtensionCollection extensions;

    internal CertificateBuilder(DigestInfo issuer, AsnElement serial, AsnElement signatureInfo, AsnElement caFlag, X509ExtensionCollection extensions)
    {
        // Version is always an INTEGER with content byte 1, whatever the caller passes.
        this.Version = new AsnElement(Asn1Tag.Integer, new byte[] { 1 });
        this.Issuer = issuer;
        this.Serial = serial;
        this.SignatureInfo = signatureInfo;
        this.CaFlag = caFlag;
        this.extensions = extensions;
    }

    internal X509ExtensionCollection GetExtensions()
    {
        return this.extensions;
    }

    internal AsnElement ToDer()
    {
        AsnElement sequence = new AsnElement(Asn1Tag.Constructed | Asn1Tag.Sequence);
        sequence.AddChild(this.Version);
        sequence.AddChild(this.Issuer.Encode());
        // Null optional parts are skipped, so the children after them move up a position.
        if (this.Serial != null)
        {
            sequence.AddChild(this.Serial);
        }
        if (this.SignatureInfo != null)
        {
            sequence.AddChild(this.SignatureInfo);
        }
        // The flag is written only when it is a BOOLEAN with nonzero content; a false flag or any
        // other tag is left out.
        if (this.CaFlag != null && this.CaFlag.GetTagType() == Asn1Tag.Boolean && this.CaFlag.ReadIntegerContent() != 0)
        {
            sequence.AddChild(this.CaFlag);
        }
        if (this.GetExtensions() != null && this.GetExtensions().Count > 0)
        {
            AsnElement extensionList = new AsnElement(Asn1Tag.Constructed | Asn1Tag.Sequence);
            foreach (X509Extension extension in this.GetExtensions())
            {
                // Each extension's RawData is wrapped in a context-specific constructed element,
                // in the collection's enumeration order.
                extensionList.AddChild(new AsnElement(Asn1Tag.ContextSpecific | Asn1Tag.Constructed, extension.RawData));
            }
            sequence.AddChild(extensionList);
        }
        return sequence;
    }
}
