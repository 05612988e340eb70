/*
 * Holds text layout settings (wrap mode, line spacing, first-line and later-line indents, and a
 * hyphen symbol) and records in a dirty flag whether any of them changed. The wrap mode, line
 * spacing and both indent setters each set the flag. Internal callers read it with IsModified and
 * clear it with SetModified(false). Clone copies wrap mode, spacing and indents into a new
 * instance.
 */
namespace DraneZo.Text
{
    public sealed class TextFormattingOptions : TextOptions
    {
        public enum LineSpacingMode
        {
            FontSize = 0,

            FullSize = 1
        }

        public enum WordWrapMode
        {
            NoWrap = 0,

            DiscretionaryHyphenation = 1,

            ByWords = 2,

            Undefined = 3
        }

        private WordWrapMode _wordWrapMode;
        /// <summary>
        /// Never assigned in a constructor, so a new instance starts at FontSize, the enum's zero
        /// value.
        /// </summary>
        private LineSpacingMode _lineSpacingMode;

        private float _subsequentLinesIndent = 0;
        private float _firstLineIndent = 0;


        /// <summary>
        /// Starts false and stays false through construction, because the constructors write the
        /// wrap mode field directly and not through its setter.
        /// </summary>
        private bool _isDirty = false;
        private string hyphenSymbol;

        public TextFormattingOptions(WordWrapMode wrapMode)
        {
            HyphenSymbol = string.Empty;
            _wordWrapMode = wrapMode;
        }

        public TextFormattingOptions()
        {
            HyphenSymbol = string.Empty;
            // Undefined marks that no wrap mode was supplied.
            _wordWrapMode = WordWrapMode.Undefined;
        }

        internal bool IsModified()
        {
            return _isDirty;
        }

        internal void SetModified(bool value)
        {
            _isDirty = value;
        }

        /// <summary>
        /// The copy is filled through the public setters, so it reports IsModified as true even
        /// when the source was unmodified.
        /// </summary>
        internal TextFormattingOptions Clone()
        {
            var clone = new TextFormattingOptions(WrapMode);
            clone.LineSpacing = LineSpacing;
            clone.SubsequentLinesIndent = SubsequentLinesIndent;
            clone.FirstLineIndent = FirstLineIndent;

            return clone;
        }

        public WordWrapMode WrapMode
        {
            get { return _wordWrapMode; }
            set
            {
                _wordWrapMode = value;
                SetModified(true);
            }
        }

        public LineSpacingMode LineSpacing
        {
            get { return _lineSpacingMode; }
            set
            {
                _lineSpacingMode = value;
                SetModified(true);
            }
        }

        public string HyphenSymbol
        {
            get { return hyphenSymbol; }
            set { hyphenSymbol = value; }
        }

        public float SubsequentLinesIndent
        {
            get { return _subsequentLinesIndent; }
            set
            {
                _subsequentLinesIndent = value;
                SetModified(true);
            }
        }

        public float FirstLineIndent
        {
            get { return _firstLineIndent; }
            set
            {
                _firstLineIndent = value;
                SetModified(true);
            }
        }
    }
}
