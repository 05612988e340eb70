/*
 * Builds and formats text nodes that carry a number. CreateNode sets attribute flags on each node
 * it creates. ResolveNode rebuilds a node from the text found for Index along the scope chain.
 * FormatValue rescales scalar numbers by the current measure before base formatting, then resets
 * the node text to the number's magnitude, printed with the culture field, which starts as the
 * invariant culture.
 */
using System;
using System.Globalization;

internal sealed class CultureAwareTextNode : FrameResult.TextNodeBase
{
    private CultureInfo culture = CultureInfo.InvariantCulture;

    public CultureAwareTextNode(int index) : base(index)
    {
    }

    public override IBlendResult CreateNode(ChainedScope scope, String text, ElementBase4 element)
    {
        var node = base.CreateNode(scope, text, element);
        // Every node built here, including those from ResolveNode, gets Title excluded and Style
        // included in its attributes.
        node.GetAttributes().SetExcluded(InternedKey.Intern(118, "Title"), true);
        node.GetAttributes().SetIncluded(InternedKey.Intern(53, "Style"), true);
        return node;
    }

    protected override IBlendResult ResolveNode(ChainedScope scope)
    {
        IBlendResult found = scope.LookupInChain(Index);
        // Returns null both when nothing is found in the chain and when the found result carries
        // no text.
        if (found != null)
        {
            String text = found.GetText();
            if (text != null)
            {
                return CreateNode(scope, text, scope.FindParentHost());
            }
        }

        return null;
    }

    public override IBlendResult FormatValue(IBlendResult value, ChainedScope scope, ElementBase4 element)
    {
        INumericValue2 number = value.GetNumber();
        // Only rank-0 numbers are rescaled and get their text rewritten; any other value goes
        // straight to the base formatter.
        if (number != null && number.Rank() == 0)
        {
            if (GetMeasure(scope) is ValueSelector)
            {
                CellBox box = ((ValueSelector)GetMeasure(scope)).GetResolver();
                // With an enabled resolver the value becomes a point length, e.g. magnitude 2 with
                // a resolver magnitude of 12 gives 24; otherwise the number is wrapped with the
                // measure as a ScaledFactor.
                if (box != null && box.IsEnabled())
                {
                    value = PointLength.Create(number.GetMagnitude() *
                                               ((INumericValue2)box).GetMagnitude());
                }
                else
                {
                    value = new ScaledFactor(number.GetMagnitude(), GetMeasure(scope));
                }
            }

            IBlendResult result = base.FormatValue(value, scope, element);
            // The text comes from the original number, not the rescaled value, so a 2 formatted as
            // 24 still reads "2".
            result.SetText(number.GetMagnitude().ToString(culture));
            return result;
        }

        return base.FormatValue(value, scope, element);
    }
}
