/*
 * Keeps the ordered list of PDF text fragments and adjusts segment geometry when text is removed
 * or replaced. Fragments are made from the non-empty segments of a TextFragment. A comparer sorts
 * them, treating two segments as one line when their vertical spans overlap by more than half the
 * smaller height, and comparing them by left edge in that case. Clearing a fragment shifts later
 * fragments on its line left by its width. Updating places a new watermarked segment at the old
 * segment's position, or after the last fragment, and moves it vertically to fit the chosen font's
 * descent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DraneZo.Text;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.Pdf
{
    /// <summary>
    /// Represents a PDF document formatted text fragment collection.
    /// <see cref="DraneZo.Text.TextFragmentCollection" />
    /// </summary>
    public partial class PdfFormattedTextFragmentCollection : FormattedTextFragmentCollection
    {
        #region Methods
        /// <summary>
        /// Builds a detached segment: the font is looked up by family name alone, size and style
        /// are set separately, and both colors are converted to PDF colors.
        /// </summary>
        internal static TextSegment CreateWatermarkedTextSegment(string newText, Watermarks.Font font, Watermarks.Color foregroundColor, Watermarks.Color backgroundColor)
        {
            TextSegment textSegment = new TextSegment(newText)
            {
                TextState =
                {
                    Font = FontRepository.FindFont(font.FamilyName),
                    FontSize = font.Size,
                    ForegroundColor = foregroundColor.ToPdfColor(),
                    BackgroundColor = backgroundColor.ToPdfColor(),
                    FontStyle = font.Style
                }
            };

            return textSegment;
        }

        /// <summary>
        /// Checks vertical overlap larger than half the smaller height. For example, heights 10 and
        /// 12 give a tolerance of 5; spans 100..110 and 104..116 give 110-104=6 and 116-100=16,
        /// both above 5, so the result is true.
        /// </summary>
        internal static bool HasCommonX(TextSegment segment, TextSegment failedTextSegment)
        {
            double height = Math.Min(segment.Rectangle.Height, failedTextSegment.Rectangle.Height);
            double tolerance = height * 0.5;

            return (segment.Rectangle.URY - failedTextSegment.Rectangle.LLY > tolerance)
                && (failedTextSegment.Rectangle.URY - segment.Rectangle.LLY > tolerance);
        }

        /// <summary>
        /// Shifts the first segment right by the other's width only when both share a line and the
        /// first starts no more than 1 unit left of the other; otherwise the segment is left
        /// unchanged.
        /// </summary>
        internal static void RotateSegment(TextSegment rotatedTextSegment, TextSegment failedTextSegment)
        {
            if (HasCommonX(rotatedTextSegment, failedTextSegment) && (rotatedTextSegment.Rectangle.LLX - failedTextSegment.Rectangle.LLX >= -1))
            {
                rotatedTextSegment.Position = new Position(rotatedTextSegment.Position.XIndent + failedTextSegment.Rectangle.Width, rotatedTextSegment.Position.YIndent);
            }
        }
        #endregion

        #region Template Methods
        /// <summary>
        /// Every other fragment on the same line that starts further right moves left by the
        /// removed segment's width. The removed segment's text is then emptied rather than taken
        /// out of the list.
        /// </summary>
        internal override void ClearInternal(FormattedTextFragment formattedTextFragment)
        {
            PdfFormattedTextFragment deleteTextFragment = (PdfFormattedTextFragment)formattedTextFragment;
            foreach (PdfFormattedTextFragment textFragment in InternalGetFormattedTextFragments())
            {
                PdfFormattedTextFragment currentTextFragment = (PdfFormattedTextFragment)textFragment;
                if (currentTextFragment == deleteTextFragment)
                    continue;

                if (HasCommonX(currentTextFragment.GetInnerSegment(), deleteTextFragment.GetInnerSegment())
                    && currentTextFragment.GetInnerSegment().Position.XIndent > deleteTextFragment.GetInnerSegment().Position.XIndent)
                {
                    currentTextFragment.GetInnerSegment().Position = new Position(currentTextFragment.GetInnerSegment().Position.XIndent - deleteTextFragment.GetInnerSegment().Rectangle.Width,
                                                                          currentTextFragment.GetInnerSegment().Position.YIndent);
                }
            }
            deleteTextFragment.GetInnerSegment().Text = string.Empty;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Null or empty segments are skipped, so a fragment made only of empty segments adds
        /// nothing; each kept segment keeps a link to its parent fragment.
        /// </summary>
        internal void AddSegmentsInternal(TextFragment textFragment)
        {
            foreach (TextSegment textSegment in textFragment.Segments)
            {
                if (string.IsNullOrEmpty(textSegment.Text))
                    continue;

                InternalGetFormattedTextFragments().Add(new PdfFormattedTextFragment(textFragment, textSegment));
            }
        }

        /// <summary>
        /// An index inside the list takes the existing fragment's X. An index at or beyond Count
        /// uses the right edge of the last fragment, which needs a non-empty list. If the descent
        /// is positive and the baseline lies above the position, the baseline gap is kept: position
        /// 100, baseline 103 and descent 2 give y 101 and baseline 103.
        /// </summary>
        internal void UpdateTextFragmentAtInternal(int formattedTextFragmentIndex, TextSegment watermarkedSegment, Watermarks.Font font)
        {
            TextSegment sourceSegment;
            var xpos = 0.0d;
            if (formattedTextFragmentIndex < InternalGetFormattedTextFragments().Count)
            {
                sourceSegment = ((PdfFormattedTextFragment)InternalGetFormattedTextFragments()[formattedTextFragmentIndex]).GetInnerSegment();
                xpos = sourceSegment.Position.XIndent;
            }
            else
            {
                sourceSegment = ((PdfFormattedTextFragment)InternalGetFormattedTextFragments()[InternalGetFormattedTextFragments().Count - 1]).GetInnerSegment();
                xpos = sourceSegment.Rectangle.URX;
            }

            var ypos = sourceSegment.Position.YIndent;
            double maxDescent;
            var baselineypos = sourceSegment.BaselinePosition.YIndent;
            maxDescent = GetMaxDescent(font);

            if (maxDescent > 0)
            {
                var watermarkDescent = sourceSegment.BaselinePosition.YIndent - sourceSegment.Position.YIndent;

                if (watermarkDescent > 0)
                {
                    ypos = sourceSegment.Position.YIndent + watermarkDescent - maxDescent;
                    baselineypos = ypos + maxDescent;
                }
            }

            watermarkedSegment.Position = new Position(xpos, ypos);
            watermarkedSegment.BaselinePosition = new Position(xpos, baselineypos);
        }

        internal void SortFragmentsInternal()
        {
            InternalGetFormattedTextFragments().Sort(new PdfTextFragmentComparer());
        }

        /// <summary>
        /// Scales the family's cell descent by size over em height; for example, size 10, descent
        /// 200 and em 1000 give 2.
        /// </summary>
        static double GetMaxDescent(Watermarks.Font font)
        {
            try
            {
                using (System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily(font.FamilyName))
                {
                // Only the low two style bits, the bold and italic flags, are kept for
                // System.Drawing.
                System.Drawing.FontStyle fontStyle = (System.Drawing.FontStyle)((int)font.Style & 3);
                int cellDescent = fontFamily.GetCellDescent(fontStyle);
                int emHeight = fontFamily.GetEmHeight(fontStyle);
                return font.Size * cellDescent / emHeight;
                }
            }
            catch (ArgumentException)
            {
                // An unknown family throws ArgumentException and gives 0, which makes
                // UpdateTextFragmentAtInternal skip the vertical adjustment.
                return 0;
            }
        }
        #endregion

        internal sealed partial class PdfTextFragmentComparer : IComparer<FormattedTextFragment>
        {
            /// <summary>
            /// Null entries throw. Segments on different lines are compared by LLY with Y passed
            /// first; segments on the same line are compared by LLX with X passed first.
            /// </summary>
            public int Compare(FormattedTextFragment formattedTextFragmentX, FormattedTextFragment formattedTextFragmentY)
            {
                if (formattedTextFragmentX == null || formattedTextFragmentY == null)
                    throw new UnexpectedDocumentStructureException();

                PdfFormattedTextFragment pdfTextFragmentX = (PdfFormattedTextFragment)formattedTextFragmentX;
                PdfFormattedTextFragment pdfTextFragmentY = (PdfFormattedTextFragment)formattedTextFragmentY;

                TextSegment pdfTextSegmentX = pdfTextFragmentX.GetInnerSegment();
                TextSegment pdfTextSegmentY = pdfTextFragmentY.GetInnerSegment();

                if (!HasCommonX(pdfTextSegmentX, pdfTextSegmentY))
                {
                    return CompareCoordinates(pdfTextSegmentY.Rectangle.LLY, pdfTextSegmentX.Rectangle.LLY);
                }
                else
                {
                    return CompareCoordinates(pdfTextSegmentX.Rectangle.LLX, pdfTextSegmentY.Rectangle.LLX);
                }
            }
        }
    }
}
