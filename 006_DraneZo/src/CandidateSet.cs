/*
 * Collects LayoutMetrics candidates and reduces them to one IntVector3 margin. TryAddCandidate
 * filters each input. The first mirrored candidate switches the set into a mirrored-only mode and
 * drops the earlier non-mirrored entries, and non-mirrored candidates with a zero margin are
 * ignored. SelectBest then either sums all margins in mirrored mode or picks by highest alignment,
 * breaking ties on the margin components. Reset returns the set to empty, non-mirrored state.
 */
using System.Collections.Generic;

internal sealed class CandidateSet
{
    /// <summary>
    /// When true, a horizontal candidate is rejected while the set is still empty. Later horizontal
    /// candidates pass this check.
    /// </summary>
    private bool skipLeadingHorizontal;
    private bool mirroredOnly;
    private global::System.Collections.Generic.List<global::LayoutMetrics> candidates =
            new global::System.Collections.Generic.List<global::LayoutMetrics>();

    public CandidateSet(bool skipLeadingHorizontal)
    {
        this.skipLeadingHorizontal = skipLeadingHorizontal;
    }

    public object Clone()
    {
        var copy = new CandidateSet(skipLeadingHorizontal);
        copy.mirroredOnly = mirroredOnly;
        // The copy gets its own list, so adding to or clearing the copy leaves this set's list
        // unchanged.
        copy.candidates = new global::System.Collections.Generic.List<global::LayoutMetrics>(candidates);
        return copy;
    }

    public void Reset()
    {
        mirroredOnly = false;
        candidates.Clear();
    }

    public bool HasCandidates() { return candidates.Count != 0; }

    public void TryAddCandidate(global::LayoutMetrics candidate)
    {
        if (!skipLeadingHorizontal ||
            !candidate.IsHorizontal() ||
            HasCandidates())
        {
            if (candidate.IsMirrored())
            {
                if (!mirroredOnly)
                {
                    // Switching to mirrored mode discards every non-mirrored candidate gathered so
                    // far, and this happens only once.
                    candidates.Clear();
                    mirroredOnly = true;
                }

                candidates.Add(candidate);
            }
            else
            {
                if (!mirroredOnly &&
                    candidate.GetMargin().IsNonZero()) candidates.Add(candidate);
            }
        }
    }

    public global::IntVector3 SelectBest(bool trimHorizontal)
    {
        int index, count, bestAlignment, alignment, limit;
        global::IntVector3 best, margin;
        limit = candidates.Count;
        // Trimming ignores the trailing run of horizontal candidates. For example, [A, H1, H2],
        // where the H entries are horizontal, limits the scan to A alone.
        if (trimHorizontal)
        {
            for (;  limit > 0;  limit--)
            {
                if (!candidates[limit - 1].IsHorizontal()) break;
            }
        }

        best = global::IntVector3.eecl;
        // Starting at -1 lets the first candidate with alignment 0 or more replace the initial
        // value. With no candidates, the initial value is returned.
        bestAlignment = -1;
        for (index = 0,   count = limit;  index < count;  index++)
        {
            global::LayoutMetrics candidate;
            candidate = candidates[index];
            margin = candidate.GetMargin();
            if (mirroredOnly) { best = best.Add(margin); }
            else
            {
                alignment = candidate.GetAlignment();
                if (alignment > bestAlignment)
                {
                    bestAlignment = alignment;
                    best = margin;
                }
                else
                {
                    if (alignment == bestAlignment)
                    {
                        if (margin.GetY() > best.GetY()) { best = margin; }
                        else
                        {
                            // On equal alignment and equal Y, X and Z are merged separately,
                            // keeping the larger X and the smaller Z. For example, best (2,5,9)
                            // and margin (4,5,7) give (4,5,7), while best (4,5,3) and margin
                            // (2,5,7) stay (4,5,3).
                            if (margin.GetY() == best.GetY())
                            {
                                if (best.GetX() < margin.GetX()) { best = global::IntVector3.Create(margin.GetX(),  best.GetY(),  best.GetZ()); }
                                if (best.GetZ() > margin.GetZ()) { best = global::IntVector3.Create(best.GetX(),  best.GetY(),  margin.GetZ()); }
                            }
                        }
                    }
                }
            }
        }

        return best;
    }

    public override string ToString()
    {
        string prefix, full, trimmed;
        prefix = global::StringDecoder2.GetString(1579534215);
        var fullBest = SelectBest(false);
        full = fullBest != null ? fullBest.ToString() : null;
        string separator = global::StringDecoder2.GetString(1580706464);
        var trimmedBest = SelectBest(true);
        trimmed = trimmedBest != null ? trimmedBest.ToString() : null;
        // Shows the untrimmed and trimmed selections side by side.
        return prefix + full + separator + trimmed;
    }
}
