/*
 * Holds an element's location, size, raw bytes, selection and dirty state, z-index and parent key,
 * accepts visitors, and sorts by ZIndex.
 */
using System;
using System.Drawing;

internal sealed class PositionedElement2 : IVisitorTarget, IComparable<PositionedElement2>
{
	private PointF _origin;

	private SizeF _displaySize;

	private byte[] _bytes;

	private bool _isSelected;

	private bool _dirty;

	internal bool ClippedAndMerged;

	internal int ZIndex;

	private ElementKey _parent;

	public PointF GetLocation()
	{
		return _origin;
	}

	public void SetLocation(PointF value)
	{
		_origin = value;
	}

	public SizeF GetSize()
	{
		return _displaySize;
	}

	public void SetSize(SizeF value)
	{
		_displaySize = value;
	}

	/// <summary>
	/// Returns the stored array itself, so writes through it change this element's data.
	/// </summary>
	public byte[] GetData()
	{
		return _bytes;
	}

	public void SetData(byte[] value)
	{
		_bytes = value;
	}

	public bool IsSelected()
	{
		return _isSelected;
	}

	public void SetSelected(bool value)
	{
		_isSelected = value;
	}

	internal bool IsDirty()
	{
		return _dirty;
	}

	internal void SetDirty(bool value)
	{
		_dirty = value;
	}

	public ElementKey GetParent()
	{
		return _parent;
	}

	public void SetParent(ElementKey value)
	{
		_parent = value;
	}

	public void Accept(IVisitor5 visitor)
	{
		IVisitor5 v = visitor;
		v.Visit(this);
	}

	/// <summary>
	/// Compares by ZIndex alone, ascending: ZIndex 2 against 5 gives -1, equal ZIndex gives 0
	/// whatever the other fields hold, and a null argument throws NullReferenceException.
	/// </summary>
	public int CompareTo(PositionedElement2 obj)
	{
		if (ZIndex > obj.ZIndex)
		{
			return 1;
		}
		if (ZIndex < obj.ZIndex)
		{
			return -1;
		}
		return 0;
	}
}
