/*
 * Holds four edge values and builds them from a space-separated string read as left, top, right,
 * bottom, so "1 2 3 4" sets left to 1 and bottom to 4.
 */
using System;

using System.ComponentModel.Design;


internal sealed class Margins6
{
	private double left;

	private double top;

	private double right;

	private double bottom;

	internal double GetLeft()
	{
		return this.left;
	}

	internal void SetLeft(double value)
	{
		this.left = value;
	}

	internal double GetTop()
	{
		return this.top;
	}

	internal void SetTop(double value)
	{
		this.top = value;
	}

	internal double GetRight()
	{
		return this.right;
	}

	internal void SetRight(double value)
	{
		this.right = value;
	}

	internal double GetBottom()
	{
		return this.bottom;
	}

	internal void SetBottom(double value)
	{
		this.bottom = value;
	}

	internal static Margins6 ParseEdges(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			// Null or empty text gives null rather than zeroed margins.
			return null;
		}
		// Fewer than four parts throws IndexOutOfRangeException, and any parts after the fourth
		// are ignored.
		string[] array = text.Split(' ', StringSplitOptions.None);
		Margins6 margins = new Margins6();
		margins.SetLeft(PdfHelpers.ParseDouble(array[0]));
		margins.SetTop(PdfHelpers.ParseDouble(array[1]));
		margins.SetRight(PdfHelpers.ParseDouble(array[2]));
		margins.SetBottom(PdfHelpers.ParseDouble(array[3]));
		return margins;
	}
}
