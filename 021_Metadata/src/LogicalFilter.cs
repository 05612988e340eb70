/*
 * Combines two selectors into one node of a filter tree, where a file name or archive entry header
 * matches when Left's result, joined to Right's by the conjunction, is true. Right's setter keeps
 * the conjunction in step with whether a right side exists. Left must be non-null before either
 * match method is called.
 */
using System;
using LogicalConjunction = DescribedValue.LogicalConjunction;

internal sealed class LogicalFilter : SelectorBase
{
    internal LogicalConjunction Conjunction;
    internal SelectorBase Left;
    private SelectorBase right;

    internal SelectorBase Right
    {
        get { return right; }
        set
        {
            right = value;
            // Clearing Right drops the conjunction to NONE, while giving a Right when the
            // conjunction is NONE defaults it to AND; an existing OR or XOR is kept.
            if (value == null)
            {
                Conjunction = LogicalConjunction.NONE;
            }
            else
            {
                if (Conjunction == LogicalConjunction.NONE)
                {
                    Conjunction = LogicalConjunction.AND;
                }
            }
        }
    }

    internal override bool MatchesName(string fileName)
    {
        var result = this.Left.MatchesName(fileName);
        switch (this.Conjunction)
        {
            case LogicalConjunction.AND:
            {
                //if previous result is true evaluate right node
                result = result && this.Right.MatchesName(fileName);
                break;
            }
            case LogicalConjunction.OR:
            {
                //if previous result is false evaluate right node
                result = result || this.Right.MatchesName(fileName);
                break;
            }
            case LogicalConjunction.XOR:
            {
                result = result != this.Right.MatchesName(fileName);
                break;
            }
            default:
            {
                // Reached when Conjunction is NONE or any other value, such as after Right was
                // cleared; MatchesItem returns Left's result in that case instead.
                throw new System.ArgumentException("Unsupported operation");
            }
        }

        return result;
    }

    public override string ToString()
         => $"({Left?.ToString() ?? "null"} {Conjunction.ToString()} {Right?.ToString() ?? "null"})";
    internal override bool MatchesItem(ArchiveEntryHeader item)
    {
        var result = this.Left.MatchesItem(item);
        switch (this.Conjunction)
        {
            case LogicalConjunction.AND:
            {
                //if previous result is true evaluate right node
                if (result)
                {
                    result = this.Right.MatchesItem(item);
                }

                break;
            }

            case LogicalConjunction.OR:
            {
                //if previous result is false evaluate right node
                if (!result)
                {
                    result = this.Right.MatchesItem(item);
                }

                break;
            }

            case LogicalConjunction.XOR:
            {
                // XOR always evaluates Right: true with false gives true, and true with true gives
                // false.
                result ^= this.Right.MatchesItem(item);
                break;
            }
        }

        return result;
    }
}
