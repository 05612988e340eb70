using System;

namespace DraneZo.Text
{
	/// <summary>
	///     The options to be used when replacing text.
	/// </summary>
	public sealed class TextReplaceOptions : TextOptions
	{
		/// <summary>
		/// Defaults to REPLACE_FIRST, the zero member of Scope. The constructor taking a
		/// ReplaceAdjustment relies on this because it never sets the scope.
		/// </summary>
		private Scope replaceScope;

		/// <summary>
		/// Stored as given, with no range check. The default is 0, a negative value shrinks and a
		/// positive value grows.
		/// </summary>
		private double rightAdjustment;

		private double leftAdjustment;

		private bool ignoreParagraphs;

		/// <summary>
		/// Null until the Rectangle setter is called, because neither constructor assigns it.
		/// </summary>
		private Rectangle targetRectangle;

		/// <summary>
		/// Defaults to None, the zero member, so the font size is kept unless this is set.
		/// </summary>
		private FontSizeAdjustment fontSizeAdjustment;

		/// <summary>
		/// This default survives only when the Scope constructor is used, since the other
		/// constructor overwrites it. ReplaceAdjustment is a flags enum, so values combine; for
		/// example, AdjustSpaceWidth | ShiftRestOfLine gives 0x1 | 0x8 = 0x9.
		/// </summary>
		private ReplaceAdjustment replaceAdjustment = ReplaceAdjustment.ShiftRestOfLine;

		/// <summary>
		/// This is a multiplier, not a distance in points. For example, a 10-point line spacing
		/// scaled by 1.2 becomes 12 points.
		/// </summary>
		private double adjustmentNewLineSpacing = 1.2;

		/// <summary>
		///     Creates a TextReplaceOptions instance to be used when performing a replace.
		/// </summary>
		/// <param name="scope">Whether to replace the first occurrence of the specified text, or all occurrences.</param>
		public TextReplaceOptions(Scope scope)
		{
			// Only the scope is set here. The adjustment keeps ShiftRestOfLine and the font size
			// adjustment keeps None.
			replaceScope = scope;
		}

		/// <summary>
		///     Creates a TextReplaceOptions instance to be used when performing a replace.
		/// </summary>
		/// <param name="adjustment">Specifies if and how to adjust the subsequent text to fit after replace.</param>
		public TextReplaceOptions(ReplaceAdjustment adjustment)
		{
			// The scope stays REPLACE_FIRST. Passing None (0) also turns off the default
			// ShiftRestOfLine.
			replaceAdjustment = adjustment;
		}

		/// <summary>
		///     Gets or sets whether to replace the first occurrence of the specified text, or all occurrences.
		///     Default is TextReplaceOptions.Scope.REPLACE_FIRST.
		/// </summary>
		/// <seealso cref="Scope" />
		public Scope ReplaceScope
		{
			get
			{
				return replaceScope;
			}
			set
			{
				replaceScope = value;
			}
		}

		/// <summary>
		///     Specifies if and how to adjust the subsequent text to fit after replace.
		/// </summary>
		/// <seealso cref="ReplaceAdjustmentAction" />
		public ReplaceAdjustment ReplaceAdjustmentAction
		{
			get
			{
				return replaceAdjustment;
			}
			set
			{
				// Assignment replaces the whole flag set. To add a flag, combine it with the
				// current value using |.
				replaceAdjustment = value;
			}
		}

		/// <summary>
		///     Gets or sets a value indicating how much to scale the line spacing when moving the rest of text to next line.
		///     Default is 1.2.
		/// </summary>
		public double AdjustmentNewLineSpacing
		{
			get
			{
				return adjustmentNewLineSpacing;
			}
			set
			{
				// No validation is done, so zero or negative values are stored unchanged.
				adjustmentNewLineSpacing = value;
			}
		}

		/// <summary>
		///     Gets or sets a value, in points, by which to grow (positive value) or shrink (negative value) the
		///     <see cref="T:System.Drawing.Rectangle" /> for replaced text regardless of text actually exceeds the original
		///     rectangle or not. Default value is 0.
		/// </summary>
		public double RightAdjustment
		{
			get
			{
				return rightAdjustment;
			}
			set
			{
				rightAdjustment = value;
			}
		}

		/// <summary>
		///     Gets or sets a value, in points, by which to grow (positive value) or shrink (negative value) the
		///     <see cref="T:System.Drawing.Rectangle" /> for replaced text regardless of text actually exceeds the original
		///     rectangle or not. Default value is 0.
		/// </summary>
		public double LeftAdjustment
		{
			get
			{
				return leftAdjustment;
			}
			set
			{
				leftAdjustment = value;
			}
		}

		/// <summary>
		///     Gets or sets the option whether text replaced in the same rectangle can be splitted by paragraphs into rows.
		///     Default value is false.
		/// </summary>
		public bool IgnoreParagraphs
		{
			get
			{
				return ignoreParagraphs;
			}
			set
			{
				ignoreParagraphs = value;
			}
		}

		/// <summary>
		///     Gets or sets the target <see cref="T:DraneZo.Rectangle" /> for replaced text.
		/// </summary>
		public Rectangle Rectangle
		{
			get
			{
				return targetRectangle;
			}
			set
			{
				targetRectangle = value;
			}
		}

		/// <summary>
		///     Specifies if and how to adapt the font size to fit the given rectangle.
		///     Default is None.
		/// </summary>
		/// <seealso cref="FontSizeAdjustmentAction" />
		public FontSizeAdjustment FontSizeAdjustmentAction
		{
			get
			{
				return fontSizeAdjustment;
			}
			set
			{
				fontSizeAdjustment = value;
			}
		}

		/// <summary>
		///     Font size adjustment action.
		///     Determines  how to adapt the font size to fit the given rectangle.
		/// </summary>
		public enum FontSizeAdjustment
		{
			/// <summary>
			///     Default value. Don't adjust font size.
			/// </summary>
			None,
			/// <summary>
			///     Requires specified <see cref="P:DraneZo.Text.TextFragment.Position" />. The new font size is calculated to
			///     wrap text within specified rectangle, shrinks the original font size. Thus new font size is equal to or
			///     smaller than the original font size.
			/// </summary>
			ShrinkToFit,
			/// <summary>
			///     Requires specified <see cref="P:DraneZo.Text.TextFragment.Position" />. The new font size is calculated to
			///     wrap text within specified rectangle, shrinks (if original font size is bigger) or expands (if original font size
			///     is smaller) the original font size. Thus new font size is equal to or bigger than the original font size.
			/// </summary>
			ScaleToFill
		}

		/// <summary>
		///     Replace strategy
		///     Determines who to replace first occurrence of the specified text, or all occurrences.
		/// </summary>
		public enum Scope
		{
			/// <summary>
			///     Default value. Replace the first occurrence of the specified text.
			/// </summary>
			REPLACE_FIRST,
			/// <summary>
			///     Replace all occurrences of the specified text.
			/// </summary>
			REPLACE_ALL
		}

		/// <summary>
		///     The action of adjusting text after replacement.
		///     A flag which determines how to adjust text after replacement. The default option is
		///     ReplaceAdjustment.ShiftRestOfLine.
		///     This option will be used when existing text has differences in length and height (for instance,
		///     "Hello" to "Helloooo!). Also when NewText more longer. To dial with new
		///     rectangle\text position we define different action.
		///     Action to replace text with additional options like:
		/// </summary>
		[Flags]
		public enum ReplaceAdjustment
		{
			/// <summary>
			///     Don't adjust text after replacement.
			/// </summary>
			None = 0x0,
			/// <summary>
			///     Adjust the space width to match new text width (for instance "Hello,         World!" to "Hello, World!").
			///     Only for horizontal text when spaces between words are large and the length of new text is greater then
			///     original text
			/// </summary>
			AdjustSpaceWidth = 0x1,
			/// <summary>
			///     Insert hyphen between letters if needed.
			/// </summary>
			WholeWordsHyphenation = 0x2,
			/// <summary>
			///     Flag defines that temporary adding new text and searching its position. Some options can be ignored, for instance
			///     AdjustSpaceWidth. and have no result.
			/// </summary>
			IsFormFillingMode = 0x4,
			/// <summary>
			///     The next text will be shifted and can overlap other text. Works only for horisontal text.
			///     Most useful when text has differences in lenght and height (for instance
			///     "Hello" to "Helloooo!").
			///     If the new text is longer the original text, the original text may be shifted off the page if the original text
			///     was located close to the right page edge. The next text will also be shifted to the same direction but not so
			///     much. When text is shifted out off page bounds the rotation is applied.
			///     The existing text can overlap the other existing text located at right side.
			/// </summary>
			ShiftRestOfLine = 0x8
		}
	}
}
