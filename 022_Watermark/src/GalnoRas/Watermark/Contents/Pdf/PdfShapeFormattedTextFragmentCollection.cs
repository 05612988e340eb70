/*
 * Formatted text of a shape that is held in a form XObject. Fragments are found by running a
 * flattening text absorber over the form, and the segments of each fragment become the items.
 * Inserting text changes the form's contents and grows the bounding box of the form and of its
 * parent so that the new text falls inside both. After SetText the items are rebuilt from the
 * form.
 */
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;
using GalnoRas.Watermark.Search;
using Color = GalnoRas.Watermark.Watermarks.Color;
using Font = GalnoRas.Watermark.Watermarks.Font;

namespace GalnoRas.Watermark.Contents.Pdf
{
    public class PdfShapeFormattedTextFragmentCollection : PdfFormattedTextFragmentCollection
    {
        private readonly XForm _xForm;
        private readonly XForm _parentXForm;
        /// <summary>
        /// The text fragments absorbed from the form; read again whenever the form's contents
        /// change.
        /// </summary>
        private TextFragmentCollection _textFragments;

        internal PdfShapeFormattedTextFragmentCollection(XForm xForm, XForm parentXForm)
        {
            _xForm = xForm;
            _parentXForm = parentXForm;
            CollectFragments();
        }

        internal override void SetText(string text)
        {
            Guard.ArgumentNotNull<string>("text", text);
            // With no items yet, the text is added as a new fragment.
            if (GetItems().Count == 0)
            {
                Add(text);
                return;
            }

            LicenseGuard.Verify();
            TextFragment fragment = ((PdfFormattedTextFragment)GetItems()[0]).GetTextFragment();
            // The text goes to the first item's fragment and every other fragment is emptied, so
            // all the text ends up in that one fragment.
            foreach (TextFragment frag in _textFragments)
            {
                frag.Text = ReferenceEquals(fragment, frag) ? text : string.Empty;
            }

            GetItems().Clear();
            CollectFragments();
        }

        internal override FormattedTextFragment InsertFragment(int currentIndex, string text, Font font, Color foreColor, Color backColor)
        {
            TextSegment model = PdfFormattedTextFragmentCollection.CreateSegment(text, font, foreColor, backColor);
            TextFragment fragment;
            // With no items, the new segment joins the last text fragment. If the form has no text
            // at all, an empty ShowText is inserted after any leading GSave operators so that the
            // absorber yields a fragment to attach to; that operator is deleted afterwards and the
            // fragments are read again.
            if (GetItems().Count == 0)
            {
                ShowText showText = null;

                if (_textFragments.Count == 0)
                {
                    var i = 1;
                    while (i <= _xForm.Contents.Count && _xForm.Contents[i] is GSave)
                    {
                        i = checked(i + 1);
                    }
                    showText = new ShowText();
                    _xForm.Contents.Insert(i, showText);
                    _textFragments = FindTextFragments();
                }

                fragment = _textFragments[_textFragments.Count];
                model.Position = new Position(fragment.Position.XIndent, fragment.Position.YIndent);
                fragment.Segments.Add(model);
                // The bounding box is joined with the new segment's rectangle so that the segment
                // lies inside the form.
                _xForm.BBox = _xForm.BBox.Join(model.Rectangle);
                if (showText != null)
                {
                    _xForm.Contents.Delete(showText.Index);
                    _textFragments = FindTextFragments();
                }
            }
            else
            {
                // Otherwise the segment is placed relative to currentIndex, every existing segment
                // is shifted against it, and the bounding box is rebuilt from the shifted
                // rectangles plus the new one.
                this.PlaceSegment(currentIndex, model, font);
                Rectangle forReplacement = Rectangle.Empty;
                foreach (TextFragment textFragment in _textFragments)
                {
                    foreach (TextSegment textSegment in textFragment.Segments)
                    {
                        PdfFormattedTextFragmentCollection.ShiftSegment(textSegment, model);
                        forReplacement = forReplacement.Join(textSegment.Rectangle);
                    }
                }

                fragment = _textFragments[_textFragments.Count];
                fragment.Segments.Add(model);
                _xForm.BBox = forReplacement.Join(model.Rectangle);
            }

            // The parent form's box grows to contain the shape form's box.
            _parentXForm.BBox = _parentXForm.BBox.Join(_xForm.BBox);
            return new PdfFormattedTextFragment(fragment, model);
        }

        /// <summary>
        /// The fragments must be read before items are added, and CompleteInitialization comes
        /// last.
        /// </summary>
        private void CollectFragments()
        {
            _textFragments = FindTextFragments();

            foreach (TextFragment fragment in _textFragments)
            {
                this.AddFragmentSegments(fragment);
            }

            this.CompleteInitialization();
        }

        private TextFragmentCollection FindTextFragments()
        {
            var pdfFragmentAbsorber = new TextFragmentAbsorber
            {
                ExtractionOptions =
                {
                    FormattingMode = TextExtractionOptions.TextFormattingMode.Flatten
                }
            };

            pdfFragmentAbsorber.Visit(_xForm);

            return pdfFragmentAbsorber.TextFragments;
        }
    }
}
