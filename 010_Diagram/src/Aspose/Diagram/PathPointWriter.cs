/*
 * Visits path segments and appends them to a MaskEncoder as path text, starting each figure with a
 * move and closing it when the figure is closed.
 */
using System;
using System.Drawing;

#pragma warning disable
namespace Aspose.Diagram
{
	internal sealed class PathPointWriter : NodeVisitor
	{
		private readonly MaskEncoder pathData;

		/// <summary>
		/// True from a figure's start until its first point is written; it decides whether the next
		/// point becomes a move or a line.
		/// </summary>
		private bool atFigureStart = false;

		public PathPointWriter(MaskEncoder svgPathData)
		{
			pathData = svgPathData;
		}

		public override void OnBeginFigure(GeometryPath geomByteOrderEntry)
		{
			atFigureStart = true;
		}

		public override void OnEndFigure(GeometryPath geomByteOrderEntry)
		{
			// A figure with no written points is not closed, because atFigureStart is still true.
			if (!atFigureStart && geomByteOrderEntry.Closed())
			{
				pathData.mbx(StringTable.GetString2(-231342167));
			}
		}

		public override void Visit(PointPath lineToEntry)
		{
			if (lineToEntry.GetPoints().Count <= 0)
			{
				return;
			}
			// At figure start the first point becomes a move and the rest become lines: points A,
			// B, C give move A, line B, line C. Otherwise every point, the first included, becomes
			// a line.
			for (int i = 0; i < lineToEntry.GetPoints().Count; i++)
			{
				if (atFigureStart)
				{
					WriteMoveTo((PointF)lineToEntry.GetPoints()[0]);
					atFigureStart = false;
				}
				else
				{
					WriteLineTo((PointF)lineToEntry.GetPoints()[i]);
				}
			}
		}

		public override void Visit(BezierSegment2 nurbsToEntry)
		{
			if (atFigureStart)
			{
				// Bezier points are scaled by 72. The start point becomes a move or a line like
				// other points, and the three remaining points form one curve.
				WriteMoveTo(new PointF(nurbsToEntry.gmr().quj().X * 72.0f, nurbsToEntry.gmr().quj().Y * 72.0f));
				atFigureStart = false;
			}
			else
			{
				WriteLineTo(new PointF(nurbsToEntry.gmr().quj().X * 72.0f, nurbsToEntry.gmr().quj().Y * 72.0f));
			}
			PointF[] array = new PointF[3];
			array[0] = new PointF(nurbsToEntry.gmr().quk().X * 72f, nurbsToEntry.gmr().quk().Y * 72f);
			array[1] = new PointF(nurbsToEntry.gmr().qul().X * 72f, nurbsToEntry.gmr().qul().Y * 72f);
			array[2] = new PointF(nurbsToEntry.gmr().qum().X * 72f, nurbsToEntry.gmr().qum().Y * 72f);
			WriteCurveTo(array);
		}

		private void WriteMoveTo(PointF pointF_0)
		{
			pathData.mbv(pointF_0);
			pathData.mbv(StringTable.GetString2(-231352779));
		}

		private void WriteLineTo(PointF pointF_0)
		{
			// The count from NumberFormatter.jds is reset to 1 above 30; the point is divided by
			// it and written that many times, so a count of 2 for (10, 4) writes 5 and 2 twice.
			int num = NumberFormatter.jds(pointF_0.X, pointF_0.Y);
			if (num > 30)
			{
				num = 1;
			}
			string text = NumberFormatter.jdt(pointF_0.X / (float)num);
			string text2 = NumberFormatter.jdt(pointF_0.Y / (float)num);
			for (int i = 0; i < num; i++)
			{
				pathData.mbx(text);
				pathData.mbx(text2);
				pathData.mbv(StringTable.GetString2(-231342175));
			}
		}

		private void WriteCurveTo(PointF[] pointF_0)
		{
			// A separator goes between points but not after the last one, and one terminator
			// follows.
			for (int i = 0; i < pointF_0.Length; i++)
			{
				pathData.mbv(pointF_0[i]);
				if (i < pointF_0.Length - 1)
				{
					pathData.mbv(StringTable.GetString2(-231421870));
				}
			}
			pathData.mbv(StringTable.GetString2(-231342150));
		}
	}
}
