/*
 * Surrounds verbatim inline content with a backtick fence sized to that content. CanEnter pushes a
 * Verbatim scope, writes a marker and installs a BacktickRunScanner filter. CanRestore then edits
 * the output around the content and pops the filter and scope in reverse order, so the two calls
 * must come in pairs.
 */
using Aspose;
using System;
using System.Text;
using System.Data;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Resources;
using System.Security;

internal sealed class InlineCodeRule : RuleBase2
{
    private BacktickRunScanner backtickScanner;
    public override bool CanEnter(Element6 a, ScopeContext2 b)
    {
        b.PushScope(AccessLevel.Verbatim);
        b.GetEnvironment().WriteMarker(b, StringDecoder2.GetString(1580711858));
        backtickScanner = new BacktickRunScanner();
        b.GetEnvironment().PushFilter(backtickScanner);
        return false;
    }
    public override bool CanRestore(Element6 a, ScopeContext2 b)
    {
        int c = b.GetStartOffset() + b.GetEndOffset() + 1;
        // The output text from position c to the end is the content the fence will surround.
        string d = b.GetEnvironment().GetOutput().ToString(c, b.GetEnvironment().GetOutput().Length - c);
        if (d.StartsWith(StringDecoder2.GetString(1580711858)))
        {
            b.GetEnvironment().GetOutput().Insert(c, StringDecoder2.GetString(1580706615));
        }
        // The marker is inserted once for each backtick in the longest run the scanner saw, and
        // the closing run is one backtick longer; content that starts or ends with the marker is
        // kept apart from the fence by a padding string or a space.
        b.GetEnvironment().GetOutput().Insert(c, StringDecoder2.GetString(1580711858), backtickScanner.GetMaxBacktickRun());
        if (d.EndsWith(StringDecoder2.GetString(1580711858)))
        {
            b.GetEnvironment().GetOutput().Append(' ');
        }
        b.GetEnvironment().GetOutput().Append('`', backtickScanner.GetMaxBacktickRun() + 1);
        b.GetEnvironment().PopFilter();
        b.PopScope();
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsLeaf()
    {
        return true;
    }
    public override CheckResult ClassifyPair(ScopeContext2 a, ScopeContext2 b)
    {
        // Merges only when the first context's resolver carries InlineCode and its target is a
        // text node.
        if ((a.GetResolver().GetFlags() & NodeFlags.InlineCode) == NodeFlags.InlineCode && a.GetTarget().GetKind() == NodeKind2.Text)
        {
            return CheckResult.Merge;
        }
        return CheckResult.None;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override NodeFlags GetFlags()
    {
        return NodeFlags.InlineCode;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsTraversable()
    {
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind5 Mode()
    {
        return ValueKind5.Inline;
    }
}
