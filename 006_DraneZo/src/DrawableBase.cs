/*
 * Base for pattern entries; each holds a font cache and a pen renderer and keeps the session's
 * graphics matrix as it was at construction. The static Create turns a brush into an entry.
 * Texture and hatch brushes are wrapped directly. Linear and path gradients are painted into a
 * bitmap, wrapped in an ImageFill2 whose transform maps the bitmap back onto the gradient's area,
 * and registered through the code generator's GetOrCreateEntry. WriteTransform writes either a
 * fixed pixel-to-point scale or the subclass transform with the kept matrix appended.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal abstract class DrawableBase : EntryWriter {
	protected FontCache7 Context;

	protected PenRenderer Renderer;

	private readonly TransformMatrix4 baseTransform;

	internal DrawableBase(GenerationContext context)
		: base(context) {
		Context = new FontCache7(context);
		Renderer = new PenRenderer(this.context, Context, this);
		// This cloned session matrix is appended to the subclass transform in WriteTransform.
		baseTransform = this.context.GetSession().GetGraphicsState().GetMatrix().Clone();
	}

	internal override void OnBeforeWrite(ContentWriter3 writer) {
		writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580246035));
		writer.WriteNamedInt(StringDecoder2.GetString(1580246048), GetSortIndex());
	}

	internal static DrawableBase Create(ScaledSource baseBrush, GenerationContext context, TransformMatrix4 matrix) {
		switch (baseBrush.GetSource()) {
		case BrushKind.Texture:
			return new ScaledImageNode(context, (ImageFill2)baseBrush);
		case BrushKind.Hatch:
			return new ScaledImageNode(context, (HatchFill)baseBrush);
		case BrushKind.LinearGradient: {
			LinearGradientSource gradient = (LinearGradientSource)baseBrush;
			RectangleF bounds = gradient.GetRectangle();
			TransformMatrix4 gradientTransform = gradient.GetTransform();
			RectangleF imageRect;
			float scaleX;
			float scaleY;
			// 262144 is 512 × 512, which caps the bitmap's pixel area; for example, 1024 × 1024
			// bounds give scale sqrt(262144 / 1048576) = 0.5 and a 512 × 512 image.
			if (bounds.Width * bounds.Height > 262144f) {
				float scale = (float)Math.Sqrt(262144f / bounds.Width / bounds.Height);
				scaleX = scale;
				scaleY = scale;
				imageRect = new RectangleF((float)Math.Floor(bounds.X * scaleX), (float)Math.Floor(bounds.Y * scaleY), (float)Math.Ceiling(bounds.Width * scaleX), (float)Math.Ceiling(bounds.Height * scaleY));
			}
			else {
				imageRect = new RectangleF((float)Math.Floor(bounds.X), (float)Math.Floor(bounds.Y), (float)Math.Ceiling(bounds.Width), (float)Math.Ceiling(bounds.Height));
				scaleX = 1f;
				scaleY = 1f;
				double angle = gradient.GetAngle();
				// Angles that are not multiples of 90 are set to 0 while the probe brush is built;
				// the original angle is put back after the probe is disposed.
				if (gradient.GetAngle() % 90d != 0d) {
					gradient.SetAngle(0d);
				}
				using (LinearGradientBrush probe = (LinearGradientBrush)BrushFactory.CreateBrush(gradient, true)) {
					PointF[] points = new PointF[] { new PointF(imageRect.Left, imageRect.Top), new PointF(imageRect.Right, imageRect.Top) };
					double originalLength = Distance(points[0], points[1]);
					probe.Transform.TransformPoints(points);
					double transformedLength = Distance(points[0], points[1]);
					// The probe measures how far the brush's own transform stretches the image's
					// top edge; if a 100-wide edge becomes 150, the image widens to 150 and scaleX
					// becomes 100 / 150.
					if (originalLength < transformedLength) {
						imageRect = new RectangleF((float)Math.Floor(bounds.X), (float)Math.Floor(bounds.Y), (float)Math.Ceiling(transformedLength), (float)Math.Ceiling(bounds.Height));
						scaleX = bounds.Width / imageRect.Width;
					}
				}
				gradient.SetAngle(angle);
			}
			// The caller's gradient is changed so the brush fills the image rectangle; its
			// rectangle and transform are restored before returning, so the caller sees it
			// unchanged.
			gradient.SetRectangle(imageRect);
			ManagedImage image = new ManagedImage((int)imageRect.Width, (int)imageRect.Height);
			using (GraphicsContext2 graphics = new GraphicsContext2(image))
			using (LinearGradientBrush brush = (LinearGradientBrush)BrushFactory.CreateBrush(gradient, true)) {
				// The brush transform is saved and then cleared, so the fill paints the image
				// untransformed; the saved transform goes onto the fill instead.
				TransformMatrix4 transform = MatrixConverter.FromMatrix(brush.Transform);
				brush.Transform = new Matrix();
				graphics.GetGraphics().FillRectangle(brush, 0, 0, image.GetWidth(), image.GetHeight());
				ImageFill2 fill = new ImageFill2(image.GetBitmap());
				fill.SetImageFormat(ImageFormat.Png);
				// These appended steps add the image origin, undo the downscale and subtract the
				// bounds origin, in that order.
				transform.Translate(imageRect.X, imageRect.Y, MatrixOrder.Append);
				transform.Scale(1f / scaleX, 1f / scaleY, MatrixOrder.Append);
				transform.Translate(-bounds.X, -bounds.Y, MatrixOrder.Append);
				fill.SetTransform(transform);
				gradient.SetTransform(gradientTransform);
				gradient.SetRectangle(bounds);
				// No matrix is passed for linear gradients; the path-gradient branch passes the
				// caller's matrix.
				return context.GetCodeGen().GetOrCreateEntry(fill, null);
			}
		}
		case BrushKind.PathGradient: {
			PathGradientSource gradient = (PathGradientSource)baseBrush;
			PathRecorder3 recorder = new PathRecorder3();
			gradient.GetShape().Accept(recorder);
			RectangleF bounds = recorder.GetPath().GetBounds();
			// Bounds that round to zero width or height throw SourceWrapper, since the bitmap
			// below needs at least one pixel on each side.
			if (Math.Round(bounds.Width) == 0d || Math.Round(bounds.Height) == 0d) {
				throw new SourceWrapper(baseBrush);
			}
			Bitmap bitmap = new Bitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height));
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (PathGradientBrush brush = (PathGradientBrush)BrushFactory.CreateBrush(gradient, true)) {
				TransformMatrix4 transform = gradient.GetTransform().Clone();
				brush.Transform = new Matrix();
				// Shifting by the negative bounds origin places the filled bounds at the bitmap's
				// top-left corner.
				graphics.TranslateTransform(-bounds.X, -bounds.Y);
				graphics.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height);
				ImageFill2 fill = new ImageFill2(bitmap);
				fill.SetImageFormat(ImageFormat.Png);
				// The clone of the gradient transform is translated back by the bounds origin, and
				// the brush's wrap mode is carried onto the fill.
				transform.Translate(bounds.X, bounds.Y);
				fill.SetTransform(transform);
				fill.SetWrapMode(brush.WrapMode);
				return context.GetCodeGen().GetOrCreateEntry(fill, matrix);
			}
		}
		default:
			throw new NotSupportedException(StringDecoder2.GetString(1580335273));
		}
	}

	protected void WriteTransform(ContentWriter3 fillStyle) {
		TransformMatrix4 matrix;
		// With no subclass transform, the matrix is only a uniform scale of PixelsToPoints(1) and
		// the kept session matrix is not applied.
		if (GetTransform() == null) {
			float scale = (float)UnitConversion.PixelsToPoints(1d);
			matrix = new TransformMatrix4(scale, 0f, 0f, scale, 0f, 0f);
		}
		else {
			matrix = GetTransform().Clone();
			matrix.Multiply(baseTransform, MatrixOrder.Append);
		}
		fillStyle.WriteNamedMatrix(StringDecoder2.GetString(1580293036), matrix);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override FontType GetKeyType() {
		return FontType.Pattern;
	}

	protected abstract int GetSortIndex();

	protected abstract TransformMatrix4 GetTransform();

	protected TransformMatrix4 GetBaseTransform() {
		return baseTransform;
	}

	/// <summary>
	/// Euclidean distance between two points, used to compare edge lengths before and after the
	/// probe transform.
	/// </summary>
	private static double Distance(PointF first, PointF second) {
		double dx = first.X - second.X;
		double dy = first.Y - second.Y;
		return Math.Sqrt(dx * dx + dy * dy);
	}
}
