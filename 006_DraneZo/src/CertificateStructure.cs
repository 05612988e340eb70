/*
 * Holds the parts of an ASN.1 certificate-like structure, either read from a parsed element tree
 * or set field by field, and writes the optional parts back into a sequence. The parsing
 * constructor takes the first five children by position and sorts the rest by tag. The
 * field-by-field constructor fixes the version at 1. ToAsn1 emits validity, a true flag,
 * identifier, basic constraints and extensions, in that order.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateStructure
{
    internal readonly AsnElement version;

    internal readonly DigestInfo serialNumber;

    internal readonly AsnElement algorithm;

    internal readonly AsnElement issuer;

    internal readonly RangeSpec validity;

    internal readonly AsnElement subject;

    internal readonly AsnElement flag;

    internal readonly AsnElement identifier;

    internal readonly Operand2 basicConstraints;

    internal readonly X509ExtensionCollection extensions;

    internal CertificateStructure(AsnElement pki)
    {
        // Children 0 to 4 are positional: version, algorithm, serial number, issuer and subject,
        // so the element needs at least five children.
        version = pki[0];
        algorithm = pki[1];
        serialNumber = new DigestInfo(pki[2]);
        issuer = pki[3];
        subject = pki[4];
        // Flag starts as a Boolean whose single content byte is zero, meaning false, and is
        // replaced only if a Boolean child appears.
        flag = new AsnElement(Asn1Tag.Boolean, new byte[1]);
        for (var i = 5; i < pki.GetChildCount(); i++)
        {
            AsnElement element = pki[i];

            if ((element.GetTagType() & Asn1Tag.ContextSpecific)
                != 0)
            {
                // Context tag [0] becomes basicConstraints. Tag [1] becomes a new collection
                // holding one non-critical extension built from the element's full encoding, and a
                // second [1] replaces the earlier collection. Any other tag number throws
                // ErrorCodeException.
                int tagNo = element.ReadLongTagNumber();

                switch (tagNo)
                {
                    // Optional
                    case 0:
                        basicConstraints = new Operand2(tagNo, element);
                        break;

                    case 1:
                        extensions = new X509ExtensionCollection();
                        extensions.Add(new X509Extension(
                            new AsnEncodedData(element.GetEncodedBytes()), false));
                        break;
                    default:
                        throw new ErrorCodeException(
                            string.Format(
                                StringDecoder2.GetString(1581078416),
                                tagNo));
                }
            }

            // Every child from index 5 also goes through this tag check: a Sequence becomes
            // validity, a Boolean the flag and an Integer the identifier, and a later child with
            // the same tag overwrites an earlier one.
            if (element.GetTagType() == Asn1Tag.Sequence)
            {
                validity = new RangeSpec(element);
            }
            else
            {
                if (
                    element.GetTagType() == Asn1Tag.Boolean
                )
                {
                    flag = element;
                }

                if (element.GetTagType() == Asn1Tag.Integer)
                {
                    identifier = element;
                }
            }
        }
    }

    internal CertificateStructure(
        AsnElement algorithm,
        DigestInfo serialNumber,
        AsnElement issuer,
        AsnElement subject,
        RangeSpec validity,
        AsnElement  flag,
        AsnElement identifier,
        Operand2 basicConstraints,
        X509ExtensionCollection extensions
    )
    {
        version = new AsnElement(
            Asn1Tag.Integer, new byte[] { 1 ,});
        this.algorithm = algorithm;
        this.serialNumber = serialNumber;
        this.issuer = issuer;
        this.subject = subject;
        this.validity = validity;
        this.flag = flag;
        this.identifier = identifier;
        this.basicConstraints = basicConstraints;
        this.extensions = extensions;
    }

    internal AsnElement ToAsn1()
    {
        AsnElement os = new AsnElement(Asn1Tag.ConstructedSequence);

        if (validity != null)
        {
            os.AddChild(validity.BuildEntry());
        }

        // Only a Boolean with nonzero content is written, so a false flag or a flag of another
        // type is left out.
        if (flag != null
            && flag.GetTagType() == Asn1Tag.Boolean
            && flag.ReadIntegerContent() != 0)
        {
            os.AddChild(flag);
        }

        if (identifier != null)
        {
            os.AddChild(identifier);
        }

        if (basicConstraints != null)
        {
            os.AddChild(
                new AsnElement(
                    Asn1Tag.ConstructedContextSpecific,
                    basicConstraints.GetEncodedBytes()));
        }

        if (extensions != null)
        {
            // Each extension's raw data is wrapped in its own context-specific element, and all of
            // them go inside one inner sequence.
            AsnElement extensionList = new AsnElement(Asn1Tag.ConstructedSequence);
            foreach (X509Extension item in extensions)
            {
                extensionList.AddChild(
                    new AsnElement(
                        Asn1Tag.ConstructedContextSpecific,
                        item.RawData));
            }

            os.AddChild(extensionList);
        }

        return os;
    }
}
