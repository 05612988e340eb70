/*
 * Holds four ufm parts, passes 26 to the base, and builds a display string, a ufn value and an
 * equality test from those parts.
 */
#pragma warning disable
internal class QuadKey : cfr
{
    public QuadKey(ufm first, ufm second, ufm third, ufm fourth) : base(26)
    {
        azuy = first;
        azuz = second;
        azva = third;
        azvb = fourth;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ToDisplayString()
    {
        // The string has nine pieces: an opening string, the four gkjf values separated by one
        // shared string, and a closing string.
        string[] parts = new string[9];
        parts[0] = LocalizedStrings.zdm(1905581721);
        parts[1] = azuy.gkjf;
        parts[2] = LocalizedStrings.zdm(1905368914);
        parts[3] = azuz.gkjf;
        parts[4] = LocalizedStrings.zdm(1905368914);
        parts[5] = azva.gkjf;
        parts[6] = LocalizedStrings.zdm(1905368914);
        parts[7] = azvb.gkjf;
        parts[8] = LocalizedStrings.zdm(1905368897);
        return string.Concat(parts);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void Validate(string value)
    {
        rdc.eksf();
    }

    public override ufn CreateValue()
    {
        return new ufn(azuy, azuz, azva, azvb);
    }

    protected override bool Equals(nnx other)
    {
        // The as cast also accepts subclasses. After the same-reference shortcut, gkjg and then
        // all four parts must match; the order of the part checks does not change the result.
        QuadKey key = other as QuadKey;
        if ((object)key == null)
        {
            return false;
        }
        if ((object)this == (object)key)
        {
            return true;
        }
        if (gkjg.Equals(key.gkjg))
        {
            if (azuy.Equals((object)key.azuy) && azvb.Equals((object)key.azvb) && azuz.Equals((object)key.azuz))
            {
                return azva.Equals((object)key.azva);
            }
        }
        return false;
    }
}
#pragma warning restore
