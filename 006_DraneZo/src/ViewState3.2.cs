/*
 * Holds a point position, a z-order and separate x and y scales, starting at the origin with
 * z-order 0 and scale 1 on both axes.
 */
using System.Drawing;

internal sealed class ViewState3
{
	private PointF position;

	private int zOrder;

	private float scaleX;

	private float scaleY;

	public ViewState3()
	{
		position = new PointF(0f, 0f);
		zOrder = 0;
		scaleX = 1f;
		scaleY = 1f;
	}

	public PointF GetPosition()
	{
		return position;
	}

	public void SetPosition(PointF value)
	{
		position = value;
	}

	public int GetZOrder()
	{
		return zOrder;
	}

	public void SetZOrder(int value)
	{
		zOrder = value;
	}

	public float GetScaleX()
	{
		return scaleX;
	}

	public void SetScaleX(float value)
	{
		scaleX = value;
	}

	public float GetScaleY()
	{
		return scaleY;
	}

	public void SetScaleY(float value)
	{
		scaleY = value;
	}

	/// <summary>
	/// Returns object, so callers must cast; the copy shares no state with the original because
	/// every field is a value type.
	/// </summary>
	public object Clone()
	{
		return new ViewState3
		{
			position = new PointF(position.X, position.Y),
			zOrder = zOrder,
			scaleX = scaleX,
			scaleY = scaleY
		};
	}
}
