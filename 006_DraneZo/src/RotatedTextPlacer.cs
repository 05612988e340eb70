/*
 * Computes placement points for rotated text from an image's origin, line height, scale and
 * baseline offset. PlaceRotatedLabel derives the graphics state's translation from the origin.
 * PlaceLabelPoint works the other way, setting the origin from the state's translation or left
 * edge. PlaceRotatedValue shifts only the origin's y by rotation. In both label methods, alignment
 * 3 with an active clip overrides the rotation result.
 */
using System.Drawing;

internal sealed class RotatedTextPlacer
{
	public static void PlaceRotatedLabel(IImageData image)
	{
		IGraphicsState2 state = image.GetFormat();
		float x = 0f;
		float y = 0f;
		int rotation = state.GetRotation();
		// Rotations other than 0, 90, 180 and 270 leave x and y at zero, so the translation
		// becomes (0, 0).
		if (rotation <= 90) {
			if (rotation == 0) {
				PointF origin = image.GetOrigin();
				x = origin.X;
				PointF origin2 = image.GetOrigin();
				y = origin2.Y + image.GetLineHeight() * image.GetScale();
			} else if (rotation == 90) {
				PointF origin = image.GetOrigin();
				x = origin.X + image.GetLineHeight() * image.GetScale();
				PointF origin2 = image.GetOrigin();
				y = origin2.Y;
			}
		} else {
			if (rotation == 180) {
				PointF origin = image.GetOrigin();
				x = origin.X;
				PointF origin2 = image.GetOrigin();
				// For example, origin y 100, line height 10 and scale 2 give y = 100 - 3 * 10 * 2
				// = 40.
				y = origin2.Y - 3f * image.GetLineHeight() * image.GetScale();
			} else if (rotation == 270) {
				PointF origin = image.GetOrigin();
				x = origin.X - image.GetLineHeight() * image.GetScale();
				PointF origin2 = image.GetOrigin();
				y = origin2.Y;
			}
		}
		if (image.GetAlignment() == 3 && state.GetClip().IsActive()) {
			PointF origin = image.GetOrigin();
			x = origin.X;
			y = image.GetOrigin().Y + image.GetBaselineOffset();
		}
		state.SetTranslation(new PointF(x, y));
	}
	public static void PlaceLabelPoint(IImageData image, int mode)
	{
		IGraphicsState2 state = image.GetFormat();
		float val = state.GetLeft();
		// Modes 1 and 3 take x from the translation; any other mode keeps the state's left value.
		if (mode == 1 || mode == 3) {
			PointF translation = state.GetTranslation();
			val = translation.X;
		}
		PointF translation2 = state.GetTranslation();
		float num = translation2.Y;
		if (image.GetAlignment() == 3 && state.GetClip().IsActive()) {
			PointF translation3 = state.GetTranslation();
			val = translation3.X;
			// Here the 50 is added to the current point's y, not to the translation's y.
			num = state.GetCurrentPoint().Y + 50f;
		}
		image.SetOrigin(new PointF(val, num));
	}
	public static void PlaceRotatedValue(IImageData image)
	{
		PointF origin = image.GetOrigin();
		float x = origin.X;
		float y = image.GetOrigin().Y;
		int rotation = image.GetFormat().GetRotation();
		if (rotation == 90) {
			y -= image.GetBaselineOffset() * image.GetScale();
		} else if (rotation == 180) {
			y += 2f * image.GetLineHeight() * image.GetScale();
		} else if (rotation == 270) {
			y += 3f * image.GetBaselineOffset() * image.GetScale();
		}
		image.SetOrigin(new PointF(x, y));
	}
}
