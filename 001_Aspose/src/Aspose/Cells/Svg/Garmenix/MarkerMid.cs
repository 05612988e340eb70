/*
 * Places a marker on each interior vertex: PrepareCanvases adds canvases so there is one matrix
 * per interior vertex, and MoveToPoint transforms them in vertex order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class MarkerMid : SvgMarker
	{
		protected override void MoveToPoint(
			PointF[] points,
			float refX, float refY,
			List<Matrix> matrices,
			float markerWidth, float markerHeight,
			float angle,
			bool isOrientAuto,
			float scale)
		{
			int length = points.Length;
			int count = matrices.Count;
			// Interior vertices number Length - 2, e.g. three for a five-point path, with one
			// matrix each.
			int iteratorCount = length - 2;

			if (length < 3)
				return;

			if (count < iteratorCount)
				throw new ArgumentException(
					String.Format(
						"Invalid count of transform matrices. The count of transform matrices must be equal to {0}.",
						iteratorCount));

			float computedAngle = angle;

			for (int i = 1; i <= iteratorCount; i++)
			{
				Matrix matrix = matrices[i - 1];

				PointF prev = points[i - 1];
				PointF current = points[i];
				PointF next = points[i + 1];

				if (isOrientAuto)
				{
					float dx = next.X - current.X;
					float dy = next.Y - current.Y;

					float nextAngle = (float)(Math.Atan2(dy, dx) * 180.0 / Math.PI);

					dx = current.X - prev.X;
					dy = current.Y - prev.Y;

					computedAngle = (float)(Math.Atan2(dy, dx) * 180.0 / Math.PI);

					// Wrapping the turn into -180..180 keeps the bisector on the short side:
					// incoming 170° and outgoing -170° give diff 20 and a 180° marker, not 0°.
					float diff = nextAngle - computedAngle;
					if (diff > 180f)
						diff -= 360f;
					else if (diff < -180f)
						diff += 360f;

					computedAngle += 0.5f * diff;
				}

				// Matrix operations prepend, so a marker point is first shifted by refX, refY,
				// then scaled, rotated and moved onto the vertex.
				matrix.Translate(current.X, current.Y);
				matrix.Rotate(computedAngle);
				matrix.Scale(scale, scale);
				matrix.Translate(refX, refY);
			}
		}

		protected override void PrepareCanvases(Cells.Internal.Rendering.GarmenixCanvas canvas, PointF[] points, ref List<Cells.Internal.Rendering.GarmenixCanvas> markerCanvases, ref List<Matrix> transformMatrices)
		{
			// One canvas already exists, so Length - 3 more give Length - 2 in total.
			int vertexCount = points.Length - 3;

			// Fewer than 3 points have no mid vertex: drop the canvas AddMark made, so no marker is drawn.
			if (vertexCount < 0)
				markerCanvases.Clear();

			if (vertexCount <= 0)
				return;

			for (int i = 0; i < vertexCount; i++)
			{
				var c = new Cells.Internal.Rendering.GarmenixCanvas
				{
					RenderTransform = new Matrix()
				};

				markerCanvases.Add(c);
				transformMatrices.Add(c.RenderTransform);
				canvas.Add(c);
			}
		}

		protected override string GetMarkerName()
		{
			return "marker-mid";
		}
	}
}
