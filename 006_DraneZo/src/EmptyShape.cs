/*
 * Stands in for a missing element: a PathNode2 whose getters return zero, empty or false values
 * and whose setters do nothing, so code such as the ComparerFactory comparers can detect it with
 * an is-check and skip it. Enumerating it through GetEnumerator, MoveNext, Reset or Current throws
 * InvalidOperationException, with the instance's ToString appended to the message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class EmptyShape : PathNode2
{
	private static readonly PointF emptyPoint = default(PointF);

	/// <summary>
	/// default(RectangleF) is all zeros, so RectangleF.IsEmpty is true for these bounds.
	/// </summary>
	private static readonly RectangleF emptyBounds = default(RectangleF);

	static EmptyShape()
	{
	}

	internal override PointF GetLocation()
	{
		return emptyPoint;
	}

	internal override void SetLocation(PointF location)
	{
	}

	internal override RectangleF GetBounds2()
	{
		return emptyBounds;
	}

	internal override void ApplyStyle(SizedItem item)
	{
	}

	internal override string GetLabel()
	{
		return string.Empty;
	}

	internal override float GetScale()
	{
		return 0f;
	}

	internal override PointF GetOffset()
	{
		return emptyPoint;
	}

	/// <summary>
	/// Returns 1, while the other float getters in this class return 0.
	/// </summary>
	internal override float GetRotation()
	{
		return 1f;
	}

	internal override ElementFlags2 GetContext()
	{
		return ElementFlags2.None;
	}

	internal override float GetOpacity()
	{
		return 0f;
	}

	public override IEnumerator<GridCursor> GetEnumerator()
	{
		throw new InvalidOperationException(StringDecoder2.GetString(1580687571) + ToString());
	}

	public override bool MoveNext()
	{
		throw new InvalidOperationException(StringDecoder2.GetString(1580687571) + ToString());
	}

	public override void Reset()
	{
		throw new InvalidOperationException(StringDecoder2.GetString(1580687571) + ToString());
	}

	internal override bool IsSelected()
	{
		return false;
	}

	/// <summary>
	/// Only writes a fixed message to standard output and changes no state.
	/// </summary>
	internal override void Refresh()
	{
		Console.Out.WriteLine(StringDecoder2.GetString(1580687490));
	}

	public override GridCursor Current
	{
		get
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580687571) + ToString());
		}
	}

	internal override float GetSpacing()
	{
		return 0f;
	}

	internal override bool IsVisible()
	{
		return false;
	}

	internal override string GetTitle()
	{
		return string.Empty;
	}

	public override bool IsEmpty()
	{
		return true;
	}
}
