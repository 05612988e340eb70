/*
 * Models a certificate's to-be-signed body as an ASN.1 element. It can be built from parts or read
 * by position from a parsed sequence. ToAsn1 rebuilds a SEQUENCE from whichever fields are set.
 * The parse records whether a version was present so that re-encoding keeps it.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class TbsCertificate : AsnElement
{
    private readonly AsnElement version;

    private readonly Operand2 serialNumber;

    private readonly AsnElement signature;

    private readonly X509ExtensionCollection extensions;

    private readonly bool hasExplicitVersion;

    /// <summary>
    /// INTEGER zero, used both as the fallback version and as the value ToAsn1 compares against
    /// before writing the version.
    /// </summary>
    private static readonly AsnElement DefaultVersion;

    public TbsCertificate(Operand2 serialNumber, AsnElement signature, X509ExtensionCollection extensions)
    {
        version = DefaultVersion;
        this.serialNumber = serialNumber;
        this.signature = signature;
        this.extensions = extensions;
    }

    public TbsCertificate(AsnElement sequence)
    {
        int num = 0;
        AsnElement first = sequence[0];
        // A first child with tag byte 0 counts as an explicit version: the serial then sits at
        // index 1 and the signature at 2; otherwise the signature is at index 0 and serialNumber
        // stays null.
        if (first.GetTagByte() == 0)
        {
            hasExplicitVersion = true;
            version = new AsnElement(first);
            num++;
            serialNumber = new Operand2((int)sequence[num].GetTagByte(), sequence[num]);
            num++;
        }
        else
        {
            version = DefaultVersion;
        }

        signature = sequence[num++];
        // One child past the signature becomes a single non-critical extension, e.g. four children
        // with a version leave num at 3, so index 3 is used; any other count leaves extensions
        // null.
        if (sequence.GetChildCount() == num + 1)
        {
            extensions = new X509ExtensionCollection();
            extensions.Add(new X509Extension(new AsnEncodedData(sequence[num].GetEncodedBytes()), critical: false));
        }
    }

    static TbsCertificate()
    {
        DefaultVersion = new AsnElement(Asn1Tag.Integer, new byte[1]);
    }

    public AsnElement GetVersion()
    {
        return version;
    }

    public Operand2 GetSerialNumber()
    {
        return serialNumber;
    }

    public AsnElement GetSignature()
    {
        return signature;
    }

    public X509ExtensionCollection GetExtensions()
    {
        return extensions;
    }

    public AsnElement ToAsn1()
    {
        AsnElement result = new AsnElement(Asn1Tag.Sequence);
        // Written when not INTEGER zero or when the parsed input carried it explicitly.
        if (!version.Equals(DefaultVersion) || hasExplicitVersion)
        {
            result.AddChild(version);
        }

        if (serialNumber != null)
        {
            result.AddChild(serialNumber);
        }

        result.AddChild(signature);
        if (extensions != null)
        {
            AsnElement extensionList = new AsnElement(Asn1Tag.Sequence);
            foreach (X509Extension item in extensions)
            {
                AsnElement extensionElement = new AsnElement(Asn1Tag.Sequence);
                extensionElement.AddChild(new AsnElement(Asn1Tag.ObjectIdentifier, AsnEncoding.EncodeObjectIdentifier(item.Oid.Value)));
                // The BOOLEAN appears only for critical extensions, so non-critical ones encode as
                // OID plus OCTET STRING.
                if (item.Critical)
                {
                    extensionElement.AddChild(new AsnElement(Asn1Tag.Boolean, new byte[1] { byte.MaxValue }));
                }

                extensionElement.AddChild(new AsnElement(Asn1Tag.OctetString, item.RawData));
                extensionList.AddChild(extensionElement);
            }

            AsnElement extensionsContainer = new AsnElement(Asn1Tag.ContextSpecific2, extensionList.GetEncodedBytes());
            result.AddChild(extensionsContainer);
        }

        return result;
    }
}
