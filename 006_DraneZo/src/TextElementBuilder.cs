/*
 * Turns pending text from marked content into TextSegments collected in one TextFragment.
 * ApplyFragment builds a segment from the text and adds it to the fragment. On the first segment
 * it also copies layout values from the structure state and adds the fragment to fqkr.hasg(). The
 * pending text is then cleared, while the last segment stays current for SetHyperlink until
 * __na2a89ddad7c73f58c862ca83 drops it.
 */
using DraneZo;
using DraneZo.LogicalStructure;
using DraneZo.Text;

internal sealed partial class TextElementBuilder : vhm
{
    private TextSegment segment;

    private TextFragment fragment;

    private string text;

    private TextFragment GetFragment()
    {
        // The fragment is created on first use, from bcea().hark() when bcea() is non-null, and
        // every later call reuses it.
        if (fragment == null)
        {
            if (bcea() != null)
            {
                fragment = bcea().hark();
            }
            else
            {
                fragment = new TextFragment();
            }
        }

        return fragment;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool __n0776da42131822edcd528446()
    {
        // Returns true while text is pending or a segment is held.
        if (!string.IsNullOrEmpty(GetText()))
        {
            return true;
        }

        if (segment != null)
        {
            return true;
        }

        return false;
    }

    internal ITextElement GetTextElement()
    {
        return MarkedContentFactory.edqc(fqkr);
    }

    internal string GetText()
    {
        return text;
    }

    internal void SetText(string value)
    {
        text = value;
    }

    internal override void ApplyFragment()
    {
        if (!string.IsNullOrEmpty(GetText()))
        {
            segment = new TextSegment(GetText());
            segment.TextState = fog.bvih(GetTextElement());
            segment.hdyr(fqkr.MCID);
            segment.hdyp(eyc.bscg(fqkr.hasf().haum(), null));
            GetFragment().Segments.Add(segment);
            // When there is more than one segment and the one at index 1 has empty text, index 1
            // is passed to Segments.heae.
            if (GetFragment().Segments.Count > 1 && string.IsNullOrEmpty(GetFragment().Segments[1].Text))
            {
                GetFragment().Segments.heae(1);
            }

            // Only the first segment registers the fragment and its layout, so the fragment is
            // added to fqkr.hasg() once. The nullable values overwrite only when present, but
            // Margin is always assigned.
            if (GetFragment().Segments.Count == 1)
            {
                StructureTextState structureTextState = fog.bvig(GetTextElement());
                if (structureTextState != null)
                {
                    if (structureTextState.havm().HasValue)
                    {
                        GetFragment().HorizontalAlignment = structureTextState.havm().Value;
                    }

                    GetFragment().Margin = structureTextState.MarginInfo;
                    if (structureTextState.havo().HasValue)
                    {
                        GetFragment().VerticalAlignment = structureTextState.havo().Value;
                    }

                    if (structureTextState.havq().HasValue)
                    {
                        GetFragment().IsFirstParagraphInColumn = structureTextState.havq().Value;
                    }

                    if (structureTextState.havs().HasValue)
                    {
                        GetFragment().IsKeptWithNext = structureTextState.havs().Value;
                    }

                    if (structureTextState.havu().HasValue)
                    {
                        GetFragment().IsInNewPage = structureTextState.havu().Value;
                    }

                    if (structureTextState.havw().HasValue)
                    {
                        GetFragment().IsInLineParagraph = structureTextState.havw().Value;
                    }
                }

                fqkr.hasg().Add(GetFragment());
            }

            // Clearing the text means a repeated call adds nothing.
            SetText(null);
        }
    }

    internal override void __na2a89ddad7c73f58c862ca83()
    {
        segment = null;
    }

    internal override void SetHyperlink(Hyperlink hyperlink)
    {
        // Only the latest segment receives the link, and after the reset the link is ignored.
        if (segment != null)
        {
            segment.Hyperlink = hyperlink;
        }
    }
}
