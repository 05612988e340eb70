/// <summary>
/// Holds up to three ASN.1 elements, taken from positions 0 to 2 of a sequence or passed in
/// directly, and rebuilds them as a new three-child Sequence.
/// </summary>
internal sealed class TripleSlots
{
    private AsnElement first;
    private AsnElement second;
    private AsnElement third;
    public TripleSlots(AsnElement sequence)
    {
        // Children past index 2 are ignored, and null children leave their slots null.
        for (int e = 0; e < sequence.GetChildCount(); e++)
        {
            if (sequence[e] != null)
            {
                switch (e)
                {
                    case 0:
                        this.first = sequence[e];
                        break;
                    case 1:
                        this.second = sequence[e];
                        break;
                    case 2: this.third = sequence[e]; break;
                }
            }
        }
    }

    public TripleSlots(AsnElement firstElement, AsnElement secondElement, AsnElement thirdElement)
    {
        this.first = firstElement;
        this.second = secondElement;
        this.third = thirdElement;
    }

    public AsnElement GetFirst() { return this.first; }

    public AsnElement GetSecond() { return this.second; }

    public AsnElement GetThird() { return this.third; }

    public AsnElement ToNodeArray()
    {
        AsnElement result;

        result = new AsnElement(Asn1Tag.Sequence);

        // Missing slots become empty Sequence elements, so the output always has exactly three
        // children. For example, a source with two children gets an empty third.
        result.AddChild(this.first != null ? this.first : new AsnElement(Asn1Tag.Sequence));
        result.AddChild(this.second != null ? this.second : new AsnElement(Asn1Tag.Sequence));
        result.AddChild(this.third != null ? this.third : new AsnElement(Asn1Tag.Sequence));
        return result;
    }
}
