/*
 * Describes one list nesting level, with its kind and a running item counter, and produces its
 * item markers. BuildMarkerText asks the context's style or text settings to format a marker for
 * the level. CreateMarker builds a label through the shared ElementFactory and either shifts it
 * left of the given position or, for description lists, moves the position right past it. Both
 * paths increment the counter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class TextMode
{
	public enum TextModeKind
	{
		UNDEFINED,
		ITEMIZE,
		ENUMERATE,
		DESCRIPTION
	}

	private readonly Context5 context;

	private readonly TextMode.TextModeKind kind;

	/// <summary>
	/// Starts at 0 and goes up by one for each marker built. Enumerate formatting receives the
	/// value from before the increment.
	/// </summary>
	private int counter;

	private readonly int level;

	public TextMode(Context5 context, TextMode.TextModeKind kind, int level)
	{
		this.context = context;
		this.kind = kind;
		this.level = level;
	}

	/// <summary>
	/// Itemize formatting gets -1 instead of the counter. Description returns null but still counts
	/// the item. UNDEFINED throws.
	/// </summary>
	public string BuildMarkerText()
	{
		string result = null;
		switch (this.kind)
		{
		case TextMode.TextModeKind.ITEMIZE:
			result = this.context.styleSettings.FormatMarker(this.level, -1);
			break;
		case TextMode.TextModeKind.ENUMERATE:
			result = this.context.textSettings.FormatMarker(this.level, this.counter);
			break;
		case TextMode.TextModeKind.DESCRIPTION:
			break;
		default:
			throw new ArgumentException(StringDecoder2.GetString(1579503645) + this.kind.ToString());
		}
		this.counter++;
		return result;
	}

	public TextMode.TextModeKind GetStyle()
	{
		return this.kind;
	}

	public int GetLevel()
	{
		return this.level;
	}

	public int GetCounter()
	{
		return this.counter;
	}

	public ParseResult CreateMarker(FloatPoint2 position, LayoutSettings settings, IList<ParseResult> items)
	{
		TextMode.TextModeKind style = this.GetStyle();
		if (style == TextMode.TextModeKind.UNDEFINED)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579503673) + style.ToString() + StringDecoder2.GetString(1579503834));
		}
		ParseResult result = null;
		ElementFactory factory = SharedState.GetInstance().GetProvider();
		// The unsigned subtraction is at most 1 only for ITEMIZE (1-1=0) and ENUMERATE (2-1=1).
		// DESCRIPTION gives 2, and UNDEFINED has already thrown.
		if ((uint)(style - TextMode.TextModeKind.ITEMIZE) <= 1u)
		{
			if (items == null)
			{
				string text = this.BuildMarkerText();
				result = factory.CreateLabel(text, settings.GetDocument(), position.X, position.Y, settings.GetFootnoteText(), settings.GetStoredStyle(), settings.GetStoredSize());
			}
		}
		// Given items, a bold label is built for any kind. The counter is advanced here because
		// BuildMarkerText, which would advance it, is not called on this path.
		if (items != null)
		{
			result = factory.CreateLabel(items, position.X, position.Y, settings.GetStoredText(), FontStyle.Bold, settings.GetStoredSize());
			this.counter++;
		}
		if (result == null)
		{
			return null;
		}
		float offset;
		// Itemize labels move left by their span minus 1 and enumerate labels by their span plus
		// 2. Description leaves the label in place and moves position.X right by its span.
		switch (style)
		{
		case TextMode.TextModeKind.ITEMIZE:
			offset = LayoutUtils.GetHorizontalSpan(result) - 1f;
			LayoutUtils.MoveRight(result, -offset);
			break;
		case TextMode.TextModeKind.ENUMERATE:
			offset = LayoutUtils.GetHorizontalSpan(result) + 2f;
			LayoutUtils.MoveRight(result, -offset);
			break;
		case TextMode.TextModeKind.DESCRIPTION:
			position.X += LayoutUtils.GetHorizontalSpan(result);
			break;
		}
		return result;
	}
}
