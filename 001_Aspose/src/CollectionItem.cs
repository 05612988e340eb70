/*
 * Stores the settings of one chart collection item (scale, offset, rotation, visibility, lock,
 * label text and position, precision, values and threshold) through get/set pairs. It also builds
 * label text from them. BuildLabelText reads Position and the owner's descriptor. SetCustomText
 * and SetCustomTextFlag decide whether that generated text or the stored string is returned.
 * ResetState and NeedsRefresh work through Style and Brush, so both must be assigned before those
 * calls. Disposal runs once through ReleaseResources.
 */
using System;
using System.Drawing;

internal abstract class CollectionItem : System.IDisposable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	protected ItemCollection6 Owner;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected LineStyle Style;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected double Scale;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected bool HiddenFlag;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected bool LockedFlag;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected double Offset;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected double Rotation;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected bool CustomTextFlag;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected string CustomText;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected int MinSize;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected int Precision;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected ItemValue Position;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected ChartLabelBase Brush;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected double[] Values;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected double Threshold;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool rotationSet;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int ordinal;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool dirty;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool disposed;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal PointF Anchor = PointF.Empty;

	/// <summary>
	/// Sets the defaults: MinSize and Precision start at 2, Position at value 0, and CustomText at
	/// an empty string. Style, Brush and Values stay null.
	/// </summary>
	internal CollectionItem(ChartElement chart, ItemCollection6 owner)
	{
		this.Owner = owner;
		this.Scale = 0.0;
		this.HiddenFlag = false;
		this.LockedFlag = false;
		this.Offset = 0.0;
		this.Rotation = 0.0;
		this.CustomTextFlag = false;
		this.CustomText = string.Empty;
		this.MinSize = 2;
		this.Precision = 2;
		this.Position = (ItemValue)0;
	}
	public LineStyle GetStyle()
	{
		return this.Style;
	}
	public ItemCollection6 GetOwner()
	{
		return this.Owner;
	}
	public double GetScale()
	{
		return this.Scale;
	}
	public void SetScale(double c)
	{
		this.Scale = c;
	}
	public bool IsHidden()
	{
		return this.HiddenFlag;
	}
	public void SetHidden(bool c)
	{
		this.HiddenFlag = c;
	}
	public bool IsLocked()
	{
		return this.LockedFlag;
	}
	public void SetLocked(bool c)
	{
		this.LockedFlag = c;
	}
	public double GetOffset()
	{
		return this.Offset;
	}
	public void SetOffset(double c)
	{
		this.Offset = c;
	}
	public double GetRotation()
	{
		return this.Rotation;
	}
	/// <summary>
	/// Besides storing the angle, this marks the rotation as explicit. ExplicitValueSet then
	/// returns true even after SetRotation(0.0), so an explicit zero can be told apart from the
	/// default.
	/// </summary>
	public void SetRotation(double c)
	{
		this.Rotation = c;
		this.rotationSet = true;
	}
	internal bool ExplicitValueSet()
	{
		return this.rotationSet;
	}
	public bool IsCustomText()
	{
		return this.CustomTextFlag;
	}
	public void SetCustomTextFlag(bool c)
	{
		this.CustomTextFlag = c;
	}
	/// <summary>
	/// When the flag is set, the text is assembled from a fragment chosen by Position, the series
	/// name from the owner's descriptor, and a common suffix. Position 3 also puts Precision first,
	/// so Precision 2 yields text starting with "2". Positions outside 0 to 5 give an empty string.
	/// When the flag is clear, the stored CustomText is returned as is.
	/// </summary>
	public string BuildLabelText()
	{
		if (this.IsCustomText())
		{
			DataPoint point = this.Owner.GetDescriptor();
			switch (this.GetPosition())
			{
			case (ItemValue)1:
				return StringTable.xjd(-300959455) + point.GetSeriesName() + StringTable.xjd(-301355198);
			case (ItemValue)0:
				return StringTable.xjd(-300959469) + point.GetSeriesName() + StringTable.xjd(-301355198);
			case (ItemValue)2:
				return StringTable.xjd(-300959475) + point.GetSeriesName() + StringTable.xjd(-301355198);
			case (ItemValue)4:
				return StringTable.xjd(-300959367) + point.GetSeriesName() + StringTable.xjd(-301355198);
			case (ItemValue)5:
				return StringTable.xjd(-300959372) + point.GetSeriesName() + StringTable.xjd(-301355198);
			case (ItemValue)3:
				return this.Precision.ToString() + StringTable.xjd(-300959385) + point.GetSeriesName() + StringTable.xjd(-301355198);
			default:
				return string.Empty;
			}
		}
		return this.CustomText;
	}
	/// <summary>
	/// Storing text clears the flag, so the next BuildLabelText returns this string. Calling
	/// SetCustomTextFlag(true) afterwards switches back to generated text.
	/// </summary>
	public void SetCustomText(string c)
	{
		this.CustomText = c;
		this.SetCustomTextFlag(false);
	}
	public int GetMinSize()
	{
		return this.MinSize;
	}
	public void SetMinSize(int c)
	{
		this.MinSize = c;
	}
	public int GetPrecision()
	{
		return this.Precision;
	}
	public void SetPrecision(int c)
	{
		this.Precision = c;
	}
	public ItemValue GetPosition()
	{
		return this.Position;
	}
	public void SetPosition(ItemValue c)
	{
		this.Position = c;
	}
	public ChartLabelBase GetBrush()
	{
		return this.Brush;
	}
	internal double[] GetValues()
	{
		return this.Values;
	}
	internal void SetValues(double[] c)
	{
		this.Values = c;
	}
	internal double GetThreshold()
	{
		return this.Threshold;
	}
	internal void SetThreshold(double c)
	{
		this.Threshold = c;
	}
	public int GetOrdinal()
	{
		return this.ordinal;
	}
	public void SetOrdinal(int c)
	{
		this.ordinal = c;
	}
	internal bool IsDirty2()
	{
		return this.dirty;
	}
	internal void SetDirty(bool c)
	{
		this.dirty = c;
	}
	/// <summary>
	/// Virtual so derived items can extend the reset. Style and Brush must both be non-null, or a
	/// NullReferenceException is thrown.
	/// </summary>
	internal virtual void ResetState()
	{
		this.GetStyle().bgxs();
		this.GetBrush().ResetLayout();
	}
	/// <summary>
	/// True only when Style.bgxr() returns false and the item is not hidden. A hidden item never
	/// needs a refresh, whatever its style.
	/// </summary>
	internal bool NeedsRefresh()
	{
		return !this.GetStyle().bgxr() && !this.HiddenFlag;
	}
	~CollectionItem()
	{
		this.ReleaseResources(false);
	}
	public void Dispose()
	{
		this.ReleaseResources(true);
		GC.SuppressFinalize(this);
	}
	/// <summary>
	/// The disposed flag lets the body run once. The brush is disposed only on the explicit path (c
	/// true), never from the finalizer.
	/// </summary>
	protected virtual void ReleaseResources(bool c)
	{
		if (!this.disposed)
		{
			if (c && this.Brush != null)
			{
				((System.IDisposable)this.Brush).Dispose();
			}
			this.disposed = true;
		}
	}
}
