using System;
using System.Drawing;
using System.Collections;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// A figure in <see cref="GraphicsPath"/>
	/// </summary>
	internal class GraphicPathFigure
	{
		/// <summary>
		/// all points of the figure
		/// </summary>
		private readonly ArrayList mPoints;

		/// <summary>
		/// Related point types of <see cref=" mPoints"/>.
		/// </summary>
		private readonly ArrayList mPointTypes;

		/// <summary>
		/// The figure whether or not be set with closed.
		/// </summary>
		private bool mClosed = false;

		internal GraphicPathFigure()
		{
			// The two lists are kept parallel. Add appends to both, so point i has type i.
			mPoints = new ArrayList();
			mPointTypes = new ArrayList();
		}

		internal bool Closed
		{
			get { return mClosed; }
			set { mClosed = value; }
		}

		/// <summary>
		/// Return all point draw types.
		/// </summary>
		internal PathPointType[] GetTypes()
		{
            // CopyTo into a typed array works because Add stores only PathPointType values.
            PathPointType[] types = new PathPointType[mPointTypes.Count];
			mPointTypes.CopyTo(types);

			return types;
		}

		/// <summary>
		/// Returns all path point.
		/// </summary>
		internal PointF[] GetPoints()
		{
			PointF[] points = new PointF[mPoints.Count];
			mPoints.CopyTo(points);

			return points;
		}

		/// <summary>
		/// add point of GraphicPath
		/// </summary>
		internal void Add(PointF point, PathPointType drawType)
		{
			mPoints.Add(point);
			mPointTypes.Add(drawType);
		}
	}
}
