/// <summary>
/// Fills an array of random long values whose length comes from one source's count plus one, and
/// picks the generator by a flag read from another source. ToString prints the array after the base
/// text. Initialize must run before ToString, which reads Values.
/// </summary>
internal sealed class LongSequence : SequenceBase
{
    public long[] Values;

    [System.Runtime.CompilerServices.SpecialName]
    public override string __ndaaa9bbbedd68834bc0a9e8f()
    {
        return StringTable.amnu(-293103488);
    }

    public override void Initialize()
    {
        var indexToLocFormat = ((FlagSource)(object)__n1ee9a0197c3e76621859e527(StringTable.amnu(-293103579))).ftdx;

        // The count is one past gqml, so a gqml of 9 yields 10 entries.
        var maximumGlyphsCount = ((SizeSource)(object)__n1ee9a0197c3e76621859e527(StringTable.amnu(-293103546))).gqml + 1;
        Values = new long[maximumGlyphsCount];

        for (int i = 0; i < maximumGlyphsCount; i++)
        {
            // A flag of 1 uses the first generator as is. Any other flag doubles the second
            // generator's result, which makes every value even.
            Values[i] = indexToLocFormat == 1 ? RandomSource.__nce1160b2d07f9665482f76ae() : RandomSource.__nc2b8ea96b8db0d0a7c536a13() * 2;
        }
    }

    /// <summary>
    /// Gets the string representation.
    /// </summary>
    /// <returns>Returns string representation.</returns>
    public override string ToString()
    {
        string str = base.ToString();

        for(int i = 0; i < Values.Length; i++)
        {
            // A separator string goes before indexes 0, 16, 32 and so on, grouping the output
            // sixteen values at a time.
            if(i % 16 == 0)
            {
                str += StringTable.amnu(-293439201);
            }

            str += Values[i].ToString() + StringTable.amnu(-293217674);
        }

        return str;
    }
}
