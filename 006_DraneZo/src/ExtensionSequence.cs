/*
 * Wraps a parsed DER sequence node by spreading its children into named fields, and re-encodes
 * some of them into a new constructed sequence. The first constructor reads five children by
 * position and then sorts the rest by tag. The second constructor takes every part ready-made.
 * Encode writes only the optional parts (Constraints, a nonzero Critical, PathLength, Tagged0 and
 * Extensions), and each one only when it is present.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class ExtensionSequence
{
    internal readonly Asn1Node Version;

    internal readonly DigestInfo Serial;

    internal readonly Asn1Node Issuer;

    internal readonly Asn1Node Signature;

    internal readonly SequenceNode Constraints;

    internal readonly Asn1Node PublicKey;

    internal readonly Asn1Node Critical;

    internal readonly Asn1Node PathLength;

    internal readonly Envelope Tagged0;

    internal readonly X509ExtensionCollection Extensions;

    /// <summary>
    /// Children 0 to 4 are taken by position, so t must have at least five children. The remaining
    /// children are classified by tag, and a later child of the same kind overwrites an earlier
    /// one.
    /// </summary>
    internal ExtensionSequence(Asn1Node t)
    {
        Version = t[0];
        Issuer = t[1];
        Serial = new DigestInfo(t[2]);
        Signature = t[3];
        PublicKey = t[4];
        // The default Critical is a BOOLEAN whose single content byte is zero, so Encode leaves it
        // out unless a BOOLEAN child replaces it.
        Critical = new Asn1Node(Asn1Tag.Boolean, new byte[1]);
        for (int i = 5; i < t.ebgd(); i++)
        {
            Asn1Node o = t[i];
            // Context-specific tag 0 is kept as an Envelope, and tag 1 becomes a new one-item
            // extension collection that replaces any earlier one. Any other tag number stops
            // parsing with an exception whose message carries the number.
            if ((o.ebgg() & Asn1Tag.ContextSpecific) != 0)
            {
                int num = o.ebgu();
                switch (num)
                {
                    case 0:
                        Tagged0 = new Envelope(num, o);
                        break;
                    case 1:
                        Extensions = new X509ExtensionCollection();
                        Extensions.Add(new X509Extension(new AsnEncodedData(o.ebga()), critical: false));
                        break;
                    default:
                        throw new DerDecodeException(string.Format(StringTable5.Lookup(-844311346), num));
                }
            }

            if (o.ebgg() == Asn1Tag.Sequence)
            {
                Constraints = new SequenceNode(o);
            }

            if (o.ebgg() == Asn1Tag.Boolean)
            {
                Critical = o;
            }

            if (o.ebgg() == Asn1Tag.Integer)
            {
                PathLength = o;
            }
        }
    }

    /// <summary>
    /// Version is always an INTEGER holding 1, whatever the arguments are. Each other field takes
    /// one argument as given.
    /// </summary>
    internal ExtensionSequence(Asn1Node version, DigestInfo serialNumber, Asn1Node signature, Asn1Node issuer, SequenceNode validity, Asn1Node subject, Asn1Node subjectPublicKeyInfo, Envelope issuerUniqueID, X509ExtensionCollection extensions)
    {
        Version = new Asn1Node(Asn1Tag.Integer, new byte[1] { 1 });
        Issuer = version;
        Serial = serialNumber;
        Signature = signature;
        PublicKey = issuer;
        Constraints = validity;
        Critical = subject;
        PathLength = subjectPublicKeyInfo;
        Tagged0 = issuerUniqueID;
        Extensions = extensions;
    }

    internal Asn1Node Encode()
    {
        Asn1Node sequence = new Asn1Node(Asn1Tag.ConstructedSequence);
        if (Constraints != null)
        {
            sequence.ebhb(Constraints.audn());
        }

        if (Critical != null && Critical.ebgg() == Asn1Tag.Boolean && Critical.ebgk() != 0)
        {
            sequence.ebhb(Critical);
        }

        if (PathLength != null)
        {
            sequence.ebhb(PathLength);
        }

        if (Tagged0 != null)
        {
            sequence.ebhb(new Asn1Node(Asn1Tag.ContextConstructed, Tagged0.ebga()));
        }

        if (Extensions != null)
        {
            Asn1Node extensionNodes = new Asn1Node(Asn1Tag.ConstructedSequence);
            foreach (X509Extension item in Extensions)
            {
                extensionNodes.ebhb(new Asn1Node(Asn1Tag.ContextConstructed, item.RawData));
            }

            sequence.ebhb(extensionNodes);
        }

        return sequence;
    }
}
