/*
 * Sets up a renderer for one textured rectangle placed in a 3-D scene. The shape bounds are mapped
 * into centred coordinates where the larger scene side spans -1 to 1. The quad is pushed back by
 * the scaled depth, texture corners are attached, and the format's three rotations are applied.
 */
using System.Drawing;

internal sealed class ThreeDShapeGeometry : SceneRenderer
{
	public ThreeDShapeGeometry(RectangleF bounds, RectangleF sceneBounds, Bitmap texture, Aspose.Cells.Drawing.ThreeDFormat format)
	{
		// Pixel sizes are rounded to nearest by adding 0.5 before truncation.
		width = (int)(bounds.Width + 0.5);
		height = (int)(bounds.Height + 0.5);
		agdq(texture);
		double size = global::System.Math.Max(sceneBounds.Width, sceneBounds.Height);
		// ceww is converted by EmuToPixelsScaled, then divided by size so the depth uses the same
		// normalized scale.
		double depth = (double)(float)UnitConverter3.EmuToPixelsScaled(format.ceww()) / size;
		agdo = new TriangleInterpolator[2];
		// Example: a 200 by 100 scene at the origin gives size 200. Bounds X 50 and width 100 give
		// left -0.5 and right 0.5. Y 25 and height 50 give top -0.25 and bottom 0.25, because the
		// short side is padded by 50.
		double right = (double)(bounds.X - sceneBounds.X + bounds.Width - size / 2.0 + (size - (double)sceneBounds.Width) / 2.0) / (size / 2.0);
		double left = (double)(bounds.X - sceneBounds.X - size / 2.0 + (size - (double)sceneBounds.Width) / 2.0) / (size / 2.0);
		double bottom = (double)(bounds.Y - sceneBounds.Y + bounds.Height - size / 2.0 + (size - (double)sceneBounds.Height) / 2.0) / (size / 2.0);
		double top = (double)(bounds.Y - sceneBounds.Y - size / 2.0 + (size - (double)sceneBounds.Height) / 2.0) / (size / 2.0);
		double z = 0.0 - depth;
		SpacePoint[] corners = new SpacePoint[4]
		{
			new SpacePoint(left, bottom, z),
			new SpacePoint(right, bottom, z),
			new SpacePoint(right, top, z),
			new SpacePoint(left, top, z)
		};
		int index = 0;
		agdq(ref index, new TextureQuad(corners[0], 0.0, 0.0), new TextureQuad(corners[1], 1.0, 0.0), new TextureQuad(corners[2], 1.0, 1.0), new TextureQuad(corners[3], 0.0, 1.0));
		agdq(format.RotationX, format.RotationY, format.RotationZ);
	}
}
