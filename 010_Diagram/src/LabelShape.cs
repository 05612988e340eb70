/*
 * Label shape holding a position, text and child labels, whose bounds are estimated from font size
 * and character count rather than measured.
 */
using System.Collections.Generic;
using Diag = System.Diagnostics;
using Drawing = System.Drawing;
using Drawing2D = System.Drawing.Drawing2D;
using System;

sealed class LabelShape : GeometryBase
{
	private float left;
	private float top;
	private string text;
	private List<LabelShape2> children;

	public LabelShape()
	{
		children = new List<LabelShape2>();
	}

	public float GetLeft()
	{
		return left;
	}

	public void SetLeft(float value)
	{
		left = value;
	}

	public float GetTop()
	{
		return top;
	}

	public void SetTop(float value)
	{
		top = value;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public List<LabelShape2> GetChildren()
	{
		return children;
	}

	public void SetChildren(List<LabelShape2> value)
	{
		children = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override GeometryKind GetShapeType()
	{
		return GeometryKind.Label;
	}

	public override Drawing.RectangleF GetBounds()
	{
		var size = GetTextStyle() != null && GetTextStyle().GetFontSize() > 0
			? GetTextStyle().GetFontSize()
			: 20.0f;

		var str = text ?? string.Empty;
		// Each character takes 0.6 of the font size, with half the size as a minimum: size 10 and
		// "abc" give (left, top - 10, 18, 12) before TransformRect.
		var width = Math.Max(size * 0.5f, (str.Length) * size * 0.6f);
		var height = size * 1.2f;
		var textRect = new Drawing.RectangleF(left, top - size, width, height);
		return TransformRect(textRect);
	}
}
