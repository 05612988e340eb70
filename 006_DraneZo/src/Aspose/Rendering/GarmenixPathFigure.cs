using System;
using System.Collections.Generic;
using System.Drawing;

namespace Aspose.Rendering
{
	/// <summary>
	/// Represents a path figure
	/// </summary>
	[Serializable]
	internal sealed class GarmenixPathFigure : GarmenixCompositeNode
	{
		#region private fields
		/// <summary>
		/// Determines whether figure is closed
		/// </summary>
		private bool mIsClosed;
		#endregion

		/// <summary>
		/// Initializes a new instance of the GarmenixPathFigure class
		/// </summary>
		public GarmenixPathFigure()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets value determining whether figure is closed
		/// </summary>
		public bool IsClosed
		{
			get
			{
				return this.mIsClosed;
			}
			set
			{
				this.mIsClosed = value;
			}
		}

		/// <summary>
		/// Visits self
		/// </summary>
		/// <param name="renderer">the renderer</param>
		public override void Accept(GarmenixRendererBase renderer)
		{
			// The end call is not protected by try or finally, so an exception from a segment
			// leaves the path open.
			renderer.BeginPath(this);
			base.Accept(renderer);
			renderer.EndPath(this);
		}

		/// <summary>
		/// Builds one polyline segment holding all points; closing is recorded on the figure, not
		/// by repeating the first point.
		/// </summary>
		public static GarmenixPathFigure CreateFigure(PointF[] points, bool closed)
		{
			GarmenixPathFigure figure = new GarmenixPathFigure();
			figure.IsClosed = closed;
			figure.AddPolyline(points);
			return figure;
		}

		/// <summary>
		/// IsClosed stays false, so this gives an open two-point line.
		/// </summary>
		public static GarmenixPathFigure CreateFigure(PointF start, PointF end)
		{
			GarmenixPathFigure figure = new GarmenixPathFigure();
			figure.AddLine(start, end);
			return figure;
		}

		public static GarmenixPathFigure CreateFigure(RectangleF rect)
		{
			GarmenixPathFigure figure = new GarmenixPathFigure();
			figure.IsClosed = true;
			// Only four corners are added; the closing edge comes from IsClosed being true.
			figure.AddRectangle(rect);
			return figure;
		}

		/// <summary>
		/// Treats the points as a cubic Bezier chain and always leaves the figure open.
		/// </summary>
		public static GarmenixPathFigure CreateFigure(PointF[] points)
		{
			GarmenixPathFigure figure = new GarmenixPathFigure();
			figure.IsClosed = false;
			figure.AddBezier(points);
			return figure;
		}

		/// <summary>
		/// Adds polyline segment
		/// </summary>
		/// <param name="points">polyline points</param>
		public void AddPolyline(PointF[] points)
		{
			GarmenixPolyLineSegment item = new GarmenixPolyLineSegment(points);
			this.Add(item);
		}

		/// <summary>
		/// Adds line
		/// </summary>
		/// <param name="start">start location</param>
		/// <param name="end">end location</param>
		public void AddLine(PointF start, PointF end)
		{
			GarmenixPolyLineSegment segment = new GarmenixPolyLineSegment();
			segment.Points.Add(start);
			segment.Points.Add(end);
			this.Add(segment);
		}

		/// <summary>
		/// Adds rectangle
		/// </summary>
		/// <param name="rect">rectangle</param>
		public void AddRectangle(System.Drawing.RectangleF rect)
		{
			GarmenixPolyLineSegment segment = new GarmenixPolyLineSegment();
			segment.Points.Add(new PointF(rect.Left, rect.Top));
			segment.Points.Add(new PointF(rect.Right, rect.Top));
			segment.Points.Add(new PointF(rect.Right, rect.Bottom));
			segment.Points.Add(new PointF(rect.Left, rect.Bottom));
			this.Add(segment);
		}

		/// <summary>
		/// Adds bezier
		/// </summary>
		/// <param name="points">points</param>
		public void AddBezier(PointF[] points)
		{
			// Each segment shares its end point with the next one's start, so n points give (n -
			// 1) / 3 segments; with 7 points that is indices 0-3 and 3-6. Leftover points that do
			// not fill a full segment are ignored.
			for (int i = points.Length, j = 0; j < (i - 3); j += 3)
			{
				Add(new GarmenixBezierSegment(points[j], points[(j + 1)], points[(j + 2)], points[(j + 3)]));
			}
		}

		/// <summary>
		/// Adds beziers.
		/// </summary>
		/// <param name="curve">The curve.</param>
		public void AddBeziers(DcnCurve curve)
		{
			BezierSegment[] segmentarray = curve.ToBezierSegments();
			foreach (BezierSegment item in segmentarray)
			{
				GarmenixBezierSegment segment = new GarmenixBezierSegment(item);
				this.Add(segment);
			}
		}

		/// <summary>
		/// Adds beziers.
		/// </summary>
		/// <param name="curve">The curve.</param>
		/// <param name="precision">The precision.</param>
		public void AddBeziers(DcnCurve curve, float precision)
		{
			BezierSegment[] segmentarray = curve.ToBezierSegmentsBackShift(precision);
			foreach (BezierSegment item in segmentarray)
			{
				GarmenixBezierSegment segment = new GarmenixBezierSegment(item);
				this.Add(segment);
			}
		}

		/// <summary>
		/// Transforms all segments
		/// </summary>
		/// <param name="matrix">the transformation matrix</param>
		public void Transform(DcnMatrix matrix)
		{
			for (int i = 0; i < this.Count; i++)
			{
				// Every child must implement ITransformable, otherwise the cast throws.
				ITransformable segment = (ITransformable)this[i];
				segment.Transform(matrix);
			}
		}

		/// <summary>
		/// Clones the figure
		/// </summary>
		/// <returns>path figure cloned</returns>
		public GarmenixPathFigure Clone()
		{
			GarmenixPathFigure newFigure = new GarmenixPathFigure();
			newFigure.IsClosed = this.IsClosed;
			for (int i = 0; i < this.Count; i++)
			{
				// Every child must derive from AbstractGarmenixSegment, otherwise the cast throws.
				AbstractGarmenixSegment segment = (AbstractGarmenixSegment)this[i];
				newFigure.Add(segment.Clone());
			}
			return newFigure;
		}

		/// <summary>
		/// Removes redundant points. Works with polyline segments, not bezier segments.
		/// </summary>
		/// <param name="digits">Round precision.</param>
		public bool RemoveRedundantPoints(int digits)
		{
			{
				// An empty figure, or one containing any non-polyline segment, is left unchanged
				// and false is returned.
				if (Count == 0)
				{
					return false;
				}

				for (int counter = 0; counter < Count; counter++)
				{
					if (!(this[counter] is GarmenixPolyLineSegment))
					{
						return false;
					}
				}

				List<PointF> pointList = new List<PointF>();
				PointF oldPt = PointF.Empty;
				for (int i = 0; i < Count; i++)
				{
					GarmenixPolyLineSegment segment = this[i] as GarmenixPolyLineSegment;
					{
						for (int j = 0; j < segment.Points.Count; j++)
						{
							PointF pt = segment.Points[j];
							// The first point is always kept; each later point is compared with
							// the last kept point, not the previous input point.
							if (pointList.Count > 0)
							{
							    // Differences are rounded to the given number of digits; with
							    // digits 2, a step of 0.004 rounds to 0 and the point is dropped.
							    float tmpx = (float) Math.Round((double) (pt.X - oldPt.X), digits);
                                float tmpy = (float) Math.Round((double) (pt.Y - oldPt.Y), digits);
								if (tmpx.Equals(0) && tmpy.Equals(0))
								{	
									continue;
								}
							}

							pointList.Add(pt);
							oldPt = pt;
						}
					}
				}

				// All segments are merged into a single polyline, so the boundaries between the
				// original segments are lost.
				base.Clear();
				GarmenixPolyLineSegment segment_1 = new GarmenixPolyLineSegment(pointList);
				Add(segment_1);

				return true;
			}
		}
	}
}
