/*
 * Wraps an ASN.1 sequence of one or two elements, keeping the first as a required group and the
 * second as an optional one, and can rebuild the sequence from them.
 */
using System;

internal sealed class SequencePair
{
    private readonly AsnElement first;

    private readonly AsnElement second;

    /// <summary>
    /// Accepts only one or two children and otherwise throws ArgumentException naming the count.
    /// </summary>
    internal SequencePair(AsnElement element)
    {
        if (element.GetChildCount() < 1 || element.GetChildCount() > 2)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581078283), element.GetChildCount()));
        }
        first = element[0];
        if (element.GetChildCount() > 1)
        {
            second = element[1];
        }
    }

    /// <summary>
    /// Leaves second null, so ReadSecondItems returns null and ToSequence writes a single child.
    /// </summary>
    internal SequencePair(AsnPairSequence sequence)
    {
        first = sequence.ToSequence();
    }

    /// <summary>
    /// Wraps each child of the first element in its own AsnPairSequence.
    /// </summary>
    internal AsnPairSequence[] ReadFirstItems()
    {
        AsnPairSequence[] array = new AsnPairSequence[first.GetChildCount()];
        for (int i = 0; i != first.GetChildCount(); i++)
        {
            array[i] = new AsnPairSequence(first[i]);
        }
        return array;
    }

    /// <summary>
    /// Returns null, not an empty array, when there is no second element.
    /// </summary>
    internal ArrayPair[] ReadSecondItems()
    {
        if (second == null)
        {
            return null;
        }
        ArrayPair[] array = new ArrayPair[second.GetChildCount()];
        for (int i = 0; i != second.GetChildCount(); i++)
        {
            array[i] = new ArrayPair(second[i]);
        }
        return array;
    }

    internal AsnElement ToSequence()
    {
        AsnElement sequence = new AsnElement(Asn1Tag.Sequence);
        sequence.AddChild(first);
        if (second != null)
        {
            sequence.AddChild(second);
        }
        return sequence;
    }
}
