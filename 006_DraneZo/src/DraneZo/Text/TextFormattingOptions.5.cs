/*
 * Holds text formatting settings with a change flag. Setting the wrap mode, the line spacing or
 * either indent raises the flag, while the hyphen symbol setter and the constructors leave it
 * clear. Copy builds a new instance with the same wrap mode, line spacing and indents but an empty
 * hyphen symbol. Because it assigns those values through the setters, the copy always starts with
 * its flag raised.
 */
namespace DraneZo.Text
{
	public sealed class TextFormattingOptions : TextOptions
	{
		public enum WordWrapMode
		{
			NoWrap,
			DiscretionaryHyphenation,
			ByWords,
			Undefined
		}

		public enum LineSpacingMode
		{
			FontSize,
			FullSize
		}

		private WordWrapMode wrapMode;

		private LineSpacingMode lineSpacing;

		private float subsequentLinesIndent;

		private float firstLineIndent;

		private bool isChanged;

		private string hyphenSymbol;

		public WordWrapMode WrapMode
		{
			get
			{
				return wrapMode;
			}
			set
			{
				wrapMode = value;
				MarkChanged(value: true);
			}
		}

		public LineSpacingMode LineSpacing
		{
			get
			{
				return lineSpacing;
			}
			set
			{
				lineSpacing = value;
				MarkChanged(value: true);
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
				MarkChanged(value: true);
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
				MarkChanged(value: true);
			}
		}

		public TextFormattingOptions(WordWrapMode wrapMode)
		{
			HyphenSymbol = string.Empty;
			this.wrapMode = wrapMode;
		}

		public TextFormattingOptions()
		{
			HyphenSymbol = string.Empty;
			// Without an argument, wrap mode starts as Undefined rather than the enum default
			// NoWrap.
			wrapMode = WordWrapMode.Undefined;
		}

		internal bool IsChanged()
		{
			return isChanged;
		}

		/// <summary>
		/// The setters only ever pass true, so clearing the flag needs a call with false.
		/// </summary>
		internal void MarkChanged(bool value)
		{
			isChanged = value;
		}

		internal TextFormattingOptions Copy()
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
