using System;

namespace DraneZo.Text
{
	/// <summary>
	/// The class to set text formatting options via <see cref="TextFragment.TextFormattingOptions"/> property.
	/// </summary>
	public sealed class TextFormattingOptions : TextOptions
	{
        internal bool IsModified() => _hasFormattingOptions;

        internal void SetModified(bool val) => _hasFormattingOptions = val;

        internal TextFormattingOptions Clone()
        {
			// The object initializer copies values through the property setters, so the clone
			// always reports IsModified() as true, whatever the source's flag was. The wrap mode
			// goes through the constructor, which leaves the flag alone.
			TextFormattingOptions options = new TextFormattingOptions(this.m_nWrapMode)
			{
				LineSpacing = this.m_nLineSpacing,
				SubsequentLinesIndent = this.m_fSubsequentLinesIndent,
				FirstLineIndent = this.m_fFirstLineIndent
			};
			return options;
		}

		/// <summary>
		/// Determines how the text must be wrapped
		/// </summary>
		public enum WordWrapMode
		{
			/// <summary>
			/// Text lines are not wrapped at all.
			/// </summary>
			NoWrap,
			/// <summary>
			/// In this mode text lines are wrapped with next rule:
			/// word must be placed entirely on one line.
			/// If word width is less than text fragment width, word can be wrapped by <b>HyphenSymbol</b>.
			/// </summary>
			DiscretionaryHyphenation,
			/// <summary>
			/// Lines are wrapped by words only. 
			/// Words are not allowed to break even if one does not fit on a line.
			/// </summary>
			ByWords,
            /// <summary>
            /// Default value. Give an error in FormattedText together with Latex.
            /// </summary>
            Undefined
		}

		/// <summary>
		/// Determines distance between text lines
		/// </summary>
		public enum LineSpacingMode
		{
            /// <summary>
            /// Lines are placed with distance of the font size.
            /// </summary>
            FontSize,
			/// <summary>
			/// In the mode lines are placed with distance of 
			/// font size plus character heights below baseline (depth) and ascenders (for example: parentheses, "j" and "d").
			/// </summary>
			FullSize
		}


		private WordWrapMode m_nWrapMode;
		/// <summary>
		/// This defaults to FontSize, the zero member, until it is set. Both indents default to 0.
		/// </summary>
		private LineSpacingMode m_nLineSpacing;

		private float m_fSubsequentLinesIndent;
		private float m_fFirstLineIndent;
		
		/// <summary>
		/// This flag starts false. Only the WrapMode, LineSpacing and indent setters, or
		/// SetModified, change it. Constructors and HyphenSymbol never do.
		/// </summary>
		private bool _hasFormattingOptions;
		
        
		/// <summary>
		/// Creates new options instance for use in constructors of <see cref="TextFragment"/> class.
		/// </summary>
		/// <param name="wrapMode"> Indicates how the text must be wrapped</param>
		public TextFormattingOptions(WordWrapMode wrapMode):this()
		{
			m_nWrapMode = wrapMode;
		}

        /// <summary>
        /// Default value. Give an error in FormattedText together with Latex.
        /// </summary>
		public TextFormattingOptions()
        {
            this.HyphenSymbol = String.Empty;
            m_nWrapMode = WordWrapMode.Undefined;
        }

		/// <summary>
		/// Determines how the text must be wrapped.
		/// </summary>
		public WordWrapMode WrapMode
		{
			get { return m_nWrapMode; }
			set { m_nWrapMode = value; SetModified(true);}
		}
		
		/// <summary>
		/// Determines distance between top points of the text lines.
		/// </summary>
		public LineSpacingMode LineSpacing
		{
			get { return m_nLineSpacing; }
			set { m_nLineSpacing = value; SetModified(true); }
		}
		
		private string _hyphenSymbol;
		/// <summary>
		/// The string is used in discretionary hyphenation mode. It is inserted at the end of line to indicate word wrapping.
		/// </summary>
		public string HyphenSymbol
		{
			get { return _hyphenSymbol; }
			// Unlike the other setters, this one does not mark the options as modified, and null
			// is stored as given.
			set { _hyphenSymbol = value; }
		}

		/// <summary>
		/// Sets the text frame left indent. All lines (except the first) will have this indent.
		/// </summary>
		public float SubsequentLinesIndent
		{
			get { return m_fSubsequentLinesIndent; }
			set { m_fSubsequentLinesIndent = value; SetModified(true); }
		}

		/// <summary>
		/// Gets and sets the indent of the first line. Measured in points (1/72 inch).
		/// </summary>
		public float FirstLineIndent
		{
			get { return m_fFirstLineIndent; }
			set { m_fFirstLineIndent = value; SetModified(true); }
		}
	}
}
