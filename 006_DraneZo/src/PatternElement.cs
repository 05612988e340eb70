/// <summary>
/// Base for pattern elements: each reports weight Registry.KindTwo, a label built from its size, a
/// match with any other PatternElement, and is never enabled. The static overloads step a
/// LookupTable6 through its positions, offer the elements of valid to it in array order, and return
/// whether the table ends up built.
/// </summary>
internal abstract class PatternElement : Descriptor4, IMatchable
{
    public override int GetWeight()
    {
        return Registry.KindTwo;
    }

    public override string GetLabel()
    {
        return qqb.eqbf(GetSize());
    }

    public override bool Matches(Descriptor4 item)
    {
        return item is PatternElement;
    }

    public override bool IsEnabled()
    {
        return false;
    }

    public virtual bool __n25c291dbaf8ca106d7ebf7fb(LookupTable6 reader)
    {
        return false;
    }

    public static bool __n25c291dbaf8ca106d7ebf7fb(LookupTable6 reader, PatternElement[] valid, int level)
    {
        // The starting value of cmrz() is the reference point for level; with level 2 and a start
        // of 5, elements are tried only where cmrz() returns 7.
        int num = reader.cmrz();
        bool flag = false;
        while (reader.cmsc())
        {
            bool flag2 = false;
            // After one match at a fixed level, later steps skip matching entirely. Within a step,
            // the first element in valid that ApplyVisitor accepts wins.
            if (!flag && reader.cmsz())
            {
                for (int i = 0; !flag2 && i < valid.Length; i++)
                {
                    // A negative level lifts the position restriction, so every step may match any
                    // number of times; the nine-argument overload passes -1.
                    if (level < 0)
                    {
                        flag2 = reader.ApplyVisitor(valid[i]);
                        continue;
                    }
                    if (reader.cmrz() != num + level)
                    {
                        continue;
                    }
                    flag2 = reader.ApplyVisitor(valid[i]);
                    if (flag2)
                    {
                        flag = true;
                    }
                }
            }
            // State is reset when this step matched nothing or cmsh() is false, and this happens
            // before cmsd() is called for the step.
            if (!flag2 || !reader.cmsh())
            {
                reader.ResetState();
            }
            reader.cmsd();
        }
        return reader.IsBuilt();
    }

    public static bool __n25c291dbaf8ca106d7ebf7fb(AnnotatedSequence sequence, string source, string filename, string title, int line, PatternElement[] valid, int[] relevant, int[][] blocks, IStringResolver2 start)
    {
        // Packs the arguments into a new LookupTable6 and matches with no level restriction.
        return __n25c291dbaf8ca106d7ebf7fb(new LookupTable6(sequence, source, filename, title, line, relevant, blocks, start), valid, -1);
    }
}
