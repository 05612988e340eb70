/*
 * Formatted text items for a single text fragment found on a page, where each item is one of the
 * fragment's segments. Adding or inserting text moves the text that follows on the same line to
 * the right so that the two do not overlap. The page is searched within a rectangle to the right
 * of the fragment, the segments found are sorted and then shifted.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;
using GalnoRas.Watermark.Search;
using Color = GalnoRas.Watermark.Watermarks.Color;
using Font = GalnoRas.Watermark.Watermarks.Font;

namespace GalnoRas.Watermark.Contents.Pdf
{
    public class PdfTextFormattedTextFragmentCollection : PdfFormattedTextFragmentCollection
    {
        /// <summary>
        /// The fragment whose segments back the items; its Page is searched for neighbouring text.
        /// </summary>
        private readonly TextFragment _pdfFragment;

        internal PdfTextFormattedTextFragmentCollection(TextFragment fragment)
        {
            _pdfFragment = fragment;
            this.AddFragmentSegments(fragment);
            this.CompleteInitialization();
        }

        internal override void SetText(string text)
        {
            // With no items yet, the text is added as a new fragment.
            if (GetItems().Count == 0)
            {
                Add(text);
                return;
            }

            // Null becomes the empty string, and the items are rebuilt from the updated fragment.
            _pdfFragment.Text = text ?? string.Empty;
            GetItems().Clear();
            this.AddFragmentSegments(_pdfFragment);
        }

        internal override void AddFragment(FormattedTextFragment fragment)
        {
            PdfFormattedTextFragment formattedTextFragment = (PdfFormattedTextFragment)fragment;
            // The width is read before the base call. Text right of the fragment on the same line
            // then moves right by that width, and never starts left of the fragment's right edge.
            double fragmentWidth = formattedTextFragment.GetTextSegment().Rectangle.Width;
            base.AddFragment(fragment);

            // Runs from one unit right of the fragment's right edge to the page width, across the
            // fragment's vertical range.
            Rectangle area = new Rectangle(_pdfFragment.Rectangle.URX + 1, _pdfFragment.Rectangle.LLY, _pdfFragment.Page.Rect.Width, _pdfFragment.Rectangle.URY);
            List<FormattedTextFragment> fragments = this.FindFragments(area);

            var left = _pdfFragment.Rectangle.URX;
            // For example, with the fragment ending at 300, a 50-wide segment and following text
            // at 320, the text moves to 370.
            ShiftFragments(fragments, formattedTextFragment.GetTextSegment(), left, fragmentWidth);
        }

        internal override FormattedTextFragment InsertFragment(int currentIndex, string text, Font font, Color foreColor, Color backColor)
        {
            TextSegment model = PdfFormattedTextFragmentCollection.CreateSegment(text, font, foreColor, backColor);

            // The first item takes the fragment's own position; later items are placed by
            // PlaceSegment relative to currentIndex.
            if (GetItems().Count == 0)
            {
                model.Position = new Position(_pdfFragment.Position.XIndent, _pdfFragment.Position.YIndent);
            }
            else
            {
                this.PlaceSegment(currentIndex, model, font);
            }

            var modelRight = model.Rectangle.URX;
            // Copied before the fragment's text is cleared below, so the neighbour search keeps
            // the original vertical range.
            Rectangle searchRect = (Rectangle)_pdfFragment.Rectangle.Clone();

            // Each existing segment is copied into a new TextSegment with the same text, state and
            // positions, shifted against the new segment, and then the old segment is emptied and
            // the item is pointed at the copy. modelRight ends up as the furthest right edge among
            // the new segment and the shifted copies.
            foreach (PdfFormattedTextFragment pdfFragment in GetItems())
            {
                var ifragment = new TextSegment(pdfFragment.GetTextSegment().Text);
                ifragment.TextState = pdfFragment.GetTextSegment().TextState;
                ifragment.Position = pdfFragment.GetTextSegment().Position;
                ifragment.BaselinePosition = pdfFragment.GetTextSegment().BaselinePosition;

                PdfFormattedTextFragmentCollection.ShiftSegment(ifragment, model);
                pdfFragment.GetTextSegment().Text = string.Empty;
                pdfFragment.SetTextSegment(ifragment);
                if (modelRight < ifragment.Rectangle.URX)
                {
                    modelRight = ifragment.Rectangle.URX;
                }
            }

            // Following text moves right by the new segment's width.
            double originalShift = model.Rectangle.Width;
            _pdfFragment.Text = string.Empty;
            // Unlike in AddFragment, the search starts just right of the fragment's left edge.
            Rectangle area = new Rectangle(_pdfFragment.Rectangle.LLX + 1, searchRect.LLY, _pdfFragment.Page.Rect.Width, searchRect.URY);
            ShiftFragments(this.FindFragments(area), model, modelRight, originalShift);

            int i;
            // The fragment's segments are rebuilt in item order with the new segment placed before
            // the item at currentIndex; for items A and B and currentIndex 1 the order becomes A,
            // new, B.
            for (i = 0; i < GetItems().Count; i = checked(i + 1))
            {
                if (i == currentIndex)
                {
                    _pdfFragment.Segments.Add(model);
                }

                _pdfFragment.Segments.Add(((PdfFormattedTextFragment)GetItems()[i]).GetTextSegment());
            }

            // A currentIndex at or past the item count appends the new segment at the end.
            if (GetItems().Count <= currentIndex)
            {
                _pdfFragment.Segments.Add(model);
            }

            return new PdfFormattedTextFragment(_pdfFragment, model);
        }

        /// <summary>
        /// An absorber limited to the rectangle visits the page; each segment of each fragment
        /// found becomes one item, and the list is sorted with FragmentComparer.
        /// </summary>
        private List<FormattedTextFragment> FindFragments(Rectangle area)
        {
            TextFragmentAbsorber adapter = new TextFragmentAbsorber();
            adapter.TextSearchOptions.Rectangle = area;

            _pdfFragment.Page.Accept(adapter);

            var formattedTextFragments = new List<FormattedTextFragment>();
            foreach (TextFragment pdfFragment in adapter.TextFragments)
            {
                foreach (TextSegment textSegment in pdfFragment.Segments)
                {
                    formattedTextFragments.Add(new PdfFormattedTextFragment(pdfFragment, textSegment));
                }
            }

            formattedTextFragments.Sort(new PdfFormattedTextFragmentCollection.FragmentComparer());

            return formattedTextFragments;
        }

        /// <summary>
        /// Segments not on the same line as text are skipped. Each remaining segment moves right by
        /// adjast, but never starts left of left, which then becomes that segment's right edge.
        /// With left 300, adjast 50 and segments at 320 (40 wide) and 330, the first goes to 370
        /// and left becomes 410; the second would go to 380, which is below 410, so it is placed at
        /// 410.
        /// </summary>
        private static void ShiftFragments(IEnumerable<FormattedTextFragment> fragments, TextSegment text, double left, double adjast)
        {
            TextSegment current = null;
            foreach (FormattedTextFragment fragment in fragments)
            {
                TextSegment pdfFragment = ((PdfFormattedTextFragment)fragment).GetTextSegment();
                current = pdfFragment;
                if (!PdfFormattedTextFragmentCollection.IsSameLine(current, text))
                {
                    continue;
                }

                current.Position = current.Position.XIndent + adjast < left ? new Position(left, current.Position.YIndent) : new Position(current.Position.XIndent + adjast, current.Position.YIndent);
                left = current.Rectangle.URX;
            }
        }
    }
}
