/*
 * Base class holding text formatting state for an AxisLayoutData owner: text, flags, direction,
 * index, scale, rotation, color and two fonts. Rotation is tied to IsAutoValue: setting an angle
 * turns auto off, reading while auto is on gives 0, and turning auto on clears the stored angle.
 * GetLayoutMode folds the stacked and wrapped flags into one code. The class owns drawingFont and
 * releases it through the standard Dispose pattern.
 */
using System;
using System.Diagnostics;
using System.Drawing;

internal abstract class TextFormatBase : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	protected AxisLayoutData Owner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected string DisplayText = string.Empty;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool IsEnabled = true;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected int scaleFactor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float FontSize;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected int rotationAngle;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool IsAutoValue = true;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Font drawingFont;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Aspose.Cells.Font CellsFont;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Color fontColor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool isWrapped;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool isOverlay;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Aspose.Cells.TextDirectionType textDirection;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool IsStacked;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected int Index;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Aspose.Cells.Charts.TickLabelItem[] DynamicStringItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Aspose.Cells.Charts.TickLabelAlignmentType TickLabelAlignment;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isDisposed = false;

	internal TextFormatBase(AxisLayoutData owner)
	{
		this.Owner = owner;
		// A new instance starts with scaleFactor 100, IsEnabled and IsAutoValue true, and
		// DisplayText empty.
		this.scaleFactor = 100;
	}

	internal AxisLayoutData GetOwner()
	{
		return this.Owner;
	}

	public virtual Font GetDrawingFont()
	{
		return this.drawingFont;
	}

	public virtual void SetDrawingFont(Font value)
	{
		// The previous font is not disposed here; only the font held when Dispose runs is
		// released.
		this.drawingFont = value;
	}

	public Aspose.Cells.Font GetCellsFont()
	{
		return this.CellsFont;
	}

	public void SetCellsFont(Aspose.Cells.Font value)
	{
		this.CellsFont = value;
	}

	public virtual Color GetFontColor()
	{
		return this.fontColor;
	}

	public virtual void SetFontColor(Color value)
	{
		this.fontColor = value;
	}

	public string GetDisplayText()
	{
		return this.DisplayText;
	}

	public void SetDisplayText(string value)
	{
		this.DisplayText = value;
	}

	public bool GetIsEnabled()
	{
		return this.IsEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		this.IsEnabled = value;
	}

	public int GetScaleFactor()
	{
		return this.scaleFactor;
	}

	public void SetScaleFactor(int value)
	{
		this.scaleFactor = value;
	}

	public int GetRotationAngle()
	{
		// While auto is on, any stored angle is ignored: SetRotationAngle(45) followed by
		// SetIsAutoValue(true) reads back 0, and setting auto to false again still reads 0.
		if (this.IsAutoValue)
		{
			return 0;
		}

		return this.rotationAngle;
	}

	public void SetRotationAngle(int value)
	{
		this.rotationAngle = value;
		this.IsAutoValue = false;
	}

	public bool GetIsStacked()
	{
		return this.IsStacked;
	}

	public void SetIsStacked(bool value)
	{
		this.IsStacked = value;
	}

	public bool GetIsWrapped()
	{
		return this.isWrapped;
	}

	public void SetIsWrapped(bool value)
	{
		this.isWrapped = value;
	}

	public Aspose.Cells.TextDirectionType GetTextDirection()
	{
		return this.textDirection;
	}

	public void SetTextDirection(Aspose.Cells.TextDirectionType value)
	{
		this.textDirection = value;
	}

	public bool GetIsOverlay()
	{
		return this.isOverlay;
	}

	public void SetIsOverlay(bool value)
	{
		this.isOverlay = value;
	}

	public bool GetIsAutoValue()
	{
		return this.IsAutoValue;
	}

	public void SetIsAutoValue(bool value)
	{
		this.IsAutoValue = value;
		if (value)
		{
			this.rotationAngle = 0;
		}
	}

	public int GetIndex()
	{
		return this.Index;
	}

	public void SetIndex(int value)
	{
		this.Index = value;
	}

	internal int GetLayoutMode()
	{
		// Stacked takes precedence over wrapped: both set gives 1, wrapped alone gives 2, and
		// neither gives 0.
		if (this.GetIsStacked())
		{
			return 1;
		}

		if (this.GetIsWrapped())
		{
			return 2;
		}

		return 0;
	}

	internal float GetScaledFontSize()
	{
		// The value measured for the drawing font is rounded up to a whole number and then
		// returned as a float.
		return DrawingUtils.CeilingToInt((double)this.GetOwner().bsjv().xdv().zld().szh(this.GetDrawingFont()));
	}

	internal void ApplyFontColor()
	{
		// Both calls go through the virtual getter and setter, so subclasses that override them
		// read and store the grayscale color.
		this.SetFontColor(GeometryHelpers.ToGrayscale(this.GetFontColor()));
	}

	~TextFormatBase()
	{
		// The finalizer passes false, so drawingFont is released only on an explicit Dispose.
		this.ReleaseResources(false);
	}

	public void Dispose()
	{
		this.ReleaseResources(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void ReleaseResources(bool disposing)
	{
		// isDisposed turns repeated calls into no-ops; an override that skips the base call leaves
		// drawingFont undisposed.
		if (!this.isDisposed)
		{
			if (disposing && this.drawingFont != null)
			{
				this.drawingFont.Dispose();
			}

			this.isDisposed = true;
		}
	}
}
