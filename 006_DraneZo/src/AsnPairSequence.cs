/*
 * Wraps an ASN.1 sequence made of one octet-string element and an optional second parameters
 * element. It can be built from a parsed sequence, or from raw bytes with or without parameters.
 * It can then give back the octet content or rebuild the sequence.
 */
using System;

internal sealed class AsnPairSequence
{
    private readonly AsnElement octets;

    internal readonly AsnElement parameters;

    internal AsnPairSequence(AsnElement value)
    {
        // Only one or two children are accepted. Any other count throws, with the actual count
        // formatted into the message.
        if (value.GetChildCount() < 1 || value.GetChildCount() > 2)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581078283), value.GetChildCount()));
        }
        octets = value[0];
        // A second child is optional. When it is absent, parameters stays null, and ToSequence
        // then leaves it out.
        if (value.GetChildCount() > 1)
        {
            parameters = value[1];
        }
    }

    internal AsnPairSequence(byte[] data)
    {
        octets = new AsnElement(Asn1Tag.OctetString, data);
    }

    public AsnPairSequence(byte[] data, AsnElement parameters)
    {
        octets = new AsnElement(Asn1Tag.OctetString, data);
        this.parameters = parameters;
    }

    /// <summary>
    /// Returns only the content of the octet element, without its tag and length.
    /// </summary>
    public byte[] GetBytes()
    {
        return octets.EncodeContent();
    }

    /// <summary>
    /// Builds a new sequence from the stored parts in order: octets first, then parameters when
    /// present.
    /// </summary>
    internal AsnElement ToSequence()
    {
        AsnElement sequence = new AsnElement(Asn1Tag.Sequence);
        sequence.AddChild(octets);
        if (parameters != null)
        {
            sequence.AddChild(parameters);
        }
        return sequence;
    }
}
