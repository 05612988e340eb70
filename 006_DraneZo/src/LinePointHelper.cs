/*
 * Moves a drawing point between an image's origin and its graphics state's translation.
 * ComputeStartPoint writes an offset point into the state, and ComputeEndPoint reads that
 * translation back into the image origin.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class LinePointHelper
{
	public static void ComputeStartPoint(IImageData image)
	{
		IGraphicsState2 state = image.GetFormat();
		float x = 0f;
		float y = 0f;
		// The offset is height times scale in the direction of the rotation. Origin (10,20),
		// height 5 and scale 2 at rotation 0 give (10,30). Any other rotation leaves (0,0).
		switch (state.GetRotation())
		{
		case 0:
			x = image.GetOrigin().X;
			y = image.GetOrigin().Y + image.GetHeight() * image.GetScale();
			break;
		case 90:
			x = image.GetOrigin().X + image.GetHeight() * image.GetScale();
			y = image.GetOrigin().Y;
			break;
		case 180:
			x = image.GetOrigin().X;
			y = image.GetOrigin().Y - image.GetHeight() * image.GetScale();
			break;
		case 270:
			x = image.GetOrigin().X - image.GetHeight() * image.GetScale();
			y = image.GetOrigin().Y;
			break;
		}
		// For kind 3 with an active clip, this replaces the rotation result and adds the unscaled
		// width.
		if (image.GetKind() == 3 && state.GetClip().IsActive())
		{
			x = image.GetOrigin().X;
			y = image.GetOrigin().Y + image.GetWidth();
		}
		state.SetTranslation(new PointF(x, y));
	}

	public static void ComputeEndPoint(IImageData image, int side)
	{
		IGraphicsState2 state = image.GetFormat();
		float x = state.GetStartX();
		float y;
		if (side == 1 || side == 3)
		{
			x = state.GetTranslation().X;
		}
		y = state.GetTranslation().Y;
		if (image.GetKind() == 3 && state.GetClip().IsActive())
		{
			x = state.GetTranslation().X;
			y = state.GetCurrentPoint().Y + 50f;
		}
		image.SetOrigin(new PointF(x, y));
	}

	public static void ComputeRotatedPoint(IImageData image)
	{
		float x = image.GetOrigin().X;
		float y = image.GetOrigin().Y;
		image.SetOrigin(new PointF(x, y));
	}
}
