/// <summary>
/// Keeps up to three optional child nodes by position, filled either from the first three children
/// of a node or directly, and writes them back as a three-element Sequence.
/// </summary>
internal sealed class ElementTriplet
{
    public ElementTriplet(Asn1Node node)
    {
        // Children at index 0, 1 and 2 go to first, second and third. Null children are skipped,
        // so their slot stays null, and children past index 2 are ignored.
        for (int i = 0; i < node.ebgd(); i++)
        {
            bool flag = node[i] != null;
            if (flag)
            {
                int num = i;
                int num2 = num;
                bool flag2 = num2 <= 1;
                if (flag2)
                {
                    if (num2 != 0)
                    {
                        if (num2 == 1)
                        {
                            this.second = node[i];
                        }
                    }
                    else
                    {
                        this.first = node[i];
                    }
                }
                else
                {
                    bool flag3 = num2 == 2;
                    if (flag3)
                    {
                        this.third = node[i];
                    }
                }
            }
        }
    }
    public ElementTriplet(Asn1Node first, Asn1Node second, Asn1Node third)
    {
        this.first = first;
        this.second = second;
        this.third = third;
    }
    public Asn1Node GetFirst()
    {
        return this.first;
    }
    public Asn1Node GetSecond()
    {
        return this.second;
    }
    public Asn1Node GetThird()
    {
        return this.third;
    }
    /// <summary>
    /// The result always has exactly three children, because a null slot is replaced by an empty
    /// Sequence so later entries keep their positions. Read back through the node constructor, such
    /// a slot comes back as that empty Sequence, not null.
    /// </summary>
    public Asn1Node ToPdfArray()
    {
        Asn1Node sequence = new Asn1Node(Asn1Tag.Sequence);
        bool flag = this.first != null;
        if (flag)
        {
            sequence.ebhb(this.first);
        }
        else
        {
            sequence.ebhb(new Asn1Node(Asn1Tag.Sequence));
        }
        bool flag2 = this.second != null;
        if (flag2)
        {
            sequence.ebhb(this.second);
        }
        else
        {
            sequence.ebhb(new Asn1Node(Asn1Tag.Sequence));
        }
        bool flag3 = this.third != null;
        if (flag3)
        {
            sequence.ebhb(this.third);
        }
        else
        {
            sequence.ebhb(new Asn1Node(Asn1Tag.Sequence));
        }
        return sequence;
    }


    private Asn1Node first;


    private Asn1Node second;


    private Asn1Node third;
}
