/*
 * Holds the text layout settings: wrap mode, line spacing, the two indents and a hyphen symbol.
 * The wrap-mode, spacing and indent setters raise a shared modified flag that callers read and
 * reset through the internal methods. Clone copies the first four settings into a new instance.
 */
namespace DraneZo.Text
{
	public sealed class TextFormattingOptions : TextOptions
	{
		public enum WordWrapMode
		{
			NoWrap = 0,
			DiscretionaryHyphenation = 1,
			ByWords = 2,
			Undefined = 3
		}

		public enum LineSpacingMode
		{
			FontSize = 0,
			FullSize = 1
		}

		private WordWrapMode wordWrapMode;

		private LineSpacingMode lineSpacingMode;

		private float subsequentLinesIndent;

		private float firstLineIndent;

		/// <summary>
		/// Set to true by the WrapMode, LineSpacing and both indent setters; only
		/// SetModified(false) clears it.
		/// </summary>
		private bool modified;

		private string hyphenSymbol;

		public TextFormattingOptions(WordWrapMode wrapMode)
		{
			HyphenSymbol = string.Empty;
			wordWrapMode = wrapMode;
		}

		/// <summary>
		/// Uses Undefined as the wrap mode. Like the other constructor, it writes the field
		/// directly, so a new instance starts unmodified.
		/// </summary>
		public TextFormattingOptions()
		{
			HyphenSymbol = string.Empty;
			wordWrapMode = WordWrapMode.Undefined;
		}

		internal bool IsModified()
		{
			return modified;
		}

		internal void SetModified(bool value)
		{
			modified = value;
		}

		/// <summary>
		/// The copy's HyphenSymbol stays empty. Because the copy is filled through setters, its
		/// IsModified always returns true.
		/// </summary>
		internal TextFormattingOptions Clone()
		{
			TextFormattingOptions textFormattingOptions = new TextFormattingOptions(WrapMode);
			textFormattingOptions.LineSpacing = LineSpacing;
			textFormattingOptions.SubsequentLinesIndent = SubsequentLinesIndent;
			textFormattingOptions.FirstLineIndent = FirstLineIndent;
			return textFormattingOptions;
		}

		public WordWrapMode WrapMode
		{
			get
			{
				return wordWrapMode;
			}
			set
			{
				wordWrapMode = value;
				SetModified(value: true);
			}
		}

		public LineSpacingMode LineSpacing
		{
			get
			{
				return lineSpacingMode;
			}
			set
			{
				lineSpacingMode = value;
				SetModified(value: true);
			}
		}

		public string HyphenSymbol
		{
			get
			{
				return hyphenSymbol;
			}
			set
			{
				// Unlike the other setters, this leaves the modified flag unchanged.
				hyphenSymbol = value;
			}
		}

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
	}
}
