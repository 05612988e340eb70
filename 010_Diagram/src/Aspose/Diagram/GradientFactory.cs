/*
 * Turns a path-gradient brush into concentric ring drawings. CreateFill hands the brush to
 * BuildFill. BuildFill takes the brush's colour blend, reverses its stops and picks a radius from
 * the larger side of the brush bounds after converting them from pixels to points. BuildStops then
 * walks each pair of neighbouring stops, interpolates the colour in small steps and adds one
 * stroked ring per step, scaled about the center. A null blend yields an empty drawing.
 */
using System;

namespace Aspose.Diagram
{
	internal sealed class GradientFactory
	{
		public GradientFactory()
		{}

		private static Drawing2 BuildFill(PathGradientBrushModel brush)
		{
			int i;

			Drawing2 result = new Drawing2();
			System.Drawing.Drawing2D.ColorBlend blend = BrushConverter.BuildColorBlend(brush, true);

			if (blend != null)
			{
				System.Drawing.RectangleF bounds = brush.GetBounds();
				System.Drawing.RectangleF pointBounds = new System.Drawing.RectangleF((float)UnitConverter2.PixelsToPoints(bounds.X), (float)UnitConverter2.PixelsToPoints(bounds.Y), (float)UnitConverter2.PixelsToPoints(bounds.Width), (float)UnitConverter2.PixelsToPoints(bounds.Height));
				int count = blend.Colors.Length;
				System.Drawing.Color[] colors = new System.Drawing.Color[count];
				float[] positions = new float[count];
				for (i = 0; i < count; i += 1)
				{
					// Reversing keeps the positions ascending. Positions [0, 0.4, 1] with colours
					// [A, B, C] become positions [0, 0.6, 1] with colours [C, B, A].
					int sourceIndex = count - 1 - i;
					colors[i] = blend.Colors[sourceIndex];
					float position = blend.Positions[sourceIndex];
					positions[i] = 1f - position;
				}

				System.Drawing.PointF center = brush.GetCenter();
				float radius;
				// The radius is the larger side times 72 over 2. Bounds of 10 by 20 points give 20
				// * 72 / 2 = 720.
				if (pointBounds.Width < pointBounds.Height)
				{
					radius = pointBounds.Height * 72f / 2f;
				}
				else
				{
					radius = pointBounds.Width * 72f / 2f;
				}
				result.Add2(BuildStops(center, radius, positions, colors, brush));
			}
			return result;
		}

		internal static Drawing2 CreateFill(PathGradientBrushModel brush)
		{
			return BuildFill(brush);
		}

		/// <summary>
		/// Holds each channel to 0..255 before Color.FromArgb, which throws on values outside that
		/// range. The loop in BuildStops can run offset just past span, which pushes the
		/// interpolation factor above 1.
		/// </summary>
		private static System.Drawing.Color ClampColor(int red, int green, int blue)
		{
			if (red < 0)
			{
				red = 0;
			}
			if (red > 255)
			{
				red = 255;
			}
			if (green < 0)
			{
				green = 0;
			}
			if (green > 255)
			{
				green = 255;
			}
			if (blue < 0)
			{
				blue = 0;
			}
			if (blue > 255)
			{
				blue = 255;
			}
			return System.Drawing.Color.FromArgb(red, green, blue);
		}

		internal static Drawing2 BuildStops(
			System.Drawing.PointF center,
			float radius,
			float[] positions,
			System.Drawing.Color[] colors,
			PathGradientBrushModel brush)
		{
			int index;

			Drawing2 ring;
			Drawing2 result = new Drawing2();

			// Any exception ends ring building, and the rings made so far are returned.
			try
			{
				// distance keeps growing across all stop pairs, so a ring's scale is its total
				// distance from the center divided by radius. The very first step, at distance 0,
				// draws no ring.
				double distance = 0;
				double minimumSpan = 30;

				for (index = 1; index < colors.Length; index += 1)
				{
					int endRed;
					int endGreen;
					int endBlue;
					int red;
					int green;
					int blue;
					ArgbColor stepColor;
					float scale;
					System.Drawing.Color endColor;
					System.Drawing.Color startColor = colors[index - 1];
					endColor = colors[index];
					// Equal neighbouring colours at the same position add no rings, so that pair
					// is skipped.
					if (startColor.Equals(endColor) && positions[index] == positions[index - 1])
					{
						continue;
					}

					int startRed = startColor.R;
					int startGreen = startColor.G;
					int startBlue = startColor.B;

					endRed = endColor.R;
					endGreen = endColor.G;
					endBlue = endColor.B;

					double span = (positions[index] - positions[index - 1]) * radius;
					// step is 1 unless span is under 30; then it is span / 30, so a short span
					// still gets about 30 rings. A span of 15 gives step 0.5, and the loop visits
					// offsets 0 to 15, which is 31 passes.
					double step = 1;
					if (span < minimumSpan)
					{
						step = span / minimumSpan;
					}
					double offset = 0;
					// The half-step margin lets the last offset reach span even with floating
					// rounding, so the end colour is drawn.
					while (offset < span + step / 2)
					{
						red = (int) (startRed + (endRed - startRed) * (offset / span));
						green = (int) (startGreen + (endGreen - startGreen) * (offset / span));
						blue = (int) (startBlue + (endBlue - startBlue) * (offset / span));

						System.Drawing.Color clamped = ClampColor(red, green, blue);
						stepColor = new ArgbColor(clamped.R, clamped.G, clamped.B);

						if (distance > 0)
						{
							scale = (float) (distance / radius);
							// The ring's matrix scales the stroke by scale as well, so dividing by
							// scale makes the drawn width about 1.5 steps.
							float lineWidth = (float) Math.Abs(step * 1.5 / scale);
							LineStyle2 line = new LineStyle2(stepColor, (float) lineWidth);

							ring = new Drawing2();
							// The translation center * (1 - scale) keeps the center fixed: x maps
							// to center + scale * (x - center).
							ring.Fill(new TransformMatrix(scale, 0f, 0f, scale, center.X * (1f - scale), center.Y * (1f - scale)));

							ShapeGeometry geometry = new ShapeGeometry(line);
							geometry = brush.GetColorBlend().Clone();
							geometry.SetOwner(line);
							ring.Add2(geometry);
							result.Add2(ring);

						}

						offset += step;
						distance += step;
					}
				}
			}
			catch (System.Exception)
			{}

			return result;
		}
	}
}
