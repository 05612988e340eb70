/*
 * Computes pie-chart slice geometry from an array of weights, then draws, labels and hit-tests the
 * resulting DataLabel2 slices. Constructors and setters only store settings. LayoutSlices turns
 * the weights into slices kept in draw order, and sliceOrder records which data index each array
 * position holds. DrawPie, DrawSliceLabels, PlaceLabels, RelaxLabels, HitTest and GetBounds all
 * read the slices array, so a layout, reached through LoadFromSeries, must run first. Label
 * placement picks a spot for each slice and falls back from inside positions to outside ones.
 * Outside labels are nudged away from labels placed earlier and joined to their slice by elbowed
 * leader lines.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
///   Lays out, draws and hit-tests the slices of a pie chart.
/// </summary>
internal sealed class ChartRenderer : IDisposable
{
	/// <summary>
	/// Left edge of the area the pie is fitted into. LayoutSlices offsets every slice from it, and
	/// SetBounds moves the union of the slices back onto it.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		float originX;

	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		float originY;

	/// <summary>
	/// Target width and height of the whole pie, explode margins included. GetInnerSize divides
	/// them by one plus the largest explode factor.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		float width;

	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		float height;

	/// <summary>
	/// Read as a fraction of the shrunken height: GetInnerSize keeps (1 - depth) of it for the
	/// ellipse and GetRadius gives the remaining share to the sides. DrawPie draws sides only when
	/// this is above zero.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		float depth;

	/// <summary>
	/// Kept in [0, 360) only when it is set through SetStartAngle.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		float startAngle;

	/// <summary>
	/// Slices in draw order, not data order. sliceOrder maps each position back to its data index.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		DataLabel2[] slices;

	/// <summary>
	/// Supplies the data point handed to each slice and the owning sheet used to size labels. It
	/// may be null, and then slices are created without points.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		DataPointCollection dataSet;

	/// <summary>
	/// Indexed by data index in LayoutSlices, so it needs an entry for every weight before a layout
	/// runs.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		string[] labels;

	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		Font labelFont;

	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		SliceStyle sliceStyle;

	/// <summary>
	/// Guards DisposeSlices so the slices are disposed at most once.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] private
		bool disposed;

	/// <summary>
	/// sliceOrder[i] is the data index of slices[i]. LayoutSlices rebuilds it, and HitTest returns
	/// its entries.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		System.Collections.ArrayList sliceOrder =
		new System.Collections.ArrayList();

	/// <summary>
	/// Starts empty, so a layout run before any weights are set creates no slices.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		double[] weights =
		new double[0];

	/// <summary>
	/// Colours are taken in data order and wrap to the start when there are more slices than
	/// colours.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		Color[] palette =
		new Color[]
		{
			Color.Red, Color.Green, Color.Blue, Color.Yellow,
			Color.Purple, Color.Olive, Color.Navy, Color.Aqua,
			Color.Lime, Color.Maroon, Color.Teal, Color.Fuchsia
		};

	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		Color backColor =
		DefaultColors.bpsr;

	/// <summary>
	/// One factor per data point. LayoutSlices reuses the last entry for any points beyond the
	/// array, so the single zero default leaves every slice unexploded.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		float[] explodes =
		new float[1];

	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		LabelAnchor labelAnchor =
		LabelAnchor.Center;

	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		float scale =
		1.0f;

	/// <summary>
	/// When true, LoadFromSeries rescales the laid-out slices to fit the pie's bounds.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		bool showLabels =
		true;

	/// <summary>
	/// Data index of the slice built without a data point and with a shaded colour. -1 matches no
	/// index.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)] protected
		int highlightIndex =
		-1;

	protected ChartRenderer() { }

	/// <param name="xValue"> The x coordinate. </param>
	/// <param name="yValue"> The y coordinate. </param>
	/// <param name="width"> The width. </param>
	/// <param name="height"> The height. </param>
	/// <param name="data"> The data. </param>
	public ChartRenderer(float xValue, float yValue, float width,
	                     float height, double[] data)
		: this()
	{
		// The constructors chain, so each overload adds one setting on top of the shorter ones.
		// SetWeights keeps the caller's array reference, so later changes to that array affect the
		// next layout.
		this.originX = xValue;
		this.originY = yValue;
		this.width = width;
		this.height = height;
		SetWeights (data);
	}

	public ChartRenderer(float xValue, float yValue, float width,
	                     float height, double[] data, float depth)
		: this(xValue, yValue, width, height, data)
	{
		this.depth = depth;
	}

	/// <param name="rect"> The rectangle bounding the pie. </param>
	/// <param name="data"> The data. </param>
	public ChartRenderer(RectangleF rect, double[] data, float depth)
		: this(rect.X, rect.Y, rect.Width, rect.Height, data, depth)
	{
	}

	/// <param name="colorList"> A list of colors. </param>
	public ChartRenderer(float xValue, float yValue, float width,
	                     float height, double[] data, Color[] colorList,
	                     float depth)
		: this(xValue, yValue, width, height, data, depth)
	{
		this.palette = colorList;
	}

	/// <param name="colorList"> A list of colors. </param>
	public ChartRenderer(RectangleF rect, double[] data, Color[] colorList,
	                     float depth)
		: this(rect, data, depth)
	{
		this.palette = colorList;
	}

	/// <param name="labels"> The labels. </param>
	public ChartRenderer(float xValue, float yValue, float width,
	                     float height, double[] data, Color[] colorList,
	                     float depth, string[] labels)
		: this(xValue, yValue, width, height, data, colorList, depth)
	{
		this.labels = labels;
	}

	/// <param name="dataSet"> The data points shown by the pie. </param>
	public ChartRenderer(float xValue, float yValue, float width,
	                     float height, double[] data, Color[] colorList,
	                     float depth, string[] labels,
	                     DataPointCollection dataSet)
		: this(xValue, yValue, width, height, data, colorList, depth,
		       labels)
	{
		this.dataSet = dataSet;
	}

	/// <param name="labels"> The labels. </param>
	public ChartRenderer(float xValue, float yValue, float width,
	                     float height, double[] data, float depth,
	                     string[] labels)
		: this(xValue, yValue, width, height, data, depth)
	{
		this.labels = labels;
	}

	/// <summary>
	/// Passes false so the finalizer leaves the slices alone and only marks the renderer disposed.
	/// </summary>
	~ChartRenderer()
	{
		DisposeSlices (false);
	}

	/// <summary>
	///   Disposes the renderer and its slices.
	/// </summary>
	public void Dispose()
	{
		DisposeSlices (true);
		// The finalizer has nothing left to do once the slices are released here.
		System.GC.SuppressFinalize (this);
	}

	/// <summary>
	///   Disposes the renderer and its slices.
	/// </summary>
	public void ReleaseResources()
	{
		Dispose();
	}

	/// <param name="disposing">
	///   <see langword="true"/> to release the slices as well.
	/// </param>
	protected void DisposeSlices (bool disposing)
	{
		// Only the first call does anything. A disposing call releases each slice, while a
		// finalizer call only sets the flag.
		if (!disposed)
		{
			if (disposing && slices != null)
			{
				foreach (DataLabel2 slice in slices)
				{
					slice.Dispose();
				}
			}

			disposed = true;
		}
	}

	/// <summary>
	/// The array is returned as is, in draw order. Use sliceOrder to map an index to its data
	/// point.
	/// </summary>
	internal DataLabel2[] GetSlices()
	{
		return this.slices;
	}

	/// <summary>
	///   Gets the data used in the pie.
	/// </summary>
	public double[] GetWeights()
	{
		return this.weights;
	}

	/// <summary>
	/// Does not rebuild the slices. LayoutSlices must run again for new weights to take effect.
	/// </summary>
	public void SetWeights (double[] value)
	{
		this.weights = value;
	}

	public DataPointCollection GetDataSet()
	{
		return this.dataSet;
	}

	public void SetDataSet (DataPointCollection value)
	{
		this.dataSet = value;
	}

	public void SetPalette (Color[] value)
	{
		this.palette = value;
	}

	/// <summary>
	///   Sets the labels for each slice in the pie.
	/// </summary>
	public void SetLabels (string[] value)
	{
		labels = value;
	}

	/// <summary>
	///   The font used by the slice labels.
	/// </summary>
	public Font GetLabelFont()
	{
		return labelFont;
	}

	public void SetLabelFont (Font value)
	{
		labelFont = value;
	}

	public Color GetBackColor()
	{
		return backColor;
	}

	public void SetBackColor (Color value)
	{
		backColor = value;
	}

	public void SetLabelAnchor (LabelAnchor value)
	{
		labelAnchor = value;
	}

	public void SetScale (float value)
	{
		scale = value;
	}

	/// <summary>
	/// Writes depth, the same field GetInnerSize, GetRadius and DrawPie read.
	/// </summary>
	public void SetExplodeDistance (float value)
	{
		depth = value;
	}

	/// <summary>
	/// A one-element array makes LayoutSlices apply the same factor to every slice, because
	/// explodeIndex never advances past zero.
	/// </summary>
	public void SetSingleExplode (float value)
	{
		explodes = new float[] { value };
	}

	public void SetExplodes (float[] value)
	{
		explodes = value;
	}

	public void SetSize (SizeF size)
	{
		width = size.Width;
		height = size.Height;
	}

	public float GetWidth()
	{
		return this.width;
	}

	public void SetWidth (float value)
	{
		this.width = value;
	}

	public float GetHeight()
	{
		return this.height;
	}

	public void SetHeight (float value)
	{
		this.height = value;
	}

	public float GetOriginYValue()
	{
		return this.originY;
	}

	/// <summary>
	/// Bottom edge of the target area: origin plus height.
	/// </summary>
	public float GetBottom()
	{
		return this.originY + this.height;
	}

	public float GetOriginX()
	{
		return this.originX;
	}

	public float GetRight()
	{
		return this.originX + this.width;
	}

	public float GetLeft()
	{
		return originX;
	}

	public void SetOriginX (float value)
	{
		originX = value;
	}

	public float GetTop()
	{
		return originY;
	}

	public void SetOriginY (float value)
	{
		originY = value;
	}

	public void SetSliceStyle (SliceStyle value)
	{
		sliceStyle = value;
	}

	public void SetShowLabels (bool value)
	{
		showLabels = value;
	}

	/// <summary>
	///   Sets the start angle, normalized to [0, 360).
	/// </summary>
	public void SetStartAngle (float value)
	{
		// C# % keeps the sign of the dividend. For example, -450 % 360 is -90, which the next step
		// turns into 270.
		startAngle = value % 360f;

		if (startAngle < 0f)
		{
			startAngle = startAngle + 360f;
		}
	}

	public void SetHighlightIndex (int value)
	{
		highlightIndex = value;
	}

	/// <param name="series"> The series whose points are drawn. </param>
	internal void LoadFromSeries (ChartSeriesNode series)
	{
		// Fills the renderer from a series and lays out its slices; the pie's state changes in
		// place.
		int i;
		DataPointCollection points = series.GetSeriesCollection();
		float[] explodeRatios;
		DataLabel3 label;
		int rotation = series.GetHost().GetRotation();

		// The host rotation is shifted by -90 degrees. A rotation of 0 gives -90, which normalises
		// to a start angle of 270.
		SetStartAngle ((float)(rotation - 90));

		explodeRatios = new float[points.Count];

		for (i = 0; i < points.Count; i++)
		{
			// The point's value is divided by 100 to give a ratio, so 25 becomes an explode factor
			// of 0.25.
			explodeRatios[i] = points[i].bciw() / 100f;
		}

		SetExplodes (explodeRatios);

		label = (DataLabel3)series.aqet();
		labelFont = label.GetShape2().aebt();
		SetSliceStyle (label.GetShape2().aebw());

		// Must come after the explodes, font and style are set, because CreateSlice reads them for
		// every slice.
		LayoutSlices();

		if (showLabels)
		{
			// The union of the slice rectangles is scaled and shifted so that it fills width by
			// height at the origin.
			RectangleF bounds = GetBounds();

			SetBounds (bounds);
		}
	}

	/// <param name="g"> The render context </param>
	public void DrawPie (RenderContext g)
	{
		// Three save/restore rounds keep each smoothing change from leaking into the next stage or
		// to the caller. Fills are antialiased, sides are drawn first with default smoothing and
		// then antialiased, and outlines come last so they sit on top.
		GraphicsState gs = g.Save();

		g.ApplySmoothing (SmoothingMode.AntiAlias, true);
		DrawSliceFills (g);
		g.RestoreState (gs);
		gs = g.Save();
		g.ApplySmoothing (SmoothingMode.Default, true);

		if (depth > 0f)
		{
			this.DrawSlices (g);
		}

		g.RestoreState (gs);
		gs = g.Save();
		g.ApplySmoothing (SmoothingMode.AntiAlias, true);

		if (depth > 0f)
		{
			this.DrawSlices (g);
		}

		DrawSliceOutlines (g);
		g.RestoreState (gs);
	}

	/// <summary>
	///   Adds to <paramref name="keys"/> every key of the table whose value
	///   equals <paramref name="value"/>.
	/// </summary>
	private static void CollectKeysWithValue (Hashtable table, double value,
	                                          ArrayList keys)
	{
		// Compares stored doubles by exact equality. This works because the values were already
		// rounded to nine digits when they were put in the table. Each key is added once, and
		// because Hashtable order is unspecified the caller sorts the keys afterwards.
		IDictionaryEnumerator enumerator = table.GetEnumerator();

		while (enumerator.MoveNext())
		{
			if ((double)enumerator.Value == value)
			{
				int index = (int)enumerator.Key;
				if (!keys.Contains (index)) { keys.Add (index); }
			}
		}
	}

	/// <summary>
	///   Nudges the rounding of the point percentages so that the rounded
	///   values add up to 100.
	/// </summary>
	/// <returns> false if the percentages could not be adjusted </returns>
	private static bool AdjustPercentRounding (DataPointCollection points)
	{
		// Works like a largest-remainder scheme. Each point's share is rounded half up, and the
		// shortfall or excess from 100 decides how many points get their bvln bias set to +0.005
		// or -0.005. The bias is added to the share at the next call.
		int j, j1;
		ArrayList remainders;
		double curVal;
		ArrayList roundUp, roundDown;
		double valueBase = 0d;

		for (j = 0; j < points.Count; j++)
		{
			valueBase = valueBase + Math.Abs (points[j].bcio());
		}

		// A zero base would divide by zero.
		if (valueBase == 0d)
		{
			return false;
		}

		Hashtable hashtable = new Hashtable();
		DataLabel3 label;
		int valuePercentBase = 0;

		for (j = 0; j < points.Count; j++)
		{
			label = points.GetPointAt (j).GetLabel2();

			// If any label has bvmk() false and a bvmj() that is neither empty nor the StringTable
			// entry, the whole adjustment is abandoned.
			if (!label.bvmk() && !(label.bvmj() == string.Empty) &&
			    !(label.bvmj() == StringTable.xjd (-301360344)))
			{
				return false;
			}

			curVal = Math.Abs (points[j].bcio()) / valueBase * 100d;
			curVal = curVal + label.bvln;
			// Adding 0.5 before truncating rounds the non-negative share half up. 33.33 adds 33 to
			// the running sum.
			valuePercentBase = valuePercentBase + (int)(curVal + 0.5);

			double remainder = curVal - (int)curVal;

			// Rounding the fractional part to nine digits removes floating-point noise, so equal
			// shares give equal remainders that CollectKeysWithValue can match.
			remainder = Math.Round (remainder, 9);

			// Shares that are exact integers never take part in the adjustment.
			if (remainder > 0d)
			{
				hashtable.Add (j, remainder);
			}
		}

		// Example: three equal points give 33.333 each and sum to 99, so offset is 1 and one point
		// must round up.
		int offset = 100 - valuePercentBase;
		remainders = new ArrayList (hashtable.Values);
		remainders.Sort();

		if (offset > 0)
		{
			roundUp = new ArrayList();

			for (j1 = 0; j1 < remainders.Count; j1++)
			{
				curVal = (double)remainders[remainders.Count - (j1 + 1)];

				// Walks the remainders from largest down and takes only those at or below 0.5,
				// which are the ones that rounded down.
				if (!(curVal > 0.5))
				{
					CollectKeysWithValue (hashtable, curVal, roundUp);

					if (roundUp.Count >= offset)
					{
						break;
					}
				}
			}

			// If there are fewer candidates than the shortfall, nothing is changed.
			if (roundUp.Count >= offset)
			{
				// Sorting by index gives ties to the lowest-index points. In the equal-thirds
				// case, point 0 gets the +0.005 bias.
				roundUp.Sort();

				for (j1 = 0; j1 < offset; j1++)
				{
					int index = (int)roundUp[j1];
					points.GetPointAt (index).GetLabel2().bvln = 0.005;
				}
			}
		}

		if (offset < 0)
		{
			int offset1 = 0 - offset;

			roundDown = new ArrayList();

			for (j1 = 0; j1 < remainders.Count; j1++)
			{
				curVal = (double)remainders[j1];

				// The mirror case walks the remainders from smallest up and takes only those at or
				// above 0.5, which are the ones that rounded up.
				if (!(curVal < 0.5))
				{
					CollectKeysWithValue (hashtable, curVal, roundDown);

					if (roundDown.Count >= offset1)
					{
						break;
					}
				}
			}

			if (roundDown.Count >= offset1)
			{
				roundDown.Sort();

				for (j1 = 0; j1 < offset1; j1++)
				{
					int index = (int)roundDown[j1];
					points.GetPointAt (index).GetLabel2().bvln = -0.005;
				}
			}
		}

		return true;
	}

	/// <summary>
	///   Places and draws the data labels of the slices, with their leader lines.
	/// </summary>
	public void DrawSliceLabels (RenderContext g, ChartSeriesNode series)
	{
		// Percentages are first rebalanced. If that fails, for example because the values add to
		// zero, they are normalised instead.
		if (!AdjustPercentRounding (series.GetSeriesCollection()))
		{
			PieChartRenderer.NormalizePercentages (series.GetSeriesCollection());
		}

		ChartTitle title = dataSet.GetOwnerSheet();
		double total = 0d;
		float angle;

		// The raw weights are summed, but each ratio below uses the absolute point value. A zero
		// total gives every label a ratio of 0.
		foreach (double item in weights)
		{
			total = total + item;
		}

		// pieBounds covers the top and bottom faces of all slices, and its centre decides which
		// way each leader line's probe point is pushed.
		GraphicsPath slicesPath = GetSlicesPath();
		RectangleF pieBounds = RectangleHelper.GetPathBounds (slicesPath);
		slicesPath.Dispose();
		// The two lists stay paired by index: LocateLabel adds an outside label's anchor before
		// its adjustment and its rectangle after it.
		ArrayList placedRects = new ArrayList();
		ArrayList placedAnchors = new ArrayList();

		foreach (DataLabel2 slice in slices)
		{
			// Slices whose aurq() is empty get no label.
			if (slice == null || slice.aurq().Length < 1)
			{
				continue;
			}

			ChartElement3 point = slice.ausb();
			ChartSeriesNode owner = point.GetSource().GetOwner2();
			DataLabel3 label = point.GetLabel2();

			if (!label.bvls() || PieChartRenderer.bdwp (point))
			{
				continue;
			}

			double ratio;

			if (total == 0d)
			{
				ratio = 0d;
			}
			else
			{
				ratio = Math.Abs (point.bcio()) / total;
			}

			float maxWidth;

			// A label is limited to 17.5% or 20% of the sheet width. A 400-wide sheet gives 70 or
			// 80.
			if (label.GetShape2().aebs().bgxr())
			{
				maxWidth = ((ChartElement)title).Width * 0.175f;
			}
			else
			{
				maxWidth = ((ChartElement)title).Width * 0.2f;
			}

			float maxHeight = ((ChartElement)title).Height;

			SizeF labelSize = PieChartRenderer.bdwp (g, title.GetCanvas(),
				owner.aqes(), point.bcja(), ratio, maxWidth, maxHeight, 0d);

			PointF location = LocateLabel (g, slice, label, title, labelSize,
				placedRects, placedAnchors);

			RectangleF labelRect = new RectangleF (location, labelSize);
			// Keeps the final rectangle inside the sheet before drawing, so the leader line
			// attaches to the clamped rectangle.
			title.ClampBounds (ref labelRect);

			PieChartRenderer.bdwp (g, title, owner.aqes(), point.bcja(), ratio,
				labelRect, 0d);

			if (point.GetSource().GetOwner2().aqgd())
			{
				if (label.bvmm() == LabelPosition2.Moved ||
				    label.bvmm() == LabelPosition2.BestFit)
				{
					// This is the same anchor PlaceLabels stores. Slices whose angle is in [0,
					// 180] move it down by aury().
					PointF anchor = slice.aurh (0.5f, out angle);

					if (angle >= 0f && angle <= 180f)
					{
						anchor.Y += slice.aury();
					}

					DrawLeaderLine (g, pieBounds, slice,
						point.GetSource().GetOwner2().aqgf(), labelRect, anchor);
				}
			}
		}
	}

	/// <summary>
	///   Finds the location of a slice label according to its label position.
	///   Outside labels are recorded in the given lists when they are not null.
	/// </summary>
	private PointF LocateLabel (RenderContext g, DataLabel2 slice,
	                            DataLabel3 label, ChartTitle title,
	                            SizeF labelSize, ArrayList placedRects,
	                            ArrayList placedAnchors)
	{
		// The loop lets the default case switch to OutsideEnd and run once more. Every other case
		// sets placed, so there are at most two passes.
		PointF location = PointF.Empty;
		float angle;
		bool placed = false;
		LabelPosition2 position = label.bvmm();

		while (!placed)
		{
			switch (position)
			{
				case LabelPosition2.Center:
					// Uses the point at parameter 0.25 along the slice and centres the label on
					// it.
					location = slice.aurh (0.25f, out angle);
					location.X -= labelSize.Width / 2f;
					location.Y -= labelSize.Height / 2f;
					placed = true;
					break;
				case LabelPosition2.InsideEnd:
					location = slice.aurh (0.485f, out angle);
					AdjustLabelLocation (slice, ref location, angle, labelSize);
					placed = true;
					break;
				case LabelPosition2.OutsideEnd:
					// The anchor is recorded before the adjustment and the rectangle after it, so
					// each overlap check pairs a rectangle with its own anchor.
					location = slice.aurh (0.5f, out angle);

					if (placedAnchors != null)
					{
						placedAnchors.Add (new PointF (location.X, location.Y));
					}

					AdjustOutsideLabelLocation (slice, ref location, angle,
						labelSize, placedRects, placedAnchors);

					if (placedRects != null)
					{
						placedRects.Add (new RectangleF (location, labelSize));
					}

					placed = true;
					break;
				case LabelPosition2.Moved:
					location = slice.aurh (0.5f, out angle);
					AdjustOutsideLabelLocation (slice, ref location, angle,
						labelSize, null, null);

					// The outside position is rounded up to whole units and clamped to the sheet.
					// It is then written into the shape, aebx() runs, and the final location is
					// read back from aoec.
					RectangleF movedRect = new RectangleF (
						(float)DrawingUtils.CeilingToInt ((double)location.X),
						(float)DrawingUtils.CeilingToInt ((double)location.Y),
						(float)DrawingUtils.CeilingToInt ((double)labelSize.Width),
						(float)DrawingUtils.CeilingToInt ((double)labelSize.Height));
					title.ClampBounds (ref movedRect);
					label.GetShape2().aodv =
						DrawingUtils.CloneRectangle (Rectangle.Round (movedRect));
					label.GetShape2().aebx();
					location = new PointF ((float)label.GetShape2().aoec.X,
						(float)label.GetShape2().aoec.Y);
					placed = true;
					break;
				default:
					// The label is tried inside the slice first, then by rotating inside it. If
					// both fail, it falls back to OutsideEnd.
					location = slice.aurh (0.47f, out angle);
					AdjustLabelLocation (slice, ref location, angle, labelSize);

					if (IsLabelInsideSlice (g, slice,
						    new RectangleF (location, labelSize)))
					{
						placed = true;
					}
					else
					{
						PointF result = FindLabelLocation (g, slice, labelSize,
							angle);

						if (result.IsEmpty)
						{
							placed = false;
							position = LabelPosition2.OutsideEnd;
						}
						else
						{
							location = result;
							placed = true;
						}
					}

					break;
			}
		}

		return location;
	}

	/// <summary>
	///   Moves a label that lies at the outer edge of a slice so that it sits
	///   outside the slice, then away from the labels already placed.
	/// </summary>
	private void AdjustOutsideLabelLocation (DataLabel2 slice,
	                                         ref PointF labelLocation,
	                                         float ca, SizeF labelSize,
	                                         ArrayList placedRects,
	                                         ArrayList placedAnchors)
	{
		// X moves left by a share of the label width that grows linearly from 0 to the full width
		// over 67.5-112.5 degrees. At 90 degrees it moves left by half the width.
		if (ca > 67.5 && ca < 112.5)
		{
			labelLocation.X = (float)(labelLocation.X -
				(ca - 67.5) * labelSize.Width / 45d);
		}
		else if (ca >= 112.5 && ca <= 247.5)
		{
			labelLocation.X = labelLocation.X - labelSize.Width;
		}
		else if (ca > 247.5 && ca < 292.5)
		{
			// Over 247.5-292.5 degrees the left shift shrinks back from the full width to 0. At
			// 270 degrees it is half the width.
			labelLocation.X = (float)(labelLocation.X - labelSize.Width +
				(ca - 247.5) * labelSize.Width / 45d);
		}

		if (ca >= 0f && ca <= 180f)
		{
			// Angles in [0, 180] move the label down by aury().
			labelLocation.Y += slice.aury();
		}
		else if (ca < 225f && ca > 180f)
		{
			// At 181 degrees this lifts the label by about half its height, and at 225 degrees by
			// its full height.
			labelLocation.Y = labelLocation.Y -
				(ca - 135f) * labelSize.Height / 90f;
		}
		else if (ca >= 225f && ca <= 315f)
		{
			labelLocation.Y -= labelSize.Height;
		}
		else if (ca > 315f && ca <= 360f)
		{
			// The lift eases from the full height at 315 degrees back to half the height at 360
			// degrees.
			labelLocation.Y = labelLocation.Y - labelSize.Height +
				(ca - 315f) * labelSize.Height / 90f;
		}

		if (placedRects != null && placedRects.Count > 0)
		{
			// The label is checked once against each earlier label in placement order.
			// placedAnchors holds one extra entry, this label's own anchor, which is never reached
			// because the loop counts rectangles.
			for (int i = 0; i < placedRects.Count; i++)
			{
				RectangleF placedRect = (RectangleF)placedRects[i];
				PointF placedAnchor = (PointF)placedAnchors[i];

				this.AvoidLabelOverlap (ref placedRect, ref labelLocation, ca,
					labelSize, i, placedAnchor);
			}
		}
	}

	private void AvoidLabelOverlap (ref RectangleF curveRect,
	                                ref PointF label, float oa2,
	                                SizeF labelSize, int index, PointF sp)
	{
		// No move is made unless the label overlaps the earlier rectangle or LineCrossesRect
		// reports a hit.
		RectangleF tempRect = new RectangleF (label, labelSize);

		if (!curveRect.IntersectsWith (tempRect) &&
		    !LineCrossesRect (curveRect.Location, sp, tempRect))
		{
			return;
		}

		float xoffset = 0f;
		float yoffset = 0f;

		// Only angles from 180 to 360 move the label; anything else leaves it where it is. Example
		// at 200 degrees: xoffset is -42, so X shifts by -52.5, and yoffset is -45, so Y rises by
		// about 1.78.
		if (oa2 >= 180f && oa2 < 266f)
		{
			xoffset = oa2 - 180f - 62f;
			yoffset = oa2 - 180f - 65f;
			label.X = label.X + (10f * (xoffset / 8f));
			label.Y = label.Y - (10f * System.Math.Abs (8f / yoffset));
		}
		else if (oa2 >= 266f && oa2 < 269f)
		{
			label.X = label.X - (tempRect.Width / 4f);
		}
		else if (oa2 >= 269f && oa2 < 270f)
		{
			xoffset = oa2 - 180f - 62f;
			yoffset = oa2 - 180f - 65f;
			label.X = label.X + (10f * (xoffset / 8f));
			label.Y = label.Y - (10f * System.Math.Abs (8f / yoffset));
		}
		else if (oa2 >= 270f && oa2 < 360f)
		{
			// Example at 300 degrees: xoffset is 2, so X grows by 2.5, and yoffset is 50, so Y
			// grows by 1.6.
			xoffset = oa2 - 270f - 28f;
			yoffset = oa2 - 270f + 20f;
			label.X = label.X + (10f * System.Math.Abs (xoffset / 8f));
			label.Y = label.Y + (10f * System.Math.Abs (8f / yoffset));
		}
	}

	private bool LineCrossesRect (PointF sp, PointF ep, RectangleF rect)
	{
		// Tests one point, 10 right of and 2 below the rectangle's top-left corner. It counts as a
		// hit only if it lies strictly inside the bounding box of the segment from sp to ep.
		bool check = false;

		float maxX = System.Math.Max (ep.X, sp.X);
		float minX = System.Math.Min (ep.X, sp.X);

		float maxY = System.Math.Max (ep.Y, sp.Y);
		float minY = System.Math.Min (ep.Y, sp.Y);

		float X = rect.Location.X + 10f;
		float Y = rect.Location.Y + 2f;

		if (X > minX && X < maxX && Y > minY && Y < maxY)
		{
			check = true;
		}

		return check;
	}

	private void AdjustLabelLocation (DataLabel2 slice,
	                                  ref PointF labelLocation,
	                                  float ca, SizeF labelSize)
	{
		// Inside labels are pulled back toward the slice. Over 67.5-112.5 degrees the left shift
		// falls from the full width to 0, and at 90 degrees it is half. Between 112.5 and 247.5
		// degrees X is unchanged.
		if (ca > 67.5 && ca < 112.5)
		{
			labelLocation.X = (float)(labelLocation.X -
				(112.5 - ca) * labelSize.Width / 45d);
		}
		else if (ca > 247.5 && ca < 292.5)
		{
			labelLocation.X = (float)(labelLocation.X -
				(ca - 247.5) * labelSize.Width / 45d);
		}
		else if (ca <= 67.5 || ca >= 292.5)
		{
			labelLocation.X -= labelSize.Width;
		}

		// Near 0 degrees the label is lifted by half its height, growing to the full height at
		// 22.5 degrees. Between 202.5 and 337.5 degrees Y is unchanged.
		if (ca < 22.5)
		{
			labelLocation.Y = labelLocation.Y - labelSize.Height / 2f -
				ca * labelSize.Height / 45f;
		}
		else if (ca > 337.5)
		{
			labelLocation.Y = labelLocation.Y - labelSize.Height / 2f +
				(360f - ca) * labelSize.Height / 45f;
		}
		else if (ca > 157.5 && ca < 202.5)
		{
			// At 180 degrees this lifts the label by half its height, and at 202.5 degrees not at
			// all.
			labelLocation.Y = (float)(labelLocation.Y -
				(202.5 - ca) * labelSize.Height / 45d);
		}
		else if (ca <= 157.5 && ca >= 22.5)
		{
			labelLocation.Y = labelLocation.Y - labelSize.Height;
		}
	}

	/// <summary>
	///   Draws the elbowed leader line from a label to its slice.
	/// </summary>
	private void DrawLeaderLine (RenderContext g, RectangleF pie,
	                             DataLabel2 slice, LineStyle style,
	                             RectangleF labelRect, PointF anchor)
	{
		// When style.axfh() is false, nothing is drawn.
		if (!style.axfh())
		{
			return;
		}

		// The elbow extends 5% of half the slice rectangle's width beyond the label. A 200-wide
		// slice gives 5.
		float radius = slice.aurx().Width / 2f * 0.05f;
		PointF pieCenter = new PointF (pie.X + (pie.Width / 2f),
			pie.Y + (pie.Height / 2f));

		// The probe sits one unit from the anchor, away from the pie centre on both axes. The
		// clearance test ends there instead of at the anchor itself.
		PointF probe = DrawingUtils.ClonePoint (anchor);

		if (anchor.X < pieCenter.X)
		{
			probe.X -= 1f;
		}
		else
		{
			probe.X += 1f;
		}

		if (anchor.Y < pieCenter.Y)
		{
			probe.Y -= 1f;
		}
		else
		{
			probe.Y += 1f;
		}

		// The connection points sit a third of the way along each label side.
		PointF left = new PointF (labelRect.Left,
			labelRect.Top + (labelRect.Height / 3f));

		PointF top = new PointF (
			labelRect.Left + (labelRect.Width / 3f), labelRect.Top);

		PointF right = new PointF (labelRect.Right,
			labelRect.Top + (labelRect.Height / 3f));

		PointF bottom = new PointF (
			labelRect.Left + (labelRect.Width / 3f), labelRect.Bottom);

		// At corner positions (2, 4, 6, 8) the horizontal side is tried first and the vertical
		// side is used if that fails. Direction 0, an anchor inside the label, draws nothing.
		int direction = this.GetDirection (anchor, labelRect);

		ArrayList pens = new ArrayList();
		PointF curvePoint;

		switch (direction)
		{
			case 1:
				curvePoint = new PointF (right.X + radius, right.Y);
				DrawLeaderSegment (g, style, right, curvePoint, probe, anchor,
					curvePoint.X <= anchor.X, pens);
				break;
			case 2:
				curvePoint = new PointF (right.X + radius, right.Y);

				if (!DrawLeaderSegment (g, style, right, curvePoint, probe,
					    anchor, curvePoint.X <= anchor.X, pens))
				{
					curvePoint = new PointF (bottom.X, bottom.Y + radius);
					DrawLeaderSegment (g, style, bottom, curvePoint, probe,
						anchor, curvePoint.Y <= anchor.Y, pens);
				}

				break;
			case 3:
				curvePoint = new PointF (bottom.X, bottom.Y + radius);
				DrawLeaderSegment (g, style, bottom, curvePoint, probe, anchor,
					curvePoint.Y <= anchor.Y, pens);
				break;
			case 4:
				curvePoint = new PointF (left.X - radius, left.Y);

				if (!DrawLeaderSegment (g, style, left, curvePoint, probe,
					    anchor, curvePoint.X >= anchor.X, pens))
				{
					curvePoint = new PointF (bottom.X, bottom.Y + radius);
					DrawLeaderSegment (g, style, bottom, curvePoint, probe,
						anchor, curvePoint.Y <= anchor.Y, pens);
				}

				break;
			case 5:
				curvePoint = new PointF (left.X - radius, left.Y);
				DrawLeaderSegment (g, style, left, curvePoint, probe, anchor,
					curvePoint.X >= anchor.X, pens);
				break;
			case 6:
				curvePoint = new PointF (left.X - radius, left.Y);

				if (!DrawLeaderSegment (g, style, left, curvePoint, probe,
					    anchor, curvePoint.X >= anchor.X, pens))
				{
					curvePoint = new PointF (top.X, top.Y - radius);
					DrawLeaderSegment (g, style, top, curvePoint, probe,
						anchor, curvePoint.Y >= anchor.Y, pens);
				}

				break;
			case 7:
				curvePoint = new PointF (top.X, top.Y - radius);
				DrawLeaderSegment (g, style, top, curvePoint, probe, anchor,
					curvePoint.Y >= anchor.Y, pens);
				break;
			case 8:
				curvePoint = new PointF (right.X + radius, right.Y);

				if (!DrawLeaderSegment (g, style, right, curvePoint, probe,
					    anchor, curvePoint.X <= anchor.X, pens))
				{
					curvePoint = new PointF (top.X, top.Y - radius);
					DrawLeaderSegment (g, style, top, curvePoint, probe,
						anchor, curvePoint.Y >= anchor.Y, pens);
				}

				break;
		}

		// Only the first pen in the list is disposed here.
		if (pens.Count > 0 && pens[0] != null)
		{
			((LinePen)pens[0]).Dispose();
		}

		pens = null;
	}

	/// <summary>
	///   Draws one leader line through the elbow point if its path is clear
	///   of the slices and the elbow lies on the label's side.
	/// </summary>
	/// <returns> true if the line was drawn </returns>
	private bool DrawLeaderSegment (RenderContext g, LineStyle style,
	                                PointF start, PointF curvePoint,
	                                PointF probe, PointF target,
	                                bool onLabelSide, ArrayList pens)
	{
		// The clearance test runs on start, elbow and probe, while the drawn line ends at target.
		// onLabelSide rejects elbows that would pass beyond the anchor.
		ArrayList points = new ArrayList();
		points.Add (start);
		points.Add (curvePoint);
		points.Add (probe);

		if (GeometryHelpers.ArePieSegmentsClear (g, points, style, slices, pens)
		    && onLabelSide)
		{
			GraphicsPath renderingPath = new GraphicsPath();
			renderingPath.AddLine (start, curvePoint);
			renderingPath.AddLine (curvePoint, target);
			// Relies on pens[0] holding a LinePen once the clearance check has passed.
			g.DrawPath ((LinePen)pens[0], renderingPath);
			renderingPath.Dispose();
			return true;
		}

		return false;
	}

	/// <summary>
	///   Gives the side of the rectangle on which the point lies:
	///   0 inside, 1 right, 2 bottom right, 3 bottom, 4 bottom left,
	///   5 left, 6 top left, 7 top, 8 top right.
	/// </summary>
	private int GetDirection (PointF curvePoint, RectangleF rect)
	{
		// Uses screen coordinates with Y growing downward, so "bottom" means a larger Y. A point
		// exactly on an edge counts as within that band.
		int r = 0;

		if (rect.Right < curvePoint.X)
		{
			if (rect.Bottom < curvePoint.Y)
			{
				r = 2;
			}
			else if (rect.Top > curvePoint.Y)
			{
				r = 8;
			}
			else
			{
				r = 1;
			}
		}
		else if (rect.Left > curvePoint.X)
		{
			if (rect.Bottom < curvePoint.Y)
			{
				r = 4;
			}
			else if (rect.Top > curvePoint.Y)
			{
				r = 6;
			}
			else
			{
				r = 5;
			}
		}
		else if (rect.Bottom < curvePoint.Y)
		{
			r = 3;
		}
		else if (rect.Top > curvePoint.Y)
		{
			r = 7;
		}
		else
		{
			r = 0;
		}

		return r;
	}

	/// <summary>
	///   Builds a path with the top and bottom face of every slice.
	/// </summary>
	private GraphicsPath GetSlicesPath()
	{
		// For each slice, the top face and a copy shifted down by aury() are added. The caller
		// owns the path and disposes it.
		GraphicsPath path = new GraphicsPath();

		foreach (DataLabel2 slice in slices)
		{
			RectangleF r = slice.aurx();

			path.AddPie (r.X, r.Y, r.Width, r.Height, slice.aurj(),
				slice.aurk());
			path.AddPie (r.X, r.Y + slice.aury(), r.Width, r.Height,
				slice.aurj(), slice.aurk());
		}

		return path;
	}

	private bool IsLabelInsideSlice (RenderContext g, DataLabel2 slice,
	                                 RectangleF labelRect)
	{
		// Works on a copy, so the optional shrink below does not change the caller's rectangle.
		RectangleF fillRect = new RectangleF (
			labelRect.X, labelRect.Y, labelRect.Width,
			labelRect.Height);

		using (GraphicsPath gp = new GraphicsPath())
		{
			gp.AddRectangle (new RectangleF (this.originX, this.originY,
				this.width, this.height));

			GraphicsPath pieceSection = new GraphicsPath();
			RectangleF r = slice.aurx();

			pieceSection.AddPie (r.X, r.Y, r.Width, r.Height, slice.aurj(),
				slice.aurk());

			using (Region exceptRegion = new Region (gp))
			{
				// XOR of the pie's bounding rectangle with the slice's top face keeps the area not
				// covered by the slice. The label rectangle is then intersected with it, and szi
				// gives the result.
				exceptRegion.Xor (pieceSection);
				pieceSection.Dispose();

				if ((int)slice.ausb().GetLabel2().GetShape2().aebs().bgxn() == 0
				    ||
				    slice.ausb().GetLabel2().GetShape2().aebs().bgxp().IsEmpty)
				{
					// When the shape's bgxn() is 0 or bgxp() is empty, the label rectangle shrinks
					// by DefaultLevelCount on every side before the test.
					fillRect.Inflate ((float)(-PieChartRenderer.DefaultLevelCount),
						(float)(-PieChartRenderer.DefaultLevelCount));
				}

				exceptRegion.Intersect (fillRect);

				return g.ActiveSettings().szi (exceptRegion);
			}
		}
	}

	/// <summary>
	///   Rotates the slice step by step in both directions to find a place
	///   where the label fits inside it.
	/// </summary>
	/// <returns> The label location, or an empty point if none was found </returns>
	private PointF FindLabelLocation (RenderContext g, DataLabel2 slice,
	                                  SizeF labelSize, float rotationAngle)
	{
		const float sensitivity = 0.5f;
		float swept = 0f;
		float inside = 0f;
		PointF location;

		// Slices whose angle is below 90 or within 180-270 are scanned with a positive step first,
		// and the rest with a negative step first. The second direction is tried only if the first
		// finds nothing.
		if (rotationAngle < 90f ||
		    (rotationAngle >= 180f && rotationAngle < 270f))
		{
			if (ScanLabelLocation (g, slice, labelSize, sensitivity,
				    ref swept, ref inside, out location))
			{
				return location;
			}

			if (ScanLabelLocation (g, slice, labelSize, -sensitivity,
				    ref swept, ref inside, out location))
			{
				return location;
			}
		}
		else
		{
			if (ScanLabelLocation (g, slice, labelSize, -sensitivity,
				    ref swept, ref inside, out location))
			{
				return location;
			}

			if (ScanLabelLocation (g, slice, labelSize, sensitivity,
				    ref swept, ref inside, out location))
			{
				return location;
			}
		}

		// An empty point reports failure, and LocateLabel then switches the label to OutsideEnd.
		return PointF.Empty;
	}

	/// <summary>
	///   Rotates the slice by <paramref name="step"/> up to half its sweep and
	///   stops once the label has left the slice after having been inside it.
	/// </summary>
	private bool ScanLabelLocation (RenderContext g, DataLabel2 slice,
	                                SizeF labelSize, float step,
	                                ref float swept, ref float inside,
	                                out PointF location)
	{
		// The scan always restarts from an unrotated copy, and the counters are reset, so the two
		// scan directions do not share progress.
		DataLabel2 pieceRotated = this.Rotate (slice, 0f);
		bool hasPreviousIntersection = false;
		swept = 0f;
		inside = 0f;

		// Stops once the rotated copy's auro() has moved half of aurp() past the original. With a
		// step of 0.5 and aurp() of 40, that is at most 40 rotations.
		while (step > 0f
			       ? pieceRotated.auro() < slice.auro() + (slice.aurp() / 2f)
			       : pieceRotated.auro() > slice.auro() - (slice.aurp() / 2f))
		{
			pieceRotated = this.Rotate (pieceRotated, step);

			RectangleF tempRect = this.GetLabelRect (pieceRotated, labelSize);

			swept = swept + step;

			if (this.IsLabelInsideSlice (g, slice, tempRect))
			{
				inside = inside + step;

				if (!hasPreviousIntersection)
				{
					hasPreviousIntersection = true;
				}
			}
			else if (hasPreviousIntersection)
			{
				// Rotates back to the middle of the span where the label fit. With swept 4.5 and
				// inside 3, the final rotation is 3. A label that fits right up to the end of the
				// scan returns false.
				pieceRotated = this.Rotate (slice, 0f);
				pieceRotated = this.Rotate (pieceRotated, swept - (inside / 2f));

				tempRect = this.GetLabelRect (pieceRotated, labelSize);
				location = tempRect.Location;
				return true;
			}
		}

		location = PointF.Empty;
		return false;
	}

	private DataLabel2 Rotate (DataLabel2 slice, float value)
	{
		return slice.auri (value);
	}

	private RectangleF GetLabelRect (DataLabel2 slice, SizeF labelSize)
	{
		float ca;
		// The label hangs to the left of the point on the right half of the circle (at or below
		// 90, or at or above 270) and above it for angles in [0, 180].
		PointF curvePoint = slice.aurh (0.485f, out ca);

		if (ca <= 90f || ca >= 270f)
		{
			curvePoint.X -= labelSize.Width;
		}

		if (ca >= 0f && ca <= 180f)
		{
			curvePoint.Y -= labelSize.Height;
		}

		return new RectangleF (curvePoint, labelSize);
	}

	/// <summary>
	///   Places the labels, then moves the overlapping groups of labels apart
	///   in up to ten passes.
	/// </summary>
	internal void RelaxLabels (RenderContext g, ChartTitle title,
	                           Rectangle plotArea, ChartSeriesNode series)
	{
		// PlaceLabels must run first, because the grouping and arranging calls work on the
		// rectangles and anchors it stores on each label.
		this.PlaceLabels (g, series);

		int centerX = plotArea.X + plotArea.Width / 2;
		int centerY = plotArea.Y + plotArea.Height / 2;
		int radius = plotArea.Width > plotArea.Height
			? plotArea.Height / 2
			: plotArea.Width / 2;

		// Replaced by a square whose X and Y hold the centre. A 300 by 200 area at the origin
		// becomes (150, 100, 200, 200).
		plotArea = new Rectangle (centerX, centerY, 2 * radius, 2 * radius);

		PieChartRenderer.InitLeaderAnchors (series, (double)radius);
		ArrayList groups = PieChartRenderer.bdwp (series, plotArea);

		for (int pass = 0; pass < 10 && groups.Count > 0; pass++)
		{
			PieChartRenderer.ArrangeLabelGroups (series, (double)radius, groups);

			// The groups are copied before RestoreLabelBounds runs, so SetAnchorsExcept sees them
			// as they were.
			ArrayList snapshot = new ArrayList();

			for (int i = 0; i < groups.Count; i++)
			{
				IndexList group = (IndexList)groups[i];
				IndexList copy = new IndexList();

				for (int j = 0; j < group.Length(); j++)
				{
					copy.Add (group[j]);
				}

				snapshot.Add (copy);
			}

			IndexList arranged = new IndexList();

			PieChartRenderer.RestoreLabelBounds (series, groups, plotArea,
				plotArea, arranged);
			PieChartRenderer.SetAnchorsExcept (series, (double)radius, snapshot,
				arranged);

			groups = PieChartRenderer.bdwp (series, plotArea);

			int count = 0;

			foreach (IndexList group in groups)
			{
				count += group.Length();
			}

			// Stops early once every label still in an overlapping group has been arranged. There
			// are also at most ten passes, and the loop ends when no groups remain.
			if (arranged.Length() == count)
			{
				break;
			}
		}
	}

	/// <summary>
	///   Computes the label rectangles and anchors of the slices without
	///   drawing them.
	/// </summary>
	internal void PlaceLabels (RenderContext g, ChartSeriesNode series)
	{
		// Unlike DrawSliceLabels, this always normalises the percentages and never tries the
		// rounding adjustment.
		PieChartRenderer.NormalizePercentages (series.GetSeriesCollection());

		ChartTitle title = dataSet.GetOwnerSheet();
		double total = 0d;
		float angle;

		foreach (double item in weights)
		{
			total = total + item;
		}

		foreach (DataLabel2 slice in slices)
		{
			if (slice == null || slice.aurq().Length < 1)
			{
				continue;
			}

			ChartElement3 point = slice.ausb();
			ChartSeriesNode owner = point.GetSource().GetOwner2();
			DataLabel3 label = point.GetLabel2();

			if (!label.bvls() || PieChartRenderer.bdwp (point))
			{
				continue;
			}

			double ratio;

			if (total == 0d)
			{
				ratio = 0d;
			}
			else
			{
				ratio = Math.Abs (point.bcio()) / total;
			}

			float maxWidth;

			if (label.GetShape2().aebs().bgxr())
			{
				maxWidth = ((ChartElement)title).Width * 0.175f;
			}
			else
			{
				maxWidth = ((ChartElement)title).Width * 0.2f;
			}

			float maxHeight = ((ChartElement)title).Height;

			SizeF labelSize = PieChartRenderer.bdwp (g, title.GetCanvas(),
				owner.aqes(), point.bcja(), ratio, maxWidth, maxHeight, 0d);

			// Passing null lists skips overlap avoidance, so outside labels keep their plain
			// positions here.
			PointF location = LocateLabel (g, slice, label, title, labelSize,
				null, null);

			RectangleF labelRect = new RectangleF (location, labelSize);
			title.ClampBounds (ref labelRect);

			// The rectangle is stored on the label, with a separate copy in bvkx, and the anchor
			// in bvle. RelaxLabels later works from these values.
			label.bvkw = labelRect;
			label.bvkx = DrawingUtils.CloneRectangleF (labelRect);

			PointF anchor = slice.aurh (0.5f, out angle);

			if (angle >= 0f && angle <= 180f)
			{
				anchor.Y += slice.aury();
			}

			label.bvle = anchor;
		}
	}

	/// <summary>
	///   Finds the data point whose slice lies under the given point.
	/// </summary>
	/// <returns> The data point index, or -1 </returns>
	public int HitTest (PointF p)
	{
		// The first pass checks aurm(p) on each slice in draw order.
		for (int i = 0; i < this.slices.Length; i++)
		{
			if (this.slices[i].aurm (p))
			{
				return (int)this.sliceOrder[i];
			}
		}

		ArrayList arrL = new ArrayList();
		arrL.AddRange (this.slices);

		// The first slice is split at 270 degrees. Its second part replaces it, and a first part
		// with a positive aurk() is appended at the end.
		DataLabel2[] sliceArcs = this.slices[0].aurk (270f);

		if (sliceArcs.Length > 1)
		{
			arrL[0] = sliceArcs[1];

			if (sliceArcs[0].aurk() > 0f)
			{
				arrL.Add (sliceArcs[0]);
			}
		}

		DataLabel2[] tempPS = new DataLabel2[arrL.Count];
		arrL.CopyTo (tempPS);

		int result = -1;
		int hedge = 0, tedge = tempPS.Length - 1;

		// Walks inward from both ends and tests whichever piece comes first by angle. A later hit
		// overwrites an earlier one, so the last piece tested that contains p wins.
		while (hedge <= tedge)
		{
			DataLabel2 tail = tempPS[tedge];
			float tailAngle = 270f - tail.aurj();
			DataLabel2 head = tempPS[hedge];

			if ((head.aurn() + 90f) % 360f < tailAngle)
			{
				if (head.aurj (p))
				{
					result = hedge;
				}

				hedge++;
			}
			else
			{
				if (tail.aurj (p))
				{
					result = tedge;
				}

				tedge--;
			}
		}

		if (result < 0)
		{
			// If nothing was hit, the search runs forward from the slice covering 90 degrees using
			// aurk(p), then backward from there using aurl(p).
			int d = FindStartIndex (tempPS);

			for (int i = d; i < tempPS.Length; i++)
			{
				if (tempPS[i].aurk (p))
				{
					result = i;
					break;
				}
			}

			if (result < 0)
			{
				for (int i = d; i >= 0; i--)
				{
					if (tempPS[i].aurl (p))
					{
						result = i;
						break;
					}
				}
			}
		}

		// The last fallback tests aurn(p) on the original slices.
		if (result < 0)
		{
			for (int i = 0; i < this.slices.Length; i++)
			{
				if (this.slices[i].aurn (p))
				{
					return (int)this.sliceOrder[i];
				}
			}
		}

		if (result > -1)
		{
			// An index equal to slices.Length can only be the appended part of the split first
			// slice, and it wraps to 0. With 5 slices, 5 maps to 0.
			result = result % sliceOrder.Count;
			return (int)this.sliceOrder[result];
		}

		return -1;
	}

	/// <summary>
	///   Finds the first slice that covers the 90 degree direction.
	/// </summary>
	private int FindStartIndex (DataLabel2[] sliceArcs)
	{
		for (int i = 0; i < sliceArcs.Length; i++)
		{
			DataLabel2 sliceArc = sliceArcs[i];

			// A piece covers 90 degrees either directly or by wrapping past 360, where 90 becomes
			// 450. A start of 300 with a sweep of 200 ends at 500, so it matches.
			if ((sliceArc.aurj() <= 90f &&
			     sliceArc.aurj() + sliceArc.aurk() >= 90f)
			    ||
			    (sliceArc.aurj() + sliceArc.aurk() > 360f &&
			     sliceArc.aurj() <= 450f &&
			     sliceArc.aurj() + sliceArc.aurk() >= 450f))
			{
				return i;
			}
		}

		return -1;
	}

	protected RectangleF GetBounds()
	{
		// Needs at least one slice, since the union starts from slices[0].
		RectangleF total = slices[0].ausa();

		for (int i = 1; i < slices.Length; i++)
		{
			total = RectangleF.Union (total, slices[i].ausa());
		}

		return total;
	}

	/// <summary>
	///   Scales and moves the slices so that the given rectangle fits the pie's
	///   size and origin.
	/// </summary>
	/// <param name="initRect"> The current bounds of the slices </param>
	protected void SetBounds (RectangleF initRect)
	{
		RectangleF curRect;
		// Example: a width of 200 and a union width of 250 give a ratio of 0.8. Positions are only
		// shifted so the union's corner lands on the origin; they are not scaled.
		float rectWidthRatio = width / initRect.Width;
		float rectHeightRatio = height / initRect.Height;

		float xOffset = initRect.X - originX;
		float yOffset = initRect.Y - originY;

		foreach (DataLabel2 ps in slices)
		{
			curRect = ps.aurx();
			float newX = curRect.X - xOffset;
			float newY = curRect.Y - yOffset;
			float newWidth = curRect.Width * rectWidthRatio;
			float newHeight = curRect.Height * rectHeightRatio;
			// The side offset is scaled with the height ratio so the sides stay in proportion to
			// the faces.
			float depthOffset = ps.aury() * rectHeightRatio;

			ps.auri (newX, newY, newWidth, newHeight, depthOffset);
		}
	}

	/// <returns> The largest explode factor in use </returns>
	protected float GetMaxExplode()
	{
		float max = 0f;

		// Entries beyond the number of weights are ignored.
		for (int i = 0; i < explodes.Length && i < weights.Length; i++)
		{
			if (explodes[i] > max) { max = explodes[i]; }
		}

		return max;
	}

	/// <returns> The size of a single slice ellipse </returns>
	protected SizeF GetInnerSize()
	{
		// Example: 200 by 150, largest explode 0.25 and depth 0.2 give 160 by 96. Ninety-six plus
		// GetRadius's 24 equals 150 / 1.25.
		float factor = 1f + GetMaxExplode();

		float newWidth = width / factor;

		float newHeight = height / factor * (1f - depth);

		return new SizeF (newWidth, newHeight);
	}

	protected SizeF GetOuterSize()
	{
		float maxExplode = GetMaxExplode();

		// Twice the room an exploded slice can move. LayoutSlices adds half of it to the origin,
		// so the pie is centred within its margins.
		float offsetX = GetInnerSize().Width * maxExplode;

		float offsetY = GetInnerSize().Height * maxExplode;

		return new SizeF (offsetX, offsetY);
	}

	protected float GetRadius()
	{
		return height / (1f + GetMaxExplode()) * depth;
	}

	/// <summary>
	///   Creates the slices from the weights, ordered so that the slice
	///   crossing 270 degrees and those after it come first.
	/// </summary>
	protected void LayoutSlices()
	{
		// Example with weights 1, 1, 2 and start angle 0: the slices span 0-90, 90-180 and
		// 180-360. The third crosses 270 and is moved to the front, so sliceOrder becomes [2, 0,
		// 1].
		double total = 0d;

		foreach (double v in weights)
		{
			total = total + v;
		}

		SizeF innerSize = GetInnerSize();
		SizeF outerSize = GetOuterSize();

		// Once explodeIndex reaches this index it stops, so the last factor applies to all
		// remaining slices.
		int lastExplodeIndex = explodes.Length - 1;

		ArrayList ordered = new ArrayList();
		sliceOrder.Clear();

		int colorIndex = 0;
		int insertIndex = -1;
		int explodeIndex = 0;
		double restTotalAngle = startAngle;

		for (int numData = 0; numData < weights.Length; numData++)
		{
			double curPiece = weights[numData] / total * 360d;
			float offsetX = explodes[explodeIndex];
			float offsetY = explodes[explodeIndex];

			if (offsetX > 0f)
			{
				// An exploded slice is pushed along the angle at its middle.
				SizeF extra = GetPointOffset (
					(float)(restTotalAngle + curPiece / 2d),
					explodes[explodeIndex]);

				offsetX = extra.Width;
				offsetY = extra.Height;
			}

			DataLabel2 ps;

			// The highlighted index goes through the overload that takes no data point and shades
			// the colour.
			if (numData == this.highlightIndex)
			{
				ps = CreateSlice (originX + outerSize.Width / 2f + offsetX,
					originY + outerSize.Height / 2f + offsetY,
					innerSize.Width, innerSize.Height, GetRadius(),
					(float)(restTotalAngle % 360d), (float)curPiece,
					palette[colorIndex], sliceStyle, labelAnchor, scale);
			}
			else
			{
				ChartElement3 point = (dataSet != null &&
				                       numData < dataSet.Count)
					? dataSet.GetPointAt (numData)
					: null;
				ps = CreateSlice (originX + outerSize.Width / 2f + offsetX,
					originY + outerSize.Height / 2f + offsetY,
					innerSize.Width, innerSize.Height, GetRadius(),
					(float)(restTotalAngle % 360d), (float)curPiece,
					palette[colorIndex], sliceStyle, labelAnchor, scale, point);
			}

			ps.auri (labels[numData]);

			// The slice crossing 270 degrees, or one that wraps past 270 again beyond 630, starts
			// the front group. Every later slice is inserted right after the previous member of
			// that group.
			if (insertIndex > -1 ||
			    (restTotalAngle <= 270d && restTotalAngle + curPiece > 270d ||
			     restTotalAngle >= 270d && restTotalAngle + curPiece > 630d))
			{
				insertIndex++;
				ordered.Insert (insertIndex, ps);
				sliceOrder.Insert (insertIndex, numData);
			}
			else
			{
				ordered.Add (ps);
				sliceOrder.Add (numData);
			}

			if (explodeIndex < lastExplodeIndex)
			{
				explodeIndex++;
			}

			colorIndex++;

			if (colorIndex >= palette.Length)
			{
				colorIndex = 0;
			}

			restTotalAngle = restTotalAngle + curPiece;

			// Keeps the running angle in (0, 360], so the crossing test above compares against one
			// turn.
			if (restTotalAngle > 360d)
			{
				restTotalAngle = restTotalAngle - 360d;
			}
		}

		slices = new DataLabel2[ordered.Count];

		for (int i = 0; i < ordered.Count; i++)
		{
			slices[i] = (DataLabel2)ordered[i];
		}
	}

	protected DataLabel2 CreateSlice (float xValue, float yValue,
	                                  float sliceWidth, float sliceHeight,
	                                  float sliceDepth, float rotationAngle,
	                                  float sweepAngle, Color color,
	                                  SliceStyle style, LabelAnchor anchor,
	                                  float sliceScale, ChartElement3 point)
	{
		// The angle is reduced modulo 360 again, so callers may pass angles up to 720.
		return new DataLabel2 (xValue, yValue, sliceWidth, sliceHeight,
			sliceDepth, rotationAngle % 360f, sweepAngle, color, style, anchor,
			sliceScale, point);
	}

	protected DataLabel2 CreateSlice (float xValue, float yValue,
	                                  float sliceWidth, float sliceHeight,
	                                  float sliceDepth, float rotationAngle,
	                                  float sweepAngle, Color color,
	                                  SliceStyle style, LabelAnchor anchor,
	                                  float sliceScale)
	{
		// Slices built without a data point get a shaded version of their palette colour.
		Color shadedColor = ColorHelper.bhao (color, ColorHelper.bham);

		return new DataLabel2 (xValue, yValue, sliceWidth, sliceHeight,
			sliceDepth, rotationAngle % 360f, sweepAngle, shadedColor, style,
			anchor, sliceScale);
	}

	/// <summary>
	///   Gets the offset by which a slice is exploded along the given angle.
	/// </summary>
	protected SizeF GetPointOffset (float angle, float explode)
	{
		if (explode == 0f)
		{
			return SizeF.Empty;
		}

		// The offset is half the inner size times the factor, along the angle. With an inner size
		// of 160 by 96, a factor of 0.25 and 90 degrees, it is about (0, 12), downward on screen.
		float offsetX = (float)(GetInnerSize().Width * explode / 2f *
			Math.Cos (angle * Math.PI / 180d));
		float offsetY = (float)(GetInnerSize().Height * explode / 2f *
			Math.Sin (angle * Math.PI / 180d));

		return new SizeF (offsetX, offsetY);
	}

	/// <summary>
	///   Draws the slice sides from back to front.
	/// </summary>
	protected void DrawSlices (RenderContext g)
	{
		// Works on a copy, so splitting the first slice does not change the slices array.
		ArrayList list = new ArrayList();

		for (int k = 0; k < slices.Length; k++)
		{
			list.Add (slices[k]);
		}

		DataLabel2 first = slices[0];

		// A first slice that wraps past 450 degrees is split at 0 or 180 so that each part is
		// drawn in its proper turn. A zero-sweep part is dropped.
		if (first.aurj() > 90f && first.aurj() <= 270f &&
		    first.aurj() + first.aurk() > 450f)
		{
			DataLabel2[] parts = ((DataLabel2)list[0]).aurk (0f);
			list[0] = parts[0];

			if (parts[1].aurk() > 0f)
			{
				list.Insert (1, parts[1]);
			}
		}
		else if (first.aurj() > 270f && first.aurj() + first.aurk() > 450f ||
		         first.aurj() < 90f && first.aurj() + first.aurk() > 270f)
		{
			DataLabel2[] parts = ((DataLabel2)list[0]).aurk (180f);
			list[0] = parts[1];

			if (parts[0].aurk() > 0f)
			{
				list.Add (parts[0]);
			}
		}

		((DataLabel2)list[0]).aurm (g);

		// Walks inward from both ends and draws the piece with the larger clamped angle first.
		// Angles outside 0-180 count as 0.
		int i = 1;
		int j = list.Count - 1;

		while (i < j)
		{
			DataLabel2 right = (DataLabel2)list[j];
			float rotationAngle2 = right.aurj() - 90f;

			if (rotationAngle2 > 180f || rotationAngle2 < 0f)
			{
				rotationAngle2 = 0f;
			}

			DataLabel2 left = (DataLabel2)list[i];
			float rotationAngle1 = (450f - left.aurn()) % 360f;

			if (rotationAngle1 > 180f || rotationAngle1 < 0f)
			{
				rotationAngle1 = 0f;
			}

			if (rotationAngle1 >= rotationAngle2)
			{
				left.aurm (g);
				i++;
			}
			else if (rotationAngle1 < rotationAngle2)
			{
				right.aurm (g);
				j--;
			}
		}

		((DataLabel2)list[j]).aurm (g);
	}

	/// <summary>
	/// Each slice's auro(g) runs in draw order.
	/// </summary>
	protected void DrawSliceFills (RenderContext g)
	{
		foreach (DataLabel2 p in slices)
		{
			p.auro (g);
		}
	}

	/// <summary>
	/// Each slice's aurp(g) runs after everything else, in draw order.
	/// </summary>
	protected void DrawSliceOutlines (RenderContext g)
	{
		foreach (DataLabel2 p in slices)
		{
			p.aurp (g);
		}
	}
}
