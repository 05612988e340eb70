namespace DraneZo.Text
{
	/// <summary>
	/// Represents the additional formatting options for the <see cref="T:DraneZo.Text.TextFragment" />.
	/// If the wrap mode is <see cref="F:DraneZo.Text.TextFormattingOptions.WordWrapMode.DiscretionaryHyphenation" /> the AbsoluteTextPosition is ignored.
	/// </summary>
	public sealed class TextFormattingOptions : TextOptions
	{
		/// <summary>
		/// Specifies how line spacing should be calculated.
		/// </summary>
		public enum LineSpacingMode
		{
			/// <summary>
			/// Use font size as height of line.
			/// </summary>
			FontSize,
			/// <summary>
			/// Use font size + lineSpacing as height of line.
			/// </summary>
			FullSize
		}

		/// <summary>
		/// Specifies how <see cref="T:DraneZo.Text.TextFragment" /> wrap words that run outside TextFragment rectangle.
		/// </summary>
		public enum WordWrapMode
		{
			/// <summary>
			/// Specifies that words will max out at right border border and will be cut
			/// </summary>
			NoWrap,
			/// <summary>
			/// Specifies that words will max out at right border border and hyphen will be placed at the end of the line instead.
			/// </summary>
			DiscretionaryHyphenation,
			/// <summary>
			/// Specifies that if a word cannot be placed in whole at the end of one line,
			/// entire word will be placed at the start of the next.
			/// </summary>
			ByWords,
			/// <summary>
			/// Text will not be formatted at all
			/// </summary>
			Undefined
		}

		private WordWrapMode wrapMode;

		private LineSpacingMode lineSpacing;

		private float subsequentLinesIndent;

		private float firstLineIndent;

		/// <summary>
		/// Set by the wrap, line-spacing and indent setters only; the constructors leave it false,
		/// and nothing in this class clears it.
		/// </summary>
		private bool isModified;

		private string hyphenSymbol;

		/// <summary>
		/// Gets or sets wrapping mode.
		/// </summary>
		public WordWrapMode WrapMode
		{
			get
			{
				return wrapMode;
			}
			set
			{
				wrapMode = value;
				SetModified(value: true);
			}
		}

		/// <summary>
		/// Gets or sets line spacing mode.
		/// </summary>
		public LineSpacingMode LineSpacing
		{
			get
			{
				return lineSpacing;
			}
			set
			{
				lineSpacing = value;
				SetModified(value: true);
			}
		}

		/// <summary>
		/// Gets or sets hyphen used when using DiscretionaryHyphenation mode.
		/// </summary>
		public string HyphenSymbol
		{
			get
			{
				return hyphenSymbol;
			}
			set
			{
				// Unlike the other setters, changing the hyphen does not mark the options as
				// modified.
				hyphenSymbol = value;
			}
		}

		/// <summary>
		/// Indent of all lines except of first in paragraph. Indent can't be less than maximal character length in the font size.
		/// Pay attention - actual indent is the total of any inner objects, like list label.
		/// </summary>
		public float SubsequentLinesIndent
		{
			get
			{
				return subsequentLinesIndent;
			}
			set
			{
				subsequentLinesIndent = value;
				SetModified(value: true);
			}
		}

		/// <summary>
		/// Indent (first-line indent) of the first line of paragraph. If negative, cannot be less than maximal character length in the font size.
		/// </summary>
		public float FirstLineIndent
		{
			get
			{
				return firstLineIndent;
			}
			set
			{
				firstLineIndent = value;
				SetModified(value: true);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Text.TextFormattingOptions" /> class.
		/// </summary>
		/// <param name="wrapMode">Wrap mode to use.</param>
		public TextFormattingOptions(WordWrapMode wrapMode)
		{
			HyphenSymbol = string.Empty;
			// Assigned through the field so that a freshly built instance still reports itself as
			// unmodified.
			this.wrapMode = wrapMode;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Text.TextFormattingOptions" /> class.
		/// </summary>
		public TextFormattingOptions()
		{
			HyphenSymbol = string.Empty;
			// Undefined means the text is not formatted at all until a mode is chosen.
			wrapMode = WordWrapMode.Undefined;
		}

		internal bool IsModified()
		{
			return isModified;
		}

		/// <summary>
		/// Passing false is the only way to clear the flag once a setter has raised it.
		/// </summary>
		internal void SetModified(bool value)
		{
			isModified = value;
		}

		/// <summary>
		/// The initializer goes through the property setters, so the copy always reports IsModified
		/// as true, even when the source was never changed.
		/// </summary>
		internal TextFormattingOptions CopyOptions()
		{
			return new TextFormattingOptions(WrapMode)
			{
				LineSpacing = LineSpacing,
				SubsequentLinesIndent = SubsequentLinesIndent,
				FirstLineIndent = FirstLineIndent
			};
		}
	}
}
