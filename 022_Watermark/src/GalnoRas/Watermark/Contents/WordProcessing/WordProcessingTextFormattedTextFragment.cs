/*
 * Describes one slice of a word-processing run, given by the run, a start offset and a length, and
 * exposes its text, font and colors to the watermark search. The text is read live from the run on
 * every call, while the font is captured once when the fragment is built. The owning collection
 * moves a fragment to another run and shifts its offset when it splits runs. The recorded original
 * length lets the collection tell whether the run was edited or detached since then.
 */
using System;
using ZenbeMex;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;
using Font = GalnoRas.Watermark.Watermarks.Font;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents text formatted fragment in Word processing documents.
    /// </summary>
    public class WordProcessingTextFormattedTextFragment : FormattedTextFragment
    {
        private readonly Font _font;
        /// <summary>
        /// Not readonly because a split of the run can move this fragment onto the cloned tail run.
        /// </summary>
        private Run _run;
        private int _fragmentStartIndex;
        private int _fragmentLength;
        /// <summary>
        /// The run's whole text length when it was last recorded, not this fragment's length;
        /// HasTextChanged compares against it.
        /// </summary>
        private int _originalLength;

        internal WordProcessingTextFormattedTextFragment(Run run, int fragmentStartIndex, int fragmentLength)
        {
            // initial values
            SetRun(run);
            SetStartIndex(fragmentStartIndex);
            SetLength(fragmentLength);
            // Records the full run length, so a run "xxabcd" holding a fragment at offset 2,
            // length 4 stores 6 here.
            SetOriginalLength(run.Text.Length);
            // properties
            _font = FontFactory.GetFont(run.Font.Name, (float)run.Font.Size, run.Font.Bold, run.Font.Italic,
                run.Font.Underline != Underline.None, run.Font.StrikeThrough || run.Font.DoubleStrikeThrough);
        }

        /// <summary>
        /// Gets character string of FormattedTextFragment.
        /// </summary>
        public override string Text
        {
            // Depends on start and length still fitting the run's current text; Substring throws
            // if the run was shortened below start plus length.
            get { return GetRun().Text.Substring(GetStartIndex(), GetLength()); }
        }

        /// <summary>
        /// Gets the font parameters of FormattedTextFragment.
        /// </summary>
        public override Font Font
        {
            get { return _font; }
        }

        /// <summary>
        /// Gets the color of the character.
        /// </summary>
        public override Color ForegroundColor
        {
            // Read from the run on each call, unlike Font, so later run color changes show up
            // here.
            get { return ColorConverter.Convert(GetRun().Font.Color); }
        }

        /// <summary>
        /// Gets the background color of the character.
        /// </summary>
        public override Color BackgroundColor
        {
            get { return ColorConverter.Convert(GetRun().Font.HighlightColor); }
        }

        internal Run GetRun()
        {
            return _run;
        }

        internal void SetRun(Run run)
        {
            _run = run;
        }

        internal int GetStartIndex()
        {
            return _fragmentStartIndex;
        }

        internal void SetStartIndex(int startIndex)
        {
            _fragmentStartIndex = startIndex;
        }

        internal int GetLength()
        {
            return _fragmentLength;
        }

        private void SetLength(int length)
        {
            _fragmentLength = length;
        }

        internal int GetOriginalLength()
        {
            return _originalLength;
        }

        internal void SetOriginalLength(int originalLength)
        {
            _originalLength = originalLength;
        }

        internal bool HasTextChanged()
        {
            // True when the run has left the document tree or its text length differs from the
            // recorded one; callers skip such fragments instead of splitting or removing them.
            return GetRun().ParentNode == null || GetRun().Text.Length != GetOriginalLength();
        }
    }
}
