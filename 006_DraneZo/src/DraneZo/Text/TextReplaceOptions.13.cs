using System;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents advanced options for replacing text.
	/// </summary>
	public sealed class TextReplaceOptions : TextOptions
	{
		/// <summary>
		/// Represents text adjustment options when replacing text in pdf document.
		/// </summary>
		[Flags]
		public enum ReplaceAdjustment
		{
			/// <summary>
			/// No adjustments will be made when replacing text
			/// </summary>
			None = 0,

			/// <summary>
			/// Adjustments will be made via space width changes if it is possible.
			/// </summary>
			AdjustSpaceWidth = 1,

			/// <summary>
			/// Text is adjusted by hyphenating small text parts.
			/// </summary>
			WholeWordsHyphenation = 2,

			/// <summary>
			/// Replacement is done in form filling mode.
			/// </summary>
			IsFormFillingMode = 4,

			/// <summary>
			/// The rest of the line is shifted when replacing text.
			/// </summary>
			ShiftRestOfLine = 8
		}

		/// <summary>
		/// Fragment of text to be replaced within current page or within whole document
		/// </summary>		
		public enum Scope
		{
			/// <summary>
			/// Only first found occurrences of text will be replaced
			/// </summary>
			REPLACE_FIRST,

			/// <summary>
			/// All occurrences of text will be replaced
			/// </summary>
			REPLACE_ALL
		}

		private Scope m_scope = Scope.REPLACE_FIRST; //default value

		/// <summary>
		/// ReplaceAdjustment is a flags set, so values combine with bitwise OR; for example,
		/// AdjustSpaceWidth | ShiftRestOfLine = 9. The default is ShiftRestOfLine alone.
		/// </summary>
		private ReplaceAdjustment m_ajustment = ReplaceAdjustment.ShiftRestOfLine;
		private double m_newline_spacing = 1.2;
		/// <summary>
		/// Both adjustments default to zero and are stored as given, sign included.
		/// </summary>
		private double m_RightAdjustment = 0;
		private double m_LeftAdjustment = 0;
		/// <summary>
		/// Defaults to false, so replacement stays bounded by paragraph unless this is set.
		/// </summary>
		private Boolean m_IgnoreParagraphs;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextReplaceOptions" /> class with specified scope of text to be replaced
		/// </summary>
		/// <param name="scope"></param>
		public TextReplaceOptions(Scope scope)
		{
			// Only the scope is set here; the adjustment keeps its default, ShiftRestOfLine, and
			// the new-line spacing stays 1.2.
			this.m_scope = scope;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TextReplaceOptions" /> class with specified text adjustment options.
		/// </summary>
		/// <param name="adjustment"></param>
		public TextReplaceOptions(ReplaceAdjustment adjustment)
		{
			// Only the adjustment is set here; the scope keeps its default, REPLACE_FIRST.
			this.m_ajustment = adjustment;
		}

		/// <summary>
		/// Fragment of text to be replaced within current page or within whole document
		/// </summary>
		public Scope ReplaceScope
		{
			get
			{
				return this.m_scope;
			}
			set
			{
				this.m_scope = value;
			}
		}

		/// <summary>
		/// Text adjustment options when replacing text in pdf document.
		/// </summary>
		public ReplaceAdjustment ReplaceAdjustmentAction
		{
			get
			{
				return this.m_ajustment;
			}
			set
			{
				// This replaces the whole flag set. To add a flag, OR it with the current value,
				// or the ShiftRestOfLine default is dropped.
				this.m_ajustment = value;
			}
		}

		/// <summary>
		///  NewLineSpacing value is used to calculate line spacing.
		///  The default value is 1.2.
		/// </summary>
		public double AdjustmentNewLineSpacing
		{
			get
			{
				return m_newline_spacing;
			}
			set
			{
				// Stored without range checking, so zero or negative values are kept as given.
				this.m_newline_spacing = value;
			}
		}

		/// <summary>
		///  RightAdjustment is used to adjust a right position of string.
		/// </summary>
		public double RightAdjustment
		{
			get
			{
				return m_RightAdjustment;
			}
			set
			{
				this.m_RightAdjustment = value;
			}
		}

		/// <summary>
		///  LeftAdjustment is used to adjust a left position of string.
		/// </summary>
		public double LeftAdjustment
		{
			get
			{
				return m_LeftAdjustment;
			}
			set
			{
				this.m_LeftAdjustment = value;
			}
		}

		/// <summary>
		///  Defines that engine needs to proceed text replacement
		///  not bounded by paragraph, but as a whole text sequence
		/// </summary>
		public Boolean IgnoreParagraphs
		{
			get
			{
				return m_IgnoreParagraphs;
			}
			set
			{
				this.m_IgnoreParagraphs = value;
			}
		}
	}

}
