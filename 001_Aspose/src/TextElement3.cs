/*
 * Text run that keeps its own accumulated width. Text can only grow through AppendText, which adds
 * a caller-supplied width. MeasureSize reports that stored width with the height from
 * MeasuredFont.MeasureTextWidth.
 */
using System;
using System.Drawing;

internal sealed class TextElement3 : TextDecoration {
	private float measuredWidth;

	public TextElement3() {
	}

	public TextElement3(MeasuredFont font, Color color, PointF location, string text, float width)
		: this(font, color, Color.Empty, location, text, width) {
	}

	public TextElement3(MeasuredFont font, Color color, Color backColor, PointF location, string text, float width)
		: base(font, color, backColor, location, text) {
		measuredWidth = width;
	}

	public override string GetText() {
		return base.GetText();
	}

	public override void SetText(string text) {
		// Direct replacement is refused so the text and measuredWidth cannot fall out of step.
		throw new InvalidOperationException(StringTable.xjd(-301239851));
	}

	public void AppendText(string text, float width) {
		// Calls the base setter directly, bypassing the throwing override.
		base.SetText(base.GetText() + text);
		measuredWidth += width;
	}

	public override SizeF MeasureSize() {
		// Only the height of the measurement is kept; the width is replaced below.
		SizeF result = MeasuredFont.MeasureTextWidth(GetText(), GetFont());
		result.Width = measuredWidth;
		return result;
	}
}
