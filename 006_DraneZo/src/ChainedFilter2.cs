/*
 * Applies a chain of replacements as successive ReplaceFilter registrations: the first entry is
 * the starting pattern, and each later entry replaces the output of the step before it.
 */
using System.Collections.Generic;
using System.Threading;

internal sealed class ChainedFilter2 : ColorSpace6
{
    private List<string> replacementChain;

    internal ChainedFilter2(string pattern, List<string> replacements, bool caseInsensitive) : base(pattern, caseInsensitive)
    {
        replacementChain = replacements;
    }

    internal override void Register(RenderContext input, Bounds4 start, Bounds4 count,
        CancellationToken cancellationToken)
    {
        // The list must hold at least one entry, because index 0 is read unconditionally. With
        // exactly one entry the loop registers nothing.
        string sourcePat = replacementChain[0];

        for (int idx = 1;
            idx < replacementChain.Count;
            idx++)
        {
            new ReplaceFilter(sourcePat, replacementChain[idx], GetLabel(),
                    new ColorBlender(), GetUseGamma())
                .Register(input, start, count, cancellationToken);

            // From the second step on, the source pattern is this filter's label, so each
            // replacement works on the previous step's result.
            sourcePat = GetLabel();
        }
    }
}
