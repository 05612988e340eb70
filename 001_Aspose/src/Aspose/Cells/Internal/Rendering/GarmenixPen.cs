/*
 * Wraps a GDI+ Pen and forwards most of its settings to it, while keeping the brush and custom
 * caps as they were passed in. GetNative returns the wrapped pen for drawing calls. Clone gives
 * the copy its own pen and custom caps, and Dispose or Close releases the wrapped pen.
 */
using System;
using System.Drawing;
using GDIStringTrimming = System.Drawing.StringTrimming;
using System.Drawing.Drawing2D;
using CodeArts;
using System.Drawing.Text;

namespace Aspose.Cells.Internal.Rendering
{
	internal class GarmenixPen : System.ICloneable, IDisposable
	{
		private Pen mPen;

		/// <summary>
		/// Used only by Clone, which sets mPen right after; a pen built this way has no native pen
		/// until then.
		/// </summary>
		private GarmenixPen()
		{
		}

		public GarmenixPen(Color color) : this(color, 1)
		{
		}

		public GarmenixPen(Color color, float width)
		{
			mPen = new Pen(color, width);
		}

		public GarmenixPen(Brush brush) : this(brush, 1)
		{
		}

		/// <summary>
		/// A Garmenix brush is replaced by its native brush for the GDI+ pen, and the brush as
		/// passed is kept in OriginalBrush; the colour constructors leave OriginalBrush null.
		/// </summary>
		public GarmenixPen(Brush brush, float width)
		{
			Brush brushToUse = brush;
			if (brush is IGarmenixBrush)
			{
				brushToUse = ((IGarmenixBrush)brush).GetNative();
			}

			mPen = new Pen(brushToUse, width);
			OriginalBrush = brush;
		}

		internal Brush OriginalBrush
		{
			get
			{
				return m_OriginalBrush;
			}
			set
			{
				m_OriginalBrush = value;
			}
		}

		private Brush m_OriginalBrush;


		/// <summary>
		/// Returns the wrapped pen's brush, which for a Garmenix brush is the native one and not
		/// OriginalBrush.
		/// </summary>
		public Brush Brush
		{
			get
			{
				return mPen.Brush;
			}
		}

		public Color Color
		{
			get
			{
				return mPen.Color;
			}
		}

		public float[] CompoundArray
		{
			get
			{
				return mPen.CompoundArray;
			}
			set
			{
				mPen.CompoundArray = value;
			}
		}

		private CustomLineCap mCustomEndCap = null;
		private CustomLineCap mCustomStartCap = null;
		public CustomLineCap CustomEndCap
		{
			get
			{
				return mCustomEndCap;
			}
			// Keeps the object as given for the getter, passes it to the pen, and switches EndCap
			// to Custom so the cap is used.
			set
			{
				mCustomEndCap = value;
				mPen.CustomEndCap = value;

				if (mPen.EndCap != LineCap.Custom)
				{
					mPen.EndCap = LineCap.Custom;
				}
			}
		}

		public CustomLineCap CustomStartCap
		{
			get
			{
				return mCustomStartCap;
			}
			// Unlike CustomEndCap, this setter leaves StartCap as it is.
			set
			{
				mCustomStartCap = value;
				mPen.CustomStartCap = value;
			}
		}

		public DashCap DashCap
		{
			get
			{
				return mPen.DashCap;
			}
			set
			{
				mPen.DashCap = value;
			}
		}

		public float DashOffset
		{
			get
			{
				return mPen.DashOffset;
			}
			set
			{
				mPen.DashOffset = value;
			}
		}

		public float[] DashPattern
		{
			get
			{
				return mPen.DashPattern;
			}
			set
			{
				mPen.DashPattern = value;
			}
		}

		public DashStyle DashStyle
		{
			get
			{
				return mPen.DashStyle;
			}
			set
			{
				mPen.DashStyle = value;
			}
		}

		public LineCap EndCap
		{
			get
			{
				return mPen.EndCap;
			}
			set
			{
				mPen.EndCap = value;
			}
		}

		public LineJoin LineJoin
		{
			get
			{
				return mPen.LineJoin;
			}
			set
			{
				mPen.LineJoin = value;
			}
		}

		public float MiterLimit
		{
			get
			{
				return mPen.MiterLimit;
			}
			set
			{
				mPen.MiterLimit = value;
			}
		}

		public PenType PenType
		{
			get
			{
				return mPen.PenType;
			}
		}

		public LineCap StartCap
		{
			get
			{
				return mPen.StartCap;
			}
			set
			{
				mPen.StartCap = value;
			}
		}

		public Matrix Transform
		{
			get
			{
				return mPen.Transform;
			}
			set
			{
				mPen.Transform = value;
			}
		}

		public float Width
		{
			get
			{
				return mPen.Width;
			}
			set
			{
				mPen.Width = value;
			}
		}

		public void SetLineCap(LineCap startCap, LineCap endCap, DashCap dashCap)
		{
			mPen.SetLineCap(startCap, endCap, dashCap);
		}

		/// <summary>
		/// The native pen is cloned, the original brush reference is shared, and each custom cap
		/// that is set is cloned separately.
		/// </summary>
		public object Clone()
		{
			GarmenixPen clonedPen = new GarmenixPen();

			clonedPen.mPen = (Pen) mPen.Clone();
			clonedPen.m_OriginalBrush = m_OriginalBrush;

			if (mCustomStartCap != null)
			{
				clonedPen.mCustomStartCap = (CustomLineCap) mCustomStartCap.Clone();
			}
			if (mCustomEndCap != null)
			{
				clonedPen.mCustomEndCap = (CustomLineCap) mCustomEndCap.Clone();
			}

			return clonedPen;
		}

		/// <summary>
		/// Only the wrapped pen is disposed; the brush and caps are left to their owners.
		/// </summary>
		private void Dispose(bool disposing)
		{
			mPen.Dispose();
		}
		public void Dispose()
		{
			Dispose(true);
		}

		public Pen GetNative()
		{
			return mPen;
		}

		public void Close()
		{
			Dispose();
		}
	}
}
