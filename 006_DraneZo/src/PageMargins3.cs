/*
 * Holds a mutable origin point and five double measurements. The constructor sets them through the
 * setters, and the get/set pairs read or replace them afterwards.
 */
using System.Drawing;

internal sealed class PageMargins3 : Pair6
{
	private System.Drawing.PointF origin;
	private double left;
	private double top;
	private double right;
	private double bottom;
	private double padding;

	public PageMargins3(System.Drawing.PointF origin, double left, double top, double right, double bottom, double padding)
		: base(4, 15)
	{
		// Values are stored exactly as given, with no range checks, so negative or NaN
		// measurements pass through unchanged.
		this.SetOrigin(origin);
		this.SetLeft(left);
		this.SetTop(top);
		this.SetRight(right);
		this.SetBottom(bottom);
		this.SetPadding(padding);
	}

	/// <summary>
	/// PointF is a struct, so this returns a copy; changing the copy does not change the stored
	/// origin.
	/// </summary>
	public System.Drawing.PointF GetOrigin()
	{
		return this.origin;
	}

	public void SetOrigin(System.Drawing.PointF value)
	{
		this.origin = value;
	}

	public double GetLeft()
	{
		return this.left;
	}

	public void SetLeft(double value)
	{
		this.left = value;
	}

	public double GetTop()
	{
		return this.top;
	}

	public void SetTop(double value)
	{
		this.top = value;
	}

	public double GetRight()
	{
		return this.right;
	}

	public void SetRight(double value)
	{
		this.right = value;
	}

	public double GetBottom()
	{
		return this.bottom;
	}

	public void SetBottom(double value)
	{
		this.bottom = value;
	}

	public double GetPadding()
	{
		return this.padding;
	}

	public void SetPadding(double value)
	{
		this.padding = value;
	}
}
