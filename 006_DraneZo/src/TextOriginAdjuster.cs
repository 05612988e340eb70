/*
 * Computes text origins from an IImageBuffer and the graphics state returned by its GetPixels.
 * Offsets come from spacing, bit depth and rotation angle and depend on the state's rotation.
 * Quality 3 with a vertical font has a separate rule.
 */
using System.Drawing;
internal sealed class TextOriginAdjuster
{
	public static void SetRotatedOrigin(IImageBuffer buffer)
	{
		IGraphicsState2 state = buffer.GetPixels();
		float x = 0;
		float y = 0;
		// Rotations other than 0, 90, 180 and 270 leave the point at 0,0. Rotation 180 with origin
		// Y 100, spacing 2 and angle 1.5 gives Y = 100 - 3*2*1.5 = 91.
		switch (state.GetRotation())
		{
		case 0:
			x = buffer.GetOrigin().X;
			y = buffer.GetOrigin().Y + buffer.GetSpacing() * buffer.GetRotationAngle();
			break;
		case 90:
			x = buffer.GetOrigin().X + buffer.GetSpacing() * buffer.GetRotationAngle();
			y = buffer.GetOrigin().Y;
			break;
		case 180:
			x = buffer.GetOrigin().X;
			y = buffer.GetOrigin().Y - 3 * buffer.GetSpacing() * buffer.GetRotationAngle();
			break;
		case 270:
			x = buffer.GetOrigin().X - buffer.GetSpacing() * buffer.GetRotationAngle();
			y = buffer.GetOrigin().Y;
			break;
		}
		if (buffer.GetQuality() == 3 && state.GetFont().IsVertical())
		{
			x = buffer.GetOrigin().X;
			y = buffer.GetOrigin().Y + buffer.GetBitDepth();
		}
		state.SetPosition(new PointF(x, y));
	}
	public static void SetLayoutOrigin(IImageBuffer buffer, int mode)
	{
		IGraphicsState2 state = buffer.GetPixels();
		float x = state.GetLineStart();
		float y;
		// Modes 1 and 3 take X from the current point, and other modes keep the line start.
		if (mode == 1 || mode == 3)
		{
			x = state.GetCurrentPoint().X;
		}
		y = state.GetCurrentPoint().Y;
		if (buffer.GetQuality() == 3 && state.GetFont().IsVertical())
		{
			x = state.GetCurrentPoint().X;
			y = state.GetLineOrigin().Y + 50.0f;
		}
		buffer.SetOrigin(new PointF(x, y));
	}
	public static void SetEndOrigin(IImageBuffer buffer)
	{
		float y;
		float x = buffer.GetOrigin().X;
		y = buffer.GetOrigin().Y;
		// Only Y changes here, and rotation 0 or any unlisted value leaves the origin as it was.
		switch (buffer.GetPixels().GetRotation())
		{
		case 90:
			y -= buffer.GetBitDepth() * buffer.GetRotationAngle();
			break;
		case 180:
			y += 2 * buffer.GetSpacing() * buffer.GetRotationAngle();
			break;
		case 270:
			y += 3 * buffer.GetBitDepth() * buffer.GetRotationAngle();
			break;
		}
		buffer.SetOrigin(new PointF(x, y));
	}
}
