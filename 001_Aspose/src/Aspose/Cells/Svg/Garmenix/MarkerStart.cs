/*
 * Positions a start marker by transforming the first matrix to the path's first point, rotated by
 * the given angle or, with auto orientation, along the first segment, then scaled and shifted by
 * the reference offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class MarkerStart : SvgMarker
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
			PointF first = points[0];
			PointF next = points[1];

			if (isOrientAuto)
			{
				float dx = next.X - first.X;
				float dy = next.Y - first.Y;
				angle = (float)(Math.Atan2(dy, dx) * 180.0 / Math.PI);
			}

			matrix.Translate(first.X, first.Y);
			matrix.Rotate(angle);
			matrix.Scale(scale, scale);
			matrix.Translate(refX, refY);
		}

		protected override string GetMarkerName()
		{
			return "marker-start";
		}
	}
}
