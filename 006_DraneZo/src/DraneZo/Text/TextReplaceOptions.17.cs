using System;
using System.Security;

namespace DraneZo.Text
{
	/// <summary>
	/// The class holds settings of replacing text. <newpara/>
	/// There are different goals of text replacing, considering text size and page layout, and therefore they have to be specified in replace settings.
	/// </summary>
	public sealed class TextReplaceOptions : TextOptions
	{
        #region Enums

		/// <summary>
		/// Scope of replacing when a pattern occurs more than once.
		/// </summary>
		public enum Scope
		{
			/// <summary>
			/// Replace the first occurrence of a string
			/// </summary>
			REPLACE_FIRST,
			/// <summary>
			/// Replace all occurrences of a string
			/// </summary>
			REPLACE_ALL
		}

		/// <summary>
		/// How replacing text affect the rest of a line. <newpara/>
		/// This option is only useful when length of a replacing text is different from length of a pattern.
		/// </summary>
		[Flags]
		public enum ReplaceAdjustment
		{
			/// <summary>
			/// No adjustment method applied.
			/// The remaining part of a text line might be moved as usual, according to the length of inserted text.
			/// </summary>
			None = 0x0000,
			/// <summary>
			/// The text adjustment based on dynamical scaling of newly inserted text.
			/// </summary>
			AdjustSpaceWidth = 0x0001,
			/// <summary>
			/// The word boundaries are preserved, hyphens are placed if needed.
			/// </summary>
			WholeWordsHyphenation = 0x0002,
			/// <summary>
			/// The text adjustment mode, suitable for replacing text in document interactive forms.
			/// </summary>
			IsFormFillingMode = 0x0003,
			/// <summary>
			/// The option is intended for adjustment of multi-line text replacements.
			/// </summary>
			ShiftRestOfLine = 0x0004,
		}
		
        #endregion
		
		/// <summary>
		/// The adjustment constructor leaves this unset, so the scope is then REPLACE_FIRST, the
		/// enum's zero value.
		/// </summary>
		private Scope scope;
		/// <summary>
		/// No constructor assigns these. Both adjustments start at 0 and ignoreParagraphs starts
		/// false.
		/// </summary>
		private double rightAdjustment;
		private double leftAdjustment;
		private bool ignoreParagraphs;
		/// <summary>
		/// Defaults to ShiftRestOfLine, so the Scope constructor keeps this action. Only the
		/// adjustment constructor or the property replaces it.
		/// </summary>
		private ReplaceAdjustment adjustment = (ReplaceAdjustment.ShiftRestOfLine);
		/// <summary>
		/// Neither constructor touches this, so every instance starts at 1.2 until
		/// AdjustmentNewLineSpacing is set.
		/// </summary>
		private double adjustmentNewLineSpacing = 1.2;

		/// <summary>
		/// Constructs the text replacing policy according to <see cref="T:DraneZo.Text.TextReplaceOptions.Scope" /> parameter.
		/// </summary>
		/// <param name="scope">Scope of defining text replacements. <newpara/>
		/// <see cref="F:DraneZo.Text.TextReplaceOptions.Scope.REPLACE_FIRST" /> - Replace only the first occurrence of a pattern. <newpara/>
		/// <see cref="F:DraneZo.Text.TextReplaceOptions.Scope.REPLACE_ALL" /> - Replace all occurrences of a pattern.
		/// </param>
		public TextReplaceOptions(Scope scope)
		{
			this.scope = scope;
		}

		/// <summary>
		/// Constructs the text replacing policy according to <see cref="T:DraneZo.Text.TextReplaceOptions.ReplaceAdjustment" /> action.
		/// </summary>
		/// <param name="adjustment">The action to be performed on text lines when replacing happens.</param>
		public TextReplaceOptions(ReplaceAdjustment adjustment)
		{
			this.adjustment = adjustment;
		}

		/// <summary>
		/// Gets the <see cref="T:DraneZo.Text.TextReplaceOptions.Scope" /> of replacing text.
		/// </summary>
		/// <value> <see cref="F:DraneZo.Text.TextReplaceOptions.Scope.REPLACE_FIRST" /> mode corresponds to replacing on the first occurrence of a pattern. <newpara/>
		/// <see cref="F:DraneZo.Text.TextReplaceOptions.Scope.REPLACE_ALL" /> is the mode with all occurrences of a pattern being replaced.
		/// </value>
		public Scope ReplaceScope
		{
			get { return scope; }
			set { scope = value; }
		}

		/// <summary>
		/// Gets the action to be performed on text lines when replacing happens.
		/// </summary>
		public ReplaceAdjustment ReplaceAdjustmentAction
		{
			// IsFormFillingMode is 0x0003, the same bits as AdjustSpaceWidth |
			// WholeWordsHyphenation, so a HasFlag test for either of those flags also matches
			// form-filling mode. The setter stores any value, including combinations.
			get { return adjustment; }
			set { adjustment = value; }
		}

		/// <summary>
		/// Gets or sets the line spacing, used when the text is transferred on the new line, if replaced text with <see cref="F:DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.ShiftRestOfLine" /> is made.
		/// </summary>
		public double AdjustmentNewLineSpacing
		{
			get { return adjustmentNewLineSpacing; }
			// Stored as given. No range is checked, so zero or negative spacing is kept unchanged.
			set { adjustmentNewLineSpacing = value; }
		}

		/// <summary>
		/// Gets or sets the adjustment of line with replaced text from right.
		/// </summary>
		public double RightAdjustment
		{
			get { return rightAdjustment; }
			set { rightAdjustment = value; }
		}

		/// <summary>
		/// Gets or sets the adjustment of line with replaced text from left.
		/// </summary>
		public double LeftAdjustment
		{
			get { return leftAdjustment; }
			set { leftAdjustment = value; }
		}

		/// <summary>
		/// Gets or sets the flag, indicating whether the text replacement algorithm ignores paragraphs,
		/// or should take into consideration paragraphs as they are stored in the original PDF source.
		/// </summary>
		public bool IgnoreParagraphs
		{
			get { return ignoreParagraphs; }
			set { ignoreParagraphs = value; }
		}

	}
}
