/*
 * Computes text placement from an IStreamState and its shape. PositionRotatedText picks a point
 * from the state's offset based on the shape's z-order angle and stores it as the shape's size.
 * PositionOffsetText works the other way, turning the shape's scale or size into the state's
 * offset. PositionFlippedText shifts the existing offset's Y by a step that depends on the angle.
 * In the first two methods, rotation value 3 together with a vertical path overrides the result of
 * the main rule.
 */
using System.Drawing;

internal sealed class TextPositioner {
	public static void PositionRotatedText(IStreamState state)
	{
		PointF offset;
		float x;
		float y;
		IShape shape = state.GetShape();
		x = 0f;
		y = 0f;
		int angle = shape.GetZOrder();
		// Angles other than 0, 90, 180 and 270 leave the point at (0, 0); for example angle 180,
		// offset (10, 40), width 2 and miter limit 1 give (10, 34).
		switch (angle)
		{
		case 0:
			offset = state.GetOffset();
			x = offset.X;
			offset = state.GetOffset();
			y = offset.Y + state.GetWidth() * state.GetMiterLimit();
			break;
		case 90:
			offset = state.GetOffset();
			x = offset.X + state.GetWidth() * state.GetMiterLimit();
			offset = state.GetOffset();
			y = offset.Y;
			break;
		case 180:
			offset = state.GetOffset();
			x = offset.X;
			offset = state.GetOffset();
			y = offset.Y - 3f * state.GetWidth() * state.GetMiterLimit();
			break;
		case 270:
			offset = state.GetOffset();
			x = offset.X - state.GetWidth() * state.GetMiterLimit();
			offset = state.GetOffset();
			y = offset.Y;
			break;
		}
		if (state.GetRotation() == 3)
		{
			if (shape.GetPath().IsVertical())
			{
				offset = state.GetOffset();
				x = offset.X;
				offset = state.GetOffset();
				y = offset.Y + state.GetHeight();
			}
		}
		shape.SetSize(new PointF(x, y));
	}

	public static void PositionOffsetText(IStreamState state, int orientation)
	{
		IShape shape;
		float x;
		PointF size;
		float y;
		shape = state.GetShape();
		x = shape.GetScale();
		// Orientations 1 and 3 take x from the shape's size, while any other orientation keeps the
		// scale.
		if (orientation == 1 || orientation == 3)
		{
			size = shape.GetSize();
			x = size.X;
		}
		size = shape.GetSize();
		y = size.Y;
		if (state.GetRotation() == 3)
		{
			if (shape.GetPath().IsVertical())
			{
				size = shape.GetSize();
				x = size.X;
				size = shape.GetOrigin();
				y = size.Y + 50f;
			}
		}
		state.SetOffset(new PointF(x, y));
	}

	public static void PositionFlippedText(IStreamState state)
	{
		PointF offset = state.GetOffset();
		float x = offset.X;
		offset = state.GetOffset();
		float y = offset.Y;
		int angle = state.GetShape().GetZOrder();
		// Angle 90 subtracts height times miter limit from Y, 180 and 270 add larger multiples,
		// and any other angle leaves the offset as it was.
		if (angle != 90)
		{
			switch (angle)
			{
			default:
				break;
			case 180:
				y += 2f * state.GetWidth() * state.GetMiterLimit();
				break;
			case 270:
				y += 3f * state.GetHeight() * state.GetMiterLimit();
				break;
			}
		}
		else
		{
			y -= state.GetHeight() * state.GetMiterLimit();
		}
		state.SetOffset(new PointF(x, y));
	}
}
