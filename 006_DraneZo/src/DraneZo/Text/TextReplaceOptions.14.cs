/*
 * Holds the settings for a text replace as plain fields, read and written through properties with
 * no checks. Each constructor sets one value and leaves the rest at their defaults. Those defaults
 * are ShiftRestOfLine, a line spacing of 1.2, zero margins, not ignoring paragraphs, and
 * REPLACE_FIRST as the scope.
 */
#pragma warning disable
using System;

namespace DraneZo.Text
{
	public sealed class TextReplaceOptions : TextOptions
	{
		private ReplaceAdjustment adjustment = ReplaceAdjustment.ShiftRestOfLine;

		private double newLineSpacing = 1.2;

		private Scope scope;

		private double rightAdjustment;

		private double leftAdjustment;

		private bool ignoreParagraphs;

		public Scope ReplaceScope
		{
			get { return scope; }
			set { scope = value; }
		}

		public ReplaceAdjustment ReplaceAdjustmentAction
		{
			get { return adjustment; }
			set { adjustment = value; }
		}

		public double AdjustmentNewLineSpacing
		{
			get { return newLineSpacing; }
			set { newLineSpacing = value; }
		}

		public double RightAdjustment
		{
			get { return rightAdjustment; }
			set { rightAdjustment = value; }
		}

		public double LeftAdjustment
		{
			get { return leftAdjustment; }
			set { leftAdjustment = value; }
		}

		public bool IgnoreParagraphs
		{
			get { return ignoreParagraphs; }
			set { ignoreParagraphs = value; }
		}

		/// <summary>
		/// Scope is an enum whose first member is zero, so the other constructor leaves
		/// REPLACE_FIRST as the scope.
		/// </summary>
		public TextReplaceOptions(Scope scope)
		{
			this.scope = scope;
		}

		public TextReplaceOptions(ReplaceAdjustment adjustment)
		{
			this.adjustment = adjustment;
		}

		/// <summary>
		/// Each value is its own bit, so values can be ORed together: AdjustSpaceWidth |
		/// ShiftRestOfLine gives 0x9, and None (0) is the absence of every flag.
		/// </summary>
		[Flags]
		public enum ReplaceAdjustment
		{
			None = 0x0,
			AdjustSpaceWidth = 0x1,
			WholeWordsHyphenation = 0x2,
			IsFormFillingMode = 0x4,
			ShiftRestOfLine = 0x8
		}

		public enum Scope
		{
			REPLACE_FIRST,
			REPLACE_ALL
		}
	}
}
