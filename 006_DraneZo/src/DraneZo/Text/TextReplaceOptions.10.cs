/*
 * Holds the settings for a text replacement: whether to replace the first match or all of them,
 * which layout adjustments to apply, the new-line spacing, left and right adjustment amounts, and
 * a paragraph-ignore switch. Each constructor sets only the scope or only the adjustment, and the
 * other keeps its default.
 */
using System;

namespace DraneZo.Text;

public sealed class TextReplaceOptions : TextOptions
{
	/// <summary>
	/// The values are bit flags that can be combined, e.g. AdjustSpaceWidth | ShiftRestOfLine gives
	/// 9.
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

	private ReplaceAdjustment replaceAdjustmentAction = ReplaceAdjustment.ShiftRestOfLine;

	private double adjustmentNewLineSpacing = 1.2;

	private double rightAdjustment;

	private double leftAdjustment;

	private bool ignoreParagraphs;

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

	/// <summary>
	/// The adjustment action stays at its field default, ShiftRestOfLine.
	/// </summary>
	public TextReplaceOptions(Scope scope)
	{
		replaceScope = scope;
	}

	/// <summary>
	/// The scope stays at its default value 0, which is REPLACE_FIRST.
	/// </summary>
	public TextReplaceOptions(ReplaceAdjustment adjustment)
	{
		replaceAdjustmentAction = adjustment;
	}
}
