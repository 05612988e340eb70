/*
 * Mirrors the text of one Aspose auto shape as a list of formatted text fragments, one for each
 * non-empty portion, built once in the constructor. Because empty portions get no fragment,
 * fragment indexes skip them, and InsertTextFragment turns such an index back into a paragraph and
 * a raw portion position before inserting. Removing a fragment deletes its portion from the
 * paragraph that holds it, and text is read straight from the text frame, so edits made here
 * change the shape itself.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Slides;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;
using FontData = Aspose.Slides.FontData;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a collection of formatted text fragments created from specified shape.
    /// </summary>
    public class PresentationFormattedTextFragmentCollection : FormattedTextFragmentCollection
    {
        /// <summary>
        /// The shape whose text frame every method reads and edits; it stays the same for the life
        /// of the collection.
        /// </summary>
        private readonly IAutoShape shape;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationFormattedTextFragmentCollection"/>
        /// class for the specified shape.
        /// </summary>
        internal PresentationFormattedTextFragmentCollection(IAutoShape s)
            : base(FormattedTextFragmentCollectionType.UnlimitedFragments)
        {
            shape = s;
            // Runs after the field is set because it reads the shape's paragraphs.
            InitFragments();
        }

        #region GetText

        internal override string GetText()
        {
            // Reads the frame's current text instead of joining the fragments.
            return shape.TextFrame.Text;
        }

        #endregion

        #region OnItemRemoving

        internal override void OnItemRemoving(FormattedTextFragment fragment)
        {
            var pres = (PresentationFormattedTextFragment) fragment;
            // Portions are matched by reference, and the loop stops after the first paragraph that
            // holds the portion; if no paragraph holds it, nothing is removed.
            foreach (IParagraph para in shape.TextFrame.Paragraphs)
            {
                if (!para.Portions.Contains(pres.Portion))
                    continue;

                para.Portions.Remove(pres.Portion);
                break;
            }
        }

        #endregion

        #region InsertTextFragment

        internal override FormattedTextFragment InsertTextFragment(
            int index, string text, Font font, Color color, Color backColor)
        {
            // The index runs across all paragraphs, and each paragraph passed reduces it by that
            // paragraph's count of non-empty portions. Example: paragraphs with 3 portions (1
            // empty) and 2 portions, index 4: 4 > 3 - 1, so idx = 4 - (3 - 1) = 2, and the fragment
            // goes into the second paragraph.
            int idx = index;
            foreach (var para in shape.TextFrame.Paragraphs)
            {
                // Equality is accepted here: with 2 non-empty portions in a paragraph, index 2
                // lands in that paragraph and the new portion goes after both of them.
                if (idx > para.Portions.Count - CountUnvisibleCharProtections(para.Portions))
                {
                    idx -= para.Portions.Count - CountUnvisibleCharProtections(para.Portions);
                    continue;
                }

                var newPortion = new Portion(text);
                newPortion.PortionFormat.LatinFont = new FontData(font.FamilyName);
                newPortion.PortionFormat.FontHeight = font.Size;
                newPortion.PortionFormat.FontBold = font.Bold ? NullableBool.True : NullableBool.False;
                newPortion.PortionFormat.FontItalic = font.Italic ? NullableBool.True : NullableBool.False;
                newPortion.PortionFormat.FontUnderline = font.Underline
                    ? TextUnderlineType.Single
                    : TextUnderlineType.None;
                newPortion.PortionFormat.StrikethroughType = font.Strikeout
                    ? TextStrikethroughType.Single
                    : TextStrikethroughType.None;

                // The back color goes to the fill of the whole shape, not the new portion, and an
                // empty back color turns the shape fill off.
                if (!backColor.IsEmpty)
                {
                    shape.FillFormat.FillType = FillType.Solid;
                    shape.FillFormat.SolidFillColor.Color = ColorConverter.ColorToDrawingColor(backColor);
                }
                else
                {
                    shape.FillFormat.FillType = FillType.NoFill;
                }

                // With an empty color the portion keeps its default fill.
                if (!color.IsEmpty)
                {
                    newPortion.PortionFormat.FillFormat.FillType = FillType.Solid;
                    newPortion.PortionFormat.FillFormat.SolidFillColor.Color = ColorConverter.ColorToDrawingColor(color);
                }

                // Turns the visible index into a raw one by adding the empty portions that come
                // before it. Example: portions empty, a, b with idx 1 count one empty portion at
                // position 0, so the new portion goes in at 2, between a and b. With idx 0 the
                // range is empty and nothing is added.
                idx += CountUnvisibleCharProtections(para.Portions, 0, idx - 1);
                para.Portions.Insert(idx, newPortion);

                return InitFragment(newPortion);
            }

            // Reached when no paragraph took the index, that is, when the frame has no paragraphs
            // or the index is above the total count of non-empty portions.
            throw new System.InvalidOperationException("TextFrame doesn't contain paragraphs.");
        }

        #endregion

        #region CountUnvisibleCharProtections

        static int CountUnvisibleCharProtections(IPortionCollection portion)
        {
            return CountUnvisibleCharProtections(portion, 0, portion.Count - 1);
        }

        /// <summary>
        /// Counts the portions whose text is null or empty within the inclusive range start to end;
        /// an end below start gives 0.
        /// </summary>
        static int CountUnvisibleCharProtections(IPortionCollection portion, int start, int end)
        {
            int count = 0;
            for (int i = 0; i < portion.Count; i++)
            {
                if (start <= i && i <= end && string.IsNullOrEmpty(portion[i].Text))
                    count++;
            }

            return count;
        }
        
        #endregion

        #region InitFragment

        PresentationFormattedTextFragment InitFragment(IPortion portion)
        {
            // Each fragment takes the shape's solid fill color as its back color, or Color.Empty
            // when the shape has any other kind of fill.
            var backColor = shape.FillFormat.FillType == FillType.Solid
                ? shape.FillFormat.SolidFillColor.Color
                : System.Drawing.Color.Empty;
            return new PresentationFormattedTextFragment(portion, backColor);
        }

        #endregion

        #region InitFragments

        void InitFragments()
        {
            foreach (var para in shape.TextFrame.Paragraphs)
            foreach (IPortion portion in para.Portions)
            {
                // Empty portions get no fragment, which is why the indexes used elsewhere here
                // leave them out.
                if (string.IsNullOrEmpty(portion.Text))
                    continue;

                GetItems().Add(InitFragment(portion));
            }
        }

        #endregion
    }
}
