/*
 * Supplies styling values for drawing: several colors, Border2 objects for fill, stroke, gradient
 * and pattern, float measurements for stroke, spacing and text, font style flags, and positioned
 * text runs.
 */
using DraneZo.Tagged;
using System.Drawing;
using System.Collections.Generic;
using System;

internal interface IColorScheme
{
	Color GetFillColor();
	bool IsFilled();
	Color GetStrokeColor();
	Color GetShadowColor();
	Color GetHighlightColor();
	Color GetTextColor();
	Color GetBackgroundColor();
	Border2 GetFillBrush();
	Border2 GetStrokePen();
	Border2 GetGradient();
	Border2 GetPattern();
	float GetStrokeWidth();
	float GetMiterLimit();
	/// <summary>
	/// Margins and paddings each use a separate float getter per side: left, right, top and bottom.
	/// </summary>
	float GetLeftMargin();
	float GetRightMargin();
	float GetTopMargin();
	float GetBottomMargin();
	float GetPaddingLeft();
	float GetPaddingRight();
	float GetPaddingTop();
	float GetPaddingBottom();
	float GetBorderWidth();
	float GetBorderRadius();
	float GetFontSize();
	float GetLineHeight();
	float GetLetterSpacing();
	float GetWordSpacing();
	float GetTextIndent();
	bool IsBold();
	bool IsItalic();
	bool IsUnderlined();
	/// <summary>
	/// Each tuple pairs a System.Drawing point with a string.
	/// </summary>
	IEnumerable<Tuple<System.Drawing.PointF, string>> GetGlyphRuns();
}
