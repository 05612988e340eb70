/*
 * Searches one page for text using the base class's search rectangles plus an optional single
 * rectangle, then wraps each found fragment in a TextFragmentItem, keeping the absorber's order.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Drawing;
using DraneZo.Facades;
using SelneNo;
internal class PageTextFragmentFinder : TextFragmentFinderBase {
    protected override List<TextFragment> FindTextFragments(Page p) {
        TextFragmentAbsorber tfa = new TextFragmentAbsorber();
        TextSearchOptions options = new TextSearchOptions(false);
        options.SetSearchRectangles(GetSearchRectangles());
        tfa.TextSearchOptions = options;

        // Setting the rectangle after attaching the options changes the same options object that
        // Visit reads.
        if (GetSearchRectangle() != null) {
            tfa.TextSearchOptions.Rectangle = GetSearchRectangle();
        }
        tfa.Visit(p);
        return new List<TextFragment>(tfa.TextFragments);
    }
    protected override List<TextFragmentItem> WrapFragments(List<TextFragment> textFragments) {
        if (textFragments.Count == 0) {
            return new List<TextFragmentItem>();
        }
        // The empty and single-fragment shortcuts return the same items the loop would; three
        // fragments, say, give three items in order.
        if (textFragments.Count == 1) {
            return new List<TextFragmentItem>() { new TextFragmentItem(textFragments[0]) };
        }
        List<TextFragmentItem> text_fragments = new List<TextFragmentItem>();
        for (int i = 0; i < textFragments.Count; i++) {
            text_fragments.Add(new TextFragmentItem(textFragments[i]));
        }
      return text_fragments;
    }
}
