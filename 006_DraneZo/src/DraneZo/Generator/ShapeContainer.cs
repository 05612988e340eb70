/*
 * Holds a shape's geometry items, style, page, transform and placement values. Geometry, bounds,
 * left and top are all computed lazily. Geometry is loaded once from source under a lock. Bounds
 * are built from the geometry's point coordinates. Left and top are then taken from those bounds,
 * with double.MinValue meaning "not yet computed". Translate and ApplyMatrix change the
 * coordinates in place. Clone copies the cached state so the copy can load or compute the rest on
 * its own.
 */
using DraneZo.Annotations;
using System;
using System.Threading;

namespace DraneZo.Generator
{
	internal class ShapeContainer : System.ICloneable
	{
		internal sealed class StyleInfo : System.ICloneable
		{
			private byte[] data;

			private FallbackChainNode brush;

			private GlyphInfo paint;

			public static ShapeContainer.StyleInfo Empty = new ShapeContainer.StyleInfo(null, SymbolKey.GetEmpty(), null);

			public StyleInfo(FallbackChainNode brush, GlyphInfo paint, byte[] data)
			{
				this.data = data;
				this.brush = brush;
				this.paint = paint;
			}

			public FallbackChainNode GetBrush()
			{
				return brush;
			}

			public GlyphInfo GetPaint()
			{
				return paint;
			}

			public void SetPaint(GlyphInfo value)
			{
				paint = value;
			}

			public byte[] GetData()
			{
				return data;
			}

			/// <summary>
			/// Only the byte array is copied. The clone shares the same brush and paint objects.
			/// </summary>
			public object Clone()
			{
				byte[] array = null;
				if (data != null)
				{
					array = new byte[data.Length];
					Array.Copy(data, array, data.Length);
				}
				return new ShapeContainer.StyleInfo(brush, paint, array);
			}
		}

		internal CloneableCollection geometry;

		private TransformMatrix2 transform;

		internal DefaultFactory source;

		private bool geometryLoaded;

		private object geometryLock = new object();

		/// <summary>
		/// double.MinValue is the marker for "not computed". GetLeft and GetTop replace it from the
		/// bounds on first read.
		/// </summary>
		private double left = double.MinValue;

		private double top = double.MinValue;

		private double offsetX;

		private double offsetY;

		private int zOrder;

		private object boundsLock = new object();

		private BoundingBox2 bounds;

		private object leftLock = new object();

		private object topLock = new object();

		private StyleInfo style = StyleInfo.Empty;

		private PageReference page;

		internal ShapeContainer()
		{
			SetPage(default(PageReference));
			transform = new TransformMatrix2();
			geometry = new CloneableCollection();
		}

		internal virtual DefaultFactory GetSource()
		{
			return source;
		}

		/// <summary>
		/// Clearing geometryLoaded makes the next GetGeometry call load again from the new source.
		/// Cached bounds, left and top keep any value they already hold.
		/// </summary>
		internal virtual void SetSource(DefaultFactory value)
		{
			source = value;
			geometryLoaded = false;
		}

		internal StyleInfo GetStyle()
		{
			return style;
		}

		internal void SetStyle(StyleInfo value)
		{
			style = value;
		}

		public PageReference GetPage()
		{
			return page;
		}

		internal void SetPage(PageReference value)
		{
			page = value;
		}

		public bool IsEmpty()
		{
			return GetGeometry().GetItems().Count == 0;
		}

		/// <summary>
		/// Double-checked loading: the flag is tested outside and again inside geometryLock, so
		/// only one thread calls CreateDefault. Without a source, the geometry passed in or created
		/// in the constructor is returned as it is.
		/// </summary>
		public virtual CloneableCollection GetGeometry()
		{
			if (GetSource() != null && !geometryLoaded)
			{
				object obj = geometryLock;
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(obj, ref lockTaken);
					if (!geometryLoaded)
					{
						geometry = source.CreateDefault();
						geometryLoaded = true;
					}
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(obj);
					}
				}
			}
			return geometry;
		}

		/// <summary>
		/// Derives left from the minimum x of the bounds. For example, points (1,2) and (5,-3) give
		/// left 1. SetLeft(double.MinValue) forces the value to be derived again.
		/// </summary>
		public double GetLeft()
		{
			object obj;
			if (left == double.MinValue)
			{
				obj = leftLock;
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(obj, ref lockTaken);
					if (left == double.MinValue)
					{
						left = GetBounds().GetMinX();
					}
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(obj);
					}
				}
			}
			return left;
		}

		internal void SetLeft(double value)
		{
			left = value;
		}

		/// <summary>
		/// Uses the maximum y of the bounds. For the points (1,2) and (5,-3), top is 2.
		/// </summary>
		public double GetTop()
		{
			object obj;
			if (top == double.MinValue)
			{
				obj = topLock;
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(obj, ref lockTaken);
					if (top == double.MinValue)
					{
						top = GetBounds().GetMaxY();
					}
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(obj);
					}
				}
			}
			return top;
		}

		internal void SetTop(double value)
		{
			top = value;
		}

		public double GetOffsetX()
		{
			return offsetX;
		}

		internal void SetOffsetX(double value)
		{
			offsetX = value;
		}

		public double GetOffsetY()
		{
			return offsetY;
		}

		internal void SetOffsetY(double value)
		{
			offsetY = value;
		}

		public int GetZOrder()
		{
			return zOrder;
		}

		internal void SetZOrder(int value)
		{
			zOrder = value;
		}

		/// <summary>
		/// The box is fully filled before Volatile.Write publishes it, so threads that see bounds
		/// as non-null outside the lock see finished values.
		/// </summary>
		public BoundingBox2 GetBounds()
		{
			if (bounds == null)
			{
				object obj = boundsLock;
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(obj, ref lockTaken);
					if (bounds == null)
					{
						BoundingBox2 box = new BoundingBox2();
						UpdateBounds(box);
						Volatile.Write(ref bounds, box);
					}
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(obj);
					}
				}
			}
			return bounds;
		}

		internal void SetBounds(BoundingBox2 value)
		{
			bounds = value;
		}

		internal TransformMatrix2 GetTransform()
		{
			return transform;
		}

		/// <summary>
		/// With a null box, nothing is done. Empty geometry gives an all-zero box.
		/// </summary>
		internal void UpdateBounds(BoundingBox2 box)
		{
			if (box == null)
			{
				return;
			}
			double minX;
			double minY;
			double maxX;
			double maxY;
			if (GetGeometry().GetItems().Count == 0)
			{
				minX = (minY = 0.0);
				maxX = (maxY = 0.0);
			}
			else
			{
				maxX = double.MinValue;
				maxY = double.MinValue;
				minX = double.MaxValue;
				minY = double.MaxValue;
				foreach (ICloneableVector item in GetGeometry().GetItems())
				{
					// -2147483648.0 marks "no coordinate". Items that are not Point2D3, Point2D2
					// or Transform2D are skipped, and so is any item whose coordinate equals this
					// value. If nothing contributes, the box keeps min at double.MaxValue and max
					// at double.MinValue.
					double x = -2.147483648E+09;
					double y = -2.147483648E+09;
					if (item is Point2D3)
					{
						x = ((Point2D3)item).GetX();
						y = ((Point2D3)item).GetY();
					}
					else if (item is Point2D2)
					{
						x = ((Point2D2)item).GetX();
						y = ((Point2D2)item).GetY();
					}
					else if (item is Transform2D)
					{
						// A Transform2D contributes only its bpvp/bpvr pair, not its other two
						// pairs.
						x = ((Transform2D)item).bpvp();
						y = ((Transform2D)item).bpvr();
					}
					if (x != -2.147483648E+09 && y != -2.147483648E+09)
					{
						if (x < minX)
						{
							minX = x;
						}
						if (x > maxX)
						{
							maxX = x;
						}
						if (y < minY)
						{
							minY = y;
						}
						if (y > maxY)
						{
							maxY = y;
						}
					}
				}
			}
			box.SetMinX(minX);
			box.SetMaxX(maxX);
			box.SetMinY(minY);
			box.SetMaxY(maxY);
		}

		/// <summary>
		/// Shifts every point in place. A Transform2D has all three of its coordinate pairs
		/// shifted. Cached bounds, left and top are not recomputed here.
		/// </summary>
		private void Translate(double dx, double dy)
		{
			foreach (ICloneableVector item in GetGeometry().GetItems())
			{
				Point2D3 point = item as Point2D3;
				if (point != null)
				{
					point.SetX(point.GetX() + dx);
					point.SetY(point.GetY() + dy);
					continue;
				}
				if (item is Point2D2)
				{
					((Point2D2)item).SetX(((Point2D2)item).GetX() + dx);
					((Point2D2)item).SetY(((Point2D2)item).GetY() + dy);
					continue;
				}
				if (item is Transform2D)
				{
					((Transform2D)item).bpvi(((Transform2D)item).bpvh() + dx);
					((Transform2D)item).bpvk(((Transform2D)item).bpvj() + dy);
					((Transform2D)item).bpvm(((Transform2D)item).bpvl() + dx);
					((Transform2D)item).bpvo(((Transform2D)item).bpvn() + dy);
					((Transform2D)item).bpvq(((Transform2D)item).bpvp() + dx);
					((Transform2D)item).bpvs(((Transform2D)item).bpvr() + dy);
					continue;
				}
				if (item is Point2D)
				{
					((Point2D)item).SetX(((Point2D)item).GetX() + dx);
					((Point2D)item).SetY(((Point2D)item).GetY() + dy);
				}
			}
		}

		private void ApplyMatrix(AffineMatrix6 matrix)
		{
			foreach (ICloneableVector item in GetGeometry().GetItems())
			{
				Point2D3 point = item as Point2D3;
				if (point != null)
				{
					TransformPoint(point.GetX(), point.GetY(), matrix, out var x, out var y);
					point.SetX(x);
					point.SetY(y);
					continue;
				}
				if (item is Point2D2)
				{
					TransformPoint(((Point2D2)item).GetX(), ((Point2D2)item).GetY(), matrix, out var x2, out var y2);
					((Point2D2)item).SetX(x2);
					((Point2D2)item).SetY(y2);
					continue;
				}
				if (item is Transform2D)
				{
					TransformPoint(((Transform2D)item).bpvh(), ((Transform2D)item).bpvj(), matrix, out var x3, out var y3);
					((Transform2D)item).bpvi(x3);
					((Transform2D)item).bpvk(y3);
					TransformPoint(((Transform2D)item).bpvl(), ((Transform2D)item).bpvn(), matrix, out x3, out y3);
					((Transform2D)item).bpvm(x3);
					((Transform2D)item).bpvo(y3);
					TransformPoint(((Transform2D)item).bpvp(), ((Transform2D)item).bpvr(), matrix, out x3, out y3);
					((Transform2D)item).bpvq(x3);
					((Transform2D)item).bpvs(y3);
					continue;
				}
				if (item is Point2D)
				{
					TransformPoint(((Point2D)item).GetX(), ((Point2D)item).GetY(), matrix, out var x4, out var y4);
					((Point2D)item).SetX(x4);
					((Point2D)item).SetY(y4);
				}
			}
		}

		/// <summary>
		/// Applies only the linear part of the matrix; no translation terms are read. For example,
		/// A=2, B=0, C=0, D=3 maps (1,1) to (2,3).
		/// </summary>
		private static void TransformPoint(double x, double y, AffineMatrix6 matrix, out double resultX, out double resultY)
		{
			resultX = x * matrix.GetA() + y * matrix.GetB();
			resultY = x * matrix.GetC() + y * matrix.GetD();
		}

		/// <summary>
		/// Clone calls this virtual method so that a subclass produces a copy of its own type.
		/// </summary>
		internal virtual ShapeContainer CreateInstance()
		{
			return new ShapeContainer();
		}

		public virtual object Clone()
		{
			ShapeContainer obj = CreateInstance();
			if (bounds != null)
			{
				obj.bounds = new BoundingBox2(bounds.GetMinX(), bounds.GetMinY(), bounds.GetMaxX(), bounds.GetMaxY());
			}
			obj.page = page;
			obj.transform = transform.Clone() as TransformMatrix2;
			// An OutlineData source is cloned. Any other source is shared between the original and
			// the copy.
			if (GetSource() is OutlineData)
			{
				obj.source = ((OutlineData)source).Clone() as DefaultFactory;
			}
			else
			{
				obj.source = source;
			}
			obj.geometryLoaded = geometryLoaded;
			// Geometry is copied only when it is already final. Otherwise the copy keeps the empty
			// collection from its constructor and loads from source on first access.
			if (source == null || geometryLoaded)
			{
				obj.geometry = geometry.Clone() as CloneableCollection;
			}
			obj.left = left;
			obj.top = top;
			obj.offsetX = offsetX;
			obj.offsetY = offsetY;
			obj.zOrder = zOrder;
			obj.style = (StyleInfo)style.Clone();
			return obj;
		}
	}
}
