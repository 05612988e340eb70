/*
 * Collects filter-and-command steps through chained calls into a list handed in by the caller.
 * Each With method wraps a filter object and passes it to AddFilter. AddFilter first applies any
 * pending negation from WithNot. It then merges the filter with ehxq into the open group filter
 * between BeginGroup and EndGroup, or with ehxp into the current filter otherwise. EndGroup folds
 * the finished group into the current filter as one filter, and CommitStep stores the current
 * filter with a command and starts the next step empty.
 */
using System;
using System.Collections.Generic;

internal sealed class ChainBuilder2
{
    /// <summary>
    /// Caller-owned list; CommitStep appends to it in place, so whoever passed it in sees every
    /// committed step.
    /// </summary>
    private readonly List<Tuple<Filter<EmitContext>, CommandBase5>> steps;

    private Filter<EmitContext> groupFilter;

    /// <summary>
    /// Set by WithNot and cleared by the next AddFilter, so it affects exactly one filter; given
    /// before BeginGroup, it negates the first filter inside the group rather than the whole group.
    /// </summary>
    private bool negateNext;

    private bool inGroup;

    private Filter<EmitContext> currentFilter;
    public ChainBuilder2(List<Tuple<Filter<EmitContext>, CommandBase5>> steps)
    {
        this.steps = steps;
    }

    public ChainBuilder2 WithPatterns(GroupKind[] kinds)
    {
        AddFilter(new global::ror(kinds));
        return this;
    }

    public ChainBuilder2 BeginGroup()
    {
        inGroup = true;
        return this;
    }

    public ChainBuilder2 EndGroup()
    {
        // The flag is cleared before AddFilter so the combined group filter lands in currentFilter
        // instead of being merged back into groupFilter.
        inGroup = false;
        AddFilter(groupFilter);
        groupFilter = null;
        return this;
    }

    public ChainBuilder2 WithPredicate(NodeFlags flags)
    {
        AddFilter(new global::ColorMaskFilter(flags));
        return this;
    }

    public ChainBuilder2 WithPair(string name, string value)
    {
        AddFilter(new global::AttributeValueMatcher(name, value));
        return this;
    }

    public ChainBuilder2 WithRules(ComInterfaceKind[] kinds)
    {
        AddFilter(new global::AnyMatchFilter(kinds));
        return this;
    }

    public ChainBuilder2 WithSelector(NodeKind6 kind)
    {
        AddFilter(new global::ReferenceMatchFilter(kind));
        return this;
    }

    public ChainBuilder2 WithInvert()
    {
        AddFilter(new global::TextContentValidator());
        return this;
    }

    public ChainBuilder2 WithFlatten()
    {
        AddFilter(new global::hyo());
        return this;
    }

    public ChainBuilder2 WithVertices(Tag2[] tags)
    {
        AddFilter(new global::TypeMatcher(tags));
        return this;
    }

    public ChainBuilder2 WithSpans(AttributeKey3[] keys)
    {
        AddFilter(new global::zzy(keys));
        return this;
    }

    public ChainBuilder2 WithItems(NodeFlags[] flags)
    {
        AddFilter(new global::ztc(flags));
        return this;
    }

    public ChainBuilder2 WithNot()
    {
        negateNext = true;
        return this;
    }

    public ChainBuilder2 WithStrings(string[] values)
    {
        AddFilter(new global::mdv(values));
        return this;
    }

    public ChainBuilder2 WithKeys(AttributeKey3[] keys)
    {
        AddFilter(new global::ChildElementFilter(keys));
        return this;
    }

    public ChainBuilder2 WithIndices(ushort[] indices)
    {
        AddFilter(new global::aaaw(indices));
        return this;
    }

    public ChainBuilder2 WithEmpty()
    {
        AddFilter(new global::rfp());
        return this;
    }

    public ChainBuilder2 WithCollapse()
    {
        AddFilter(new global::vki());
        return this;
    }

    public ChainBuilder2 WithTrim()
    {
        AddFilter(new global::njh());
        return this;
    }

    public ChainBuilder2 WithNormalize()
    {
        AddFilter(new global::AcceptFilter());
        return this;
    }

    public ChainBuilder2 WithDedupe()
    {
        AddFilter(new global::ZeroFilter());
        return this;
    }

    public ChainBuilder2 WithReverse()
    {
        AddFilter(new global::ryv());
        return this;
    }

    private void AddFilter(Filter<EmitContext> filter)
    {
        if (negateNext)
        {
            filter = filter.ehxr();
            negateNext = false;
        }

        if (inGroup)
        {
            groupFilter = ((groupFilter != null) ? groupFilter.ehxq(filter) : filter);
        }
        else
        {
            currentFilter = ((currentFilter != null) ? currentFilter.ehxp(filter) : filter);
        }
    }

    public ChainBuilder2 CommitStep(CommandBase5 command)
    {
        // If no filter was added since the last commit, the step is stored with a null filter.
        steps.Add(new Tuple<Filter<EmitContext>, CommandBase5>(currentFilter, command));
        currentFilter = null;
        return this;
    }
}
