/// <summary>
/// Acts as a leaf rule that brackets content in a scope. The entry override pushes scope level 2
/// and writes one decoded text. CanRestore writes the same text again through a TrailingTrimmer(2)
/// filter, then removes the filter and pops the scope, so each entry must be matched by one
/// restore. Each classification method answers 0 or 1 from whether a neighbouring scope's resolver
/// is a leaf and whether its flags contain 65536.
/// </summary>
internal sealed class AccessRule : RuleBase2
{
    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 a, ScopeContext2 b)
    {
        b.PushScope((AccessLevel)2);
        b.GetEnvironment().WriteText(b, StringDecoder2.GetString(1580264569));
        return false;
    }

    public override bool CanRestore(Element6 a, ScopeContext2 b)
    {
        b.GetEnvironment().PushFilter(new TrailingTrimmer(2));
        b.GetEnvironment().WriteText(b, StringDecoder2.GetString(1580264569));
        // The filter is popped before the scope so the trimmer covers only this one write.
        b.GetEnvironment().PopFilter();
        b.PopScope();
        return false;
    }

    public override bool IsLeaf()
    {
        return true;
    }

    public override CheckResult ClassifyTarget(ScopeContext2 a)
    {
        if (a.GetPreviousScope() == null || !a.GetPreviousScope().GetResolver().IsLeaf() || (a.GetPreviousScope().GetResolver().GetFlags() & (NodeFlags)65536L) == (NodeFlags)65536L)
        {
            return (CheckResult)1;
        }

        return (CheckResult)0;
    }

    public override CheckResult ClassifyPair(ScopeContext2 a, ScopeContext2 b)
    {
        if (!a.GetResolver().IsLeaf())
        {
            return (CheckResult)1;
        }

        return (CheckResult)0;
    }

    public override NodeFlags GetFlags()
    {
        return (NodeFlags)32768L;
    }

    public override ValueKind5 Mode()
    {
        return (ValueKind5)1;
    }

    public override CheckResult ClassifyLeftFlag(ScopeContext2 a, ScopeContext2 b)
    {
        if ((b.GetResolver().GetFlags() & (NodeFlags)65536L) != (NodeFlags)65536L)
        {
            return (CheckResult)0;
        }

        return (CheckResult)1;
    }
}
