/*
 * Holds four helpers that share nothing. The first is a node-iterator base that keeps a root, a
 * show mask and a filter, and clears the root and filter on Dispose. The second is a command base
 * that sets depth tracking and scope from a target string, renders queries with TextLayoutEngine,
 * and either emits the results at once or queues them as a group. The third converts between
 * XmlErrorCode values and decoded names. The fourth is a range filter that sums timing values from
 * a range key and two four-part bound keys, falling back to a Base value.
 */
using System;
using System.Collections.Generic;

internal abstract class TreeWalkerBase : ObservableModel, INodeIterator, IDisposable
{
    /// <summary>
    /// Readonly and set only in the constructor, so the show mask cannot change after construction,
    /// unlike the root and filter.
    /// </summary>
    private readonly long whatToShow;
    private Node4 root;
    private INodeFilter filter;

    protected TreeWalkerBase(Node4 root, long whatToShow, INodeFilter filter)
    {
        Root = root;
        this.whatToShow = whatToShow;
        Filter = filter;
    }

    public Node4 Root
    {
        get { return root; }
        private set { root = value; }
    }

    public long WhatToShow
    {
        get { return whatToShow; }
    }

    public INodeFilter Filter
    {
        get { return filter; }
        private set { filter = value; }
    }

    public void Dispose()
    {
        ReleaseResources(true);
    }

    /// <summary>
    /// Dispose passes true, so the root and filter are cleared; with false nothing happens here.
    /// Overrides can release more.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            Root = null;
            Filter = null;
        }
    }
}

internal abstract class CommandBase : ResourceScope4
{
    private bool scopeEntered;

    /// <summary>
    /// Tracking is turned off when the target contains a decoded substring. scopeEntered records
    /// whether EnterScope ran, so Cleanup exits a scope only if this call entered one.
    /// </summary>
    protected void ApplyTarget(string target)
    {
        GetDepthTracker().SetTrackingEnabled(!target.Contains(StringDecoder2.GetString(1580707054)));
        scopeEntered = IsScopedTarget(target);
        if (scopeEntered)
        {
            GetDepthTracker().EnterScope();
        }
    }

    /// <summary>
    /// The results are stored on the tracker even when the list is empty. An empty list is neither
    /// emitted nor queued.
    /// </summary>
    protected void ExecuteQuery(string query)
    {
        List<ParseResult> results = new TextLayoutEngine(GetDepthTracker()).Render(query);
        GetDepthTracker().SetResults(results);
        if (results.Count > 0)
        {
            // The results go straight to the shared provider only when the tracker is neither in a
            // group nor deferred. Otherwise they are wrapped by ShapeOps.MakeGroup and added to
            // the pending groups for later.
            if (!GetDepthTracker().IsInGroup() && !GetDepthTracker().IsDeferred())
            {
                SharedState.GetInstance().GetProvider().Emit(results.ToArray());
                return;
            }
            GetDepthTracker().GetPendingGroups().Add(ShapeOps.MakeGroup(GetDepthTracker(), results.ToArray()));
        }
    }

    /// <summary>
    /// Clears the pending flag in every case, but exits the scope only when the last ApplyTarget
    /// entered one.
    /// </summary>
    protected void Cleanup()
    {
        if (scopeEntered)
        {
            GetDepthTracker().ExitScope();
        }
        GetDepthTracker().SetPending(false);
    }

    /// <summary>
    /// Formats a decoded pattern with startTag and returns the text before its first occurrence.
    /// For example, if the formatted marker starts at index 10, the first 10 characters are
    /// returned.
    /// </summary>
    protected string TruncateAt(string startTag, string xml)
    {
        int endIndex = xml.IndexOf(string.Format(StringDecoder2.GetString(1579455737), startTag));
        return xml.Substring(0, endIndex);
    }

    /// <summary>
    /// Uses exact, case-sensitive equality against five decoded strings. Only these targets cause a
    /// scope to be entered.
    /// </summary>
    private static bool IsScopedTarget(string target)
    {
        return target == StringDecoder2.GetString(1579455627)
            || target == StringDecoder2.GetString(1579505205)
            || target == StringDecoder2.GetString(1579455515)
            || target == StringDecoder2.GetString(1579455528)
            || target == StringDecoder2.GetString(1580689161);
    }
}

internal static class KindConverter2
{
    /// <summary>
    /// Maps six codes to names. Any other value, None included, throws ArgumentException.
    /// </summary>
    public static string GetKindName(XmlErrorCode code)
    {
        switch (code)
        {
            case XmlErrorCode.Character_reference_expected:
                return StringDecoder2.GetString(1580339591);
            case XmlErrorCode.CloseParenthesis_expected:
                return StringDecoder2.GetString(1580339608);
            case XmlErrorCode.NameException:
                return StringDecoder2.GetString(1580339681);
            case XmlErrorCode.Operator_expected:
                return StringDecoder2.GetString(1580339707);
            case XmlErrorCode.Start_tag_expected:
                return StringDecoder2.GetString(1580339321);
            case XmlErrorCode.Other:
                return StringDecoder2.GetString(1580339623);
        }
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    /// <summary>
    /// Compares against the same six string ids that GetKindName returns, so each name it produces
    /// parses back to the same code.
    /// </summary>
    public static bool TryParseKind(string value, out XmlErrorCode result)
    {
        if (value == StringDecoder2.GetString(1580339591))
        {
            result = XmlErrorCode.Character_reference_expected;
            return true;
        }
        else if (value == StringDecoder2.GetString(1580339608))
        {
            result = XmlErrorCode.CloseParenthesis_expected;
            return true;
        }
        else if (value == StringDecoder2.GetString(1580339681))
        {
            result = XmlErrorCode.NameException;
            return true;
        }
        else if (value == StringDecoder2.GetString(1580339707))
        {
            result = XmlErrorCode.Operator_expected;
            return true;
        }
        else if (value == StringDecoder2.GetString(1580339321))
        {
            result = XmlErrorCode.Start_tag_expected;
            return true;
        }
        else if (value == StringDecoder2.GetString(1580339623))
        {
            result = XmlErrorCode.Other;
            return true;
        }
        // Input that matches none of the names gives None and false.
        result = XmlErrorCode.None;
        return false;
    }

    public static bool TryParseKindIgnoreCase(string value, out XmlErrorCode result)
    {
        // ToLower uses the current culture, and a null value throws here. The lowered text is
        // compared with a different set of decoded strings from TryParseKind.
        string lower = value.ToLower();
        if (lower == StringDecoder2.GetString(1580697476))
        {
            result = XmlErrorCode.Character_reference_expected;
            return true;
        }
        else if (lower == StringDecoder2.GetString(1580697593))
        {
            result = XmlErrorCode.CloseParenthesis_expected;
            return true;
        }
        else if (lower == StringDecoder2.GetString(1580697491))
        {
            result = XmlErrorCode.NameException;
            return true;
        }
        else if (lower == StringDecoder2.GetString(1580697497))
        {
            result = XmlErrorCode.Operator_expected;
            return true;
        }
        else if (lower == StringDecoder2.GetString(1580697587))
        {
            result = XmlErrorCode.Start_tag_expected;
            return true;
        }
        else if (lower == StringDecoder2.GetString(1580339405))
        {
            result = XmlErrorCode.Other;
            return true;
        }
        result = XmlErrorCode.None;
        return false;
    }
}

internal sealed class RangeFilter : RangeFilter2
{
    /// <summary>
    /// Each array holds the four ints passed to ResolveKey. The setters keep the caller's array
    /// itself, so later changes to it change which keys are looked up.
    /// </summary>
    private int[] firstBounds;
    private int[] secondBounds;

    /// <summary>
    /// Rejects null or any length other than four, so the [0]..[3] indexing later cannot go out of
    /// range.
    /// </summary>
    public void SetFirstBounds(int[] array)
    {
        if (array == null || array.Length != 4)
        {
            throw new ArgumentException();
        }
        firstBounds = array;
    }

    public void SetSecondBounds(int[] array)
    {
        if (array == null || array.Length != 4)
        {
            throw new ArgumentException();
        }
        secondBounds = array;
    }

    /// <summary>
    /// Structured owner trees go through FindResultNode and all others through BuildResultNode.
    /// </summary>
    public override Value2 Filter(ParseContext context)
    {
        if (context.GetElement().GetOwnerTree().IsStructured())
        {
            return FindResultNode(context);
        }
        return BuildResultNode(context);
    }

    public Value2 BuildResultNode(ParseContext context)
    {
        ITimingValues total;
        ParseContext target = ResolveTarget(context);
        // When no target can be resolved, no keys can be built, so the result is null.
        if (target == null)
        {
            return null;
        }
        Value2 found;
        ParseContext parent;
        int rangeKey;
        ITimingValues firstTiming = GetBoundValue(firstBounds, context).AsTiming();
        ITimingValues secondTiming = GetBoundValue(secondBounds, context).AsTiming();
        int firstKey = target.ResolveKey(firstBounds[0], firstBounds[1], firstBounds[2], firstBounds[3]);
        int secondKey = target.ResolveKey(secondBounds[0], secondBounds[1], secondBounds[2], secondBounds[3]);
        Value2 firstValue = context.FindValue(firstKey);
        Value2 secondValue = context.FindValue(secondKey);
        // The range key comes from the inherited MinValue, MaxValue, LowerLimit and UpperLimit,
        // which the target turns into a key.
        rangeKey = target.ResolveKey(MinValue, MaxValue, LowerLimit, UpperLimit);
        if (context.FindValue(rangeKey) == null)
        {
            // The fallback is taken only when the context lacks the range value and both bound
            // values are absent. If either bound is present, the sum is built even without a range
            // value on the context.
            if (firstValue == null && secondValue == null)
            {
                found = context.LookupValue(ValueKeys.Base);
                if (found == null)
                {
                    // Walks up to the nearest ancestor with a Base value. The result can still be
                    // null if none has one.
                    for (parent = context.GetParent(); parent != null; parent = parent.GetParent())
                    {
                        found = parent.LookupValue(ValueKeys.Base);
                        if (found != null)
                        {
                            break;
                        }
                    }
                }
                return found;
            }
        }
        ITimingValues rangeTiming = context.GetValueAt(rangeKey).AsTiming();
        // The sum starts from Defaults.Empty. Base is added only for elements that are not hidden,
        // then the range, first and second timings are added in that order.
        total = Defaults.Empty;
        if (!context.GetElement().IsHidden())
        {
            total = ExpressionBuilder2.BuildSum(total, context.GetValue(ValueKeys.Base).AsTiming());
        }
        total = ExpressionBuilder2.BuildSum(total, rangeTiming);
        total = ExpressionBuilder2.BuildSum(total, firstTiming);
        total = ExpressionBuilder2.BuildSum(total, secondTiming);
        return (Value2)total;
    }

    /// <summary>
    /// In a structured tree this is false only when the target node is a TreeNodeBase that is
    /// hidden. In any other tree it is always true.
    /// </summary>
    private static bool IsPlainElement(ParseContext context)
    {
        if (context.GetElement().GetOwnerTree().IsStructured())
        {
            Node10 node = context.GetElement().GetTargetNode();
            return !(node is TreeNodeBase treeNode) || !treeNode.IsHidden();
        }
        return true;
    }

    public Value2 FindResultNode(ParseContext context)
    {
        ITimingValues total;
        ParseContext parent;
        int rangeKey;
        ParseContext target = ResolveTarget(context);
        if (target == null)
        {
            return null;
        }
        bool foundInAncestor;
        Value2 found;
        ITimingValues firstTiming = GetBoundValue(firstBounds, context).AsTiming();
        ITimingValues secondTiming = GetBoundValue(secondBounds, context).AsTiming();
        rangeKey = target.ResolveKey(MinValue, MaxValue, LowerLimit, UpperLimit);
        foundInAncestor = false;
        // Stops at the first ancestor that has a Base value. foundInAncestor becomes true only if
        // an ancestor holding the range key comes before any such Base holder.
        for (parent = context.GetParent(); parent != null; parent = parent.GetParent())
        {
            if (parent.LookupValue(ValueKeys.Base) != null)
            {
                break;
            }
            if (parent.FindValue(rangeKey) != null)
            {
                foundInAncestor = true;
                break;
            }
        }
        // Here the bound values do not matter: without a range value on the context, the sum is
        // skipped.
        if (context.FindValue(rangeKey) == null)
        {
            found = context.LookupValue(ValueKeys.Base);
            if (found == null)
            {
                // Returns null for plain elements or when no ancestor range was found. Otherwise
                // it returns Empty. For example, a hidden node whose parent holds the range key
                // and has no Base gets Defaults.Empty.
                if (IsPlainElement(context) || !foundInAncestor)
                {
                    return null;
                }
                return Defaults.Empty;
            }
            return found;
        }
        ITimingValues rangeTiming = context.GetValueAt(rangeKey).AsTiming();
        total = Defaults.Empty;
        // Base is gated by IsPlainElement rather than IsHidden, so only hidden TreeNodeBase
        // targets drop it.
        if (IsPlainElement(context))
        {
            total = ExpressionBuilder2.BuildSum(total, context.GetValue(ValueKeys.Base).AsTiming());
        }
        total = ExpressionBuilder2.BuildSum(total, rangeTiming);
        total = ExpressionBuilder2.BuildSum(total, firstTiming);
        total = ExpressionBuilder2.BuildSum(total, secondTiming);
        return (Value2)total;
    }

    /// <summary>
    /// Resolves the target again for each bound and returns null when none exists. Otherwise it
    /// reads the value stored under the four-part key.
    /// </summary>
    private Value2 GetBoundValue(int[] bounds, ParseContext context)
    {
        ParseContext target = ResolveTarget(context);
        if (target != null)
        {
            int key = target.ResolveKey(bounds[0], bounds[1], bounds[2], bounds[3]);
            return context.GetValueAt(key);
        }
        return null;
    }
}
