/*
 * Holds an origin point, left, top, right and bottom values, a scale and a Canvas2 style, each
 * behind a plain getter and setter.
 */
using System.Drawing;

internal sealed class TextBlockBounds : Pair6
{
	private PointF m_origin;

	private double m_left;

	private double m_top;

	private double m_right;

	private double m_bottom;

	private double m_scale;

	private Canvas2 m_style;

	/// <summary>
	/// Every argument goes through its setter and is stored unchanged; the fixed values 4 and 16 go
	/// to the Pair6 base.
	/// </summary>
	public TextBlockBounds(PointF p_origin, double p_left, double p_top, double p_right, double p_bottom, double p_scale, Canvas2 p_style) : base(4, 16)
	{
		SetOrigin(p_origin);
		SetLeft(p_left);
		SetTop(p_top);
		SetRight(p_right);
		SetBottom(p_bottom);
		SetScale(p_scale);
		SetStyle(p_style);
	}

	/// <summary>
	/// PointF is a struct, so changing the returned value leaves the stored origin unchanged; call
	/// SetOrigin to change it.
	/// </summary>
	public PointF GetOrigin()
	{
		return m_origin;
	}

	public void SetOrigin(PointF value)
	{
		m_origin = value;
	}

	public double GetLeft()
	{
		return m_left;
	}

	public void SetLeft(double value)
	{
		m_left = value;
	}

	public double GetTop()
	{
		return m_top;
	}

	public void SetTop(double value)
	{
		m_top = value;
	}

	public double GetRight()
	{
		return m_right;
	}

	public void SetRight(double value)
	{
		m_right = value;
	}

	public double GetBottom()
	{
		return m_bottom;
	}

	public void SetBottom(double value)
	{
		m_bottom = value;
	}

	public double GetScale()
	{
		return m_scale;
	}

	public void SetScale(double value)
	{
		m_scale = value;
	}

	public Canvas2 GetStyle()
	{
		return m_style;
	}

	public void SetStyle(Canvas2 value)
	{
		m_style = value;
	}
}
