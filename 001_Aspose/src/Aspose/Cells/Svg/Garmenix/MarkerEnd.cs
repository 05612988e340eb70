/*
 * Positions an end marker by transforming the first matrix to the path's last point, rotated by
 * the given angle or, with auto orientation, along the last segment, then scaled and shifted by
 * the reference offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class MarkerEnd : SvgMarker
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
			Matrix matrix = matrices[0];
			PointF end = points[points.Length - 1];
			PointF prev = points[points.Length - 2];

			if (isOrientAuto)
			{
				float dx = end.X - prev.X;
				float dy = end.Y - prev.Y;
				angle = (float)(Math.Atan2(dy, dx) * 180.0 / Math.PI);
			}

			matrix.Translate(end.X, end.Y);
			matrix.Rotate(angle);
			matrix.Scale(scale, scale);
			matrix.Translate(refX, refY);
		}

		protected override string GetMarkerName()
		{
			return "marker-end";
		}
	}
}
