/*
 * Models a bar-code ActiveX control bound to a shape. The constructor fixes the class id, derives
 * its encoded form, scales the shape size into Width and Height, and marks the control visible.
 * Initialize then supplies the default style, line weight, direction, background colour and
 * caption. Persistence is declared as a property bag, and InitializeWith returns 0 whatever id it
 * is given. The OLE colour properties and the Get/Set pairs read and write the backing fields
 * directly, with no checks.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;

internal sealed class BarCodeActiveXControl : ActiveXControl
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Width;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Height;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Style;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int SubStyle;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int LineWeight;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Direction;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Validation;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal bool VisibleValue;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal string CaptionValue;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int ForeColorValue;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int BackColorValue;

	internal BarCodeActiveXControl(Shape shape) 
		: base(shape)
	{
		base.cdgq = ControlTypeMap.UnknownControlClsid;
		// cdgl is derived from cdgq, so cdgq has to be assigned first; swapping these two lines
		// would encode whatever cdgq held before.
		base.cdgl = Base64Helper2.bvvb(new Guid(base.cdgq));
		// The cast truncates toward zero: a shape 10 wide gives 255, and one 1.3 wide gives 33
		// (from 33.15).
		this.Width = (int)(shape.Width * 25.5);
		this.Height = (int)(shape.Height * 25.5);
		// Visibility is set here rather than in Initialize, so a control that is never initialized
		// still reports itself visible.
		this.VisibleValue = true;
	}

	internal override void Initialize()
	{
		// Initialize leaves ForeColorValue and Validation at whatever they already hold, which is
		// 0 on a fresh instance.
		this.Style = 0;
		this.SubStyle = 0;
		this.LineWeight = 1;
		this.Direction = 3;
		this.BackColorValue = 0xffffff;
		this.CaptionValue = StringTable.xjd(-301377917);
	}
	
	public override ControlType Type
	{
		get
		{
			return ControlType.BarCode;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override ActiveXPersistenceType PersistenceType()
	{
		return ActiveXPersistenceType.PropertyBag;
	}

	internal override int InitializeWith(ControlPropertyId id)
	{
		return 0;
	}

	public override int ForeOleColor
	{
		get
		{
			return this.ForeColorValue;
		}
		set
		{
			this.ForeColorValue = value;
		}
	}

	public override int BackOleColor
	{
		get
		{
			return this.BackColorValue;
		}
		set
		{
			this.BackColorValue = value;
		}
	}

	public bool GetVisible()
	{
		return this.VisibleValue;
	}

	public void SetVisible(bool value)
	{
		this.VisibleValue = value;
	}

	public string GetCaption()
	{
		return this.CaptionValue;
	}

	public void SetCaption(string value)
	{
		this.CaptionValue = value;
	}
}
