/*
 * Paints a face: an ellipse over the shape rectangle, two eye ellipses, a mouth drawn as a smile
 * arc, a frown arc or a straight line, then the text area inscribed in the face. Drawing happens
 * between saving and restoring the canvas state, and the brushes, path and pen are disposed after
 * the restore.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcLabelRenderer : ShapeBase
{
	internal ArcLabelRenderer(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, (ShapeObject)options)
	{
	}

	internal override void Draw()
	{
		GraphicsState state = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// The face starts at the shape origin, while the eyes and mouth are placed from the
		// context's left and top plus offset.
		RectangleF faceRect = new RectangleF(originX, originY, RenderContext2.GetRectangle().Width, RenderContext2.GetRectangle().Height);
		GraphicsPath facePath = new GraphicsPath();
		facePath.AddRectangle(faceRect);
		Brush faceBrush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), facePath);
		LinePen outlinePen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		GraphicsCanvas.FillEllipse(faceBrush, faceRect);
		GraphicsCanvas.DrawEllipse(outlinePen, faceRect);
		Brush eyeBrush = ShapeGeometry.ApplyColorTransform(faceBrush, new GlowEffect2());

		float leftEyeX = RenderContext2.GetLeft() + RenderContext2.GetRectangle().Width * 0.3f + offset;
		float rightEyeX = RenderContext2.GetLeft() + RenderContext2.GetRectangle().Width * 0.6f + offset;
		float eyeY = RenderContext2.GetTop() + RenderContext2.GetRectangle().Height * 0.3f + offset;
		float eyeWidth = RenderContext2.GetRectangle().Width * 0.1f;
		float eyeHeight = RenderContext2.GetRectangle().Height * 0.1f;
		GraphicsCanvas.FillEllipse(eyeBrush, leftEyeX, eyeY, eyeWidth, eyeHeight);
		GraphicsCanvas.DrawEllipse(outlinePen, leftEyeX, eyeY, eyeWidth, eyeHeight);
		GraphicsCanvas.FillEllipse(eyeBrush, rightEyeX, eyeY, eyeWidth, eyeHeight);
		GraphicsCanvas.DrawEllipse(outlinePen, rightEyeX, eyeY, eyeWidth, eyeHeight);

		// The mouth box is relative to the shape's left and top. For a 90 by 100 shape it starts
		// at 20,70 and is 50 wide and 10 high.
		float mouthLeft = 2f * RenderContext2.GetRectangle().Width / 9f;
		float mouthTop = 7f * RenderContext2.GetRectangle().Height / 10f;
		float mouthWidth = 5f * RenderContext2.GetRectangle().Width / 9f;
		float mouthHeight = RenderContext2.GetRectangle().Height / 10f;
		float curve;
		float radius = 0f;
		float halfSweep = 0f;
		if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().Adjustments.Count > 0)
		{
			// The first adjustment gives the bend in units of 1/10000 of the mouth height and may
			// be negative. Without one, the bend is half the mouth height.
			curve = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[0]) / 10000f * mouthHeight;
		}
		else
		{
			curve = 0.5f * mouthHeight;
		}
		float depth = Math.Abs(curve);
		if (depth != 0f)
		{
			// This is the radius of a circle whose arc over the mouth width rises 2*depth. It is
			// never below mouthWidth/2, so the Asin argument stays in range. Width 50 and depth 5
			// give 2900/80 = 36.25 and a halfSweep of about 43.6 degrees.
			radius = (16f * depth * depth + mouthWidth * mouthWidth) / 16f / depth;
			halfSweep = Convert.ToSingle(180.0 * Math.Asin(mouthWidth / 2f / radius) / Math.PI);
		}
		// A negative bend draws the circle's top from 270 degrees and a positive bend its bottom
		// from 90 degrees. Each spans from the mouth centre minus depth to the centre plus depth,
		// and zero draws a level line.
		if (curve < 0f)
		{
			GraphicsCanvas.DrawArc(outlinePen, mouthLeft + mouthWidth / 2f - radius + offset + RenderContext2.GetLeft(), mouthTop + mouthHeight / 2f - depth + offset + RenderContext2.GetTop(), 2f * radius, 2f * radius, 270f - halfSweep, 2f * halfSweep);
		}
		else if (curve > 0f)
		{
			GraphicsCanvas.DrawArc(outlinePen, mouthLeft + mouthWidth / 2f - radius + offset + RenderContext2.GetLeft(), mouthTop + mouthHeight / 2f + depth - 2f * radius + offset + RenderContext2.GetTop(), 2f * radius, 2f * radius, 90f - halfSweep, 2f * halfSweep);
		}
		else
		{
			GraphicsCanvas.DrawLine(outlinePen, mouthLeft + offset + RenderContext2.GetLeft(), mouthTop + mouthHeight / 2f + offset + RenderContext2.GetTop(), mouthLeft + mouthWidth + offset + RenderContext2.GetLeft(), mouthTop + mouthHeight / 2f + offset + RenderContext2.GetTop());
		}
		RectangleF textRect = CellShapeRenderer.GetInscribedRect(faceRect);
		DrawTextArea(textRect);
		GraphicsCanvas.RestoreState(state);
		eyeBrush.Dispose();
		faceBrush.Dispose();
		facePath.Dispose();
		((object)outlinePen as IDisposable)?.Dispose();
	}
}
