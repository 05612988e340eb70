/*
 * Holds an ASN.1 head element, a byte payload and an optional tail element, and turns them back
 * into a Sequence. One constructor takes the head and tail from an existing sequence of one or two
 * children; the other takes the three parts directly. ToPdfObject leaves out a head equal to
 * DefaultHead, so a null head passed in is never written.
 */
using System;

internal sealed class FilterParameters
{
    private static readonly AsnElement DefaultHead = new AsnElement(Asn1Tag.ObjectIdentifier, AsnEncoding.EncodeObjectIdentifier(StringDecoder2.GetString(1581106753)));
    private readonly Byte[] data;
    internal readonly AsnElement Head;
    internal readonly AsnElement Tail;

    internal FilterParameters(AsnElement sequence)
    {
        // Only sequences with one or two children are accepted; any other count throws with that
        // count in the message.
        if (sequence.GetChildCount() < 1L || sequence.GetChildCount() > 2L)
        {
            throw new ErrorCodeException(String.Format(StringDecoder2.GetString(1581078283), sequence.GetChildCount()));
        }

        this.Head = sequence[0];
        if (sequence.GetChildCount() > 1L)
        {
            this.Tail = sequence[1];
        }
    }

    internal FilterParameters(AsnElement head, Byte[] data, AsnElement tail)
    {
        if (head == null)
        {
            this.Head = DefaultHead;
        }
        else
        {
            this.Head = head;
        }

        this.data = data;
        this.Tail = tail;
    }

    public Byte[] GetData()
    {
        return data;
    }

    internal AsnElement ToPdfObject()
    {
        AsnElement result = new AsnElement(Asn1Tag.Sequence);
        // If the head equals DefaultHead by AsnElement.Equals, the output holds only the
        // OctetString and the tail, if there is one.
        if (!Head.Equals(DefaultHead))
        {
            result.AddChild(Head);
        }

        result.AddChild(new AsnElement(Asn1Tag.OctetString, data));
        if (Tail != null)
        {
            result.AddChild(Tail);
        }

        return result;
    }
}
