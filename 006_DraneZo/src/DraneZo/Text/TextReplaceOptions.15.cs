/*
 * Holds the settings for a text replace: whether to replace the first match or every match, which
 * layout adjustments to apply, and spacing and margin values. Each setter stores its value without
 * checking it.
 */
using System;

namespace DraneZo.Text
{
	public sealed class TextReplaceOptions : TextOptions
	{
		/// <summary>
		/// Each member is a distinct bit, so members can be combined; for example, AdjustSpaceWidth
		/// | ShiftRestOfLine gives 9.
		/// </summary>
		[Flags]
		public enum ReplaceAdjustment
		{
			None = 0,
			AdjustSpaceWidth = 1,
			WholeWordsHyphenation = 2,
			IsFormFillingMode = 4,
			ShiftRestOfLine = 8
		}

		public enum Scope
		{
			REPLACE_FIRST,
			REPLACE_ALL
		}

		private Scope replaceScope;

		private double rightAdjustment;

		private double leftAdjustment;

		private bool ignoreParagraphs;

		private ReplaceAdjustment replaceAdjustmentAction = ReplaceAdjustment.ShiftRestOfLine;

		private double adjustmentNewLineSpacing = 1.2;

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

		public ReplaceAdjustment ReplaceAdjustmentAction
		{
			get
			{
				return replaceAdjustmentAction;
			}
			set
			{
				replaceAdjustmentAction = value;
			}
		}

		public double AdjustmentNewLineSpacing
		{
			get
			{
				return adjustmentNewLineSpacing;
			}
			set
			{
				adjustmentNewLineSpacing = value;
			}
		}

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

		public TextReplaceOptions(Scope scope)
		{
			replaceScope = scope;
		}

		/// <summary>
		/// Scope keeps its default of REPLACE_FIRST because that member is 0. The other constructor
		/// likewise leaves the adjustment at its field default, ShiftRestOfLine.
		/// </summary>
		public TextReplaceOptions(ReplaceAdjustment adjustment)
		{
			replaceAdjustmentAction = adjustment;
		}
	}
}
