/*
 * Extends the GDI+ CustomLineCap so the fill and stroke paths it was built from stay readable and
 * can be reused to rebuild a copy. Shorter constructors chain down to the full one with a Flat
 * base cap and an inset of 0.
 */
using System.Drawing.Drawing2D;
using GDIMatrixOrder = System.Drawing.Drawing2D.MatrixOrder;
using System.Drawing.Imaging;
using GDIPixelFormat = System.Drawing.Imaging.PixelFormat;
using GDIMatrix = System.Drawing.Drawing2D.Matrix;
using GDIRectangleF = System.Drawing.RectangleF;
using GDIPointF = System.Drawing.PointF;
using Aspose.Cells.Drawings;
using Aspose.Cells.Drawing;
using Aspose.Cells.Utility;
using CodeArts;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

namespace Aspose.Cells.Internal.Rendering
{
	internal class GarmenixCustomLineCap : CustomLineCap
	{
		/// <summary>
		/// Holds the same reference the caller passed in, or null when none was given.
		/// </summary>
		private GraphicsPath mFillPath = null;
		private GraphicsPath mStrokePath = null;

		public GarmenixCustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath, LineCap baseCap, float baseInset) : base(fillPath, strokePath, baseCap, baseInset)
		{
			if(fillPath != null)
			{
				mFillPath = fillPath;
			}
			if(strokePath != null)
			{
				mStrokePath = strokePath;
			}
		}

		public GarmenixCustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath, LineCap baseCap) : this(fillPath, strokePath, baseCap, 0)
		{
		}

		public GarmenixCustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath) : this(fillPath, strokePath, LineCap.Flat)
		{
		}

		/// <summary>
		/// Rebuilds the cap from the stored path references, so the clone shares those path objects
		/// with the original, then copies the stroke join and the start and end stroke caps.
		/// </summary>
		public override object Clone()
		{
			GarmenixCustomLineCap clone = new GarmenixCustomLineCap(mFillPath, mStrokePath, this.BaseCap, this.BaseInset);

			clone.StrokeJoin = this.StrokeJoin;
			LineCap startCap;
			LineCap endCap;
			
			this.GetStrokeCaps(out startCap, out endCap);

			clone.SetStrokeCaps(startCap, endCap);

			return clone;
		}

		public GraphicsPath FillPath
		{
			get
			{
				return mFillPath;
			}
		}

		public GraphicsPath StrokePath
		{
			get
			{
				return mStrokePath;
			}
		}

		/// <summary>
		/// Only the base cap is released; the stored paths are not disposed here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}
	}
}
