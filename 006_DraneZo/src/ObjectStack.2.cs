/*
 * Object list used as a stack of document items, with top at index Size-1. Push only admits
 * DocumentItem values, while the float and string overloads wrap their argument and push it
 * directly. Markers of type NamedValueNode split the stack into groups that CountToMarker
 * measures, and Save and Restore bracket a section so it can be cut back to the recorded size.
 */
using System;

internal class ObjectStack : ObjectList
{
	protected internal int SavedIndex = -1;

	public ObjectStack()
	{
	}

	public override object Push(object value)
	{
		if (value == null)
		{
			throw new ArgumentException(StringTable5.Lookup(-845022553));
		}
		if (!(value is DocumentItem))
		{
			throw new ArgumentException(StringTable5.Lookup(-845022390) + ((value == null) ? ((string)null) : value.ToString()));
		}
		return base.Push(value);
	}

	public virtual object Add(float value)
	{
		return base.Push(new DoubleValue(value));
	}

	public virtual object Add(string value)
	{
		return base.Push(new NamedKey(value));
	}

	public virtual DocumentItem Peek2()
	{
		return (DocumentItem)Peek();
	}

	/// <summary>
	/// Depth 0 is the top, so with Size 3 depth 0 reads Items[2], and a depth of Size or more gives
	/// null.
	/// </summary>
	public virtual DocumentItem PeekAt(int depth)
	{
		if (depth >= Size)
		{
			return null;
		}
		return (DocumentItem)Items[Size - depth - 1];
	}

	/// <summary>
	/// An empty stack yields null instead of throwing, and the popped slot keeps its reference.
	/// </summary>
	public override object Pop()
	{
		if (Size == 0)
		{
			return null;
		}
		Size--;
		return Items[Size];
	}

	public virtual DocumentItem PopItem()
	{
		return (DocumentItem)Pop();
	}

	/// <summary>
	/// Scans from the bottom, returning the first match or -1.
	/// </summary>
	public override int IndexOf(object value)
	{
		int result = -1;
		for (int i = 0; i < Size; i++)
		{
			if (Items[i].Equals(value))
			{
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Bounds are checked against the backing array length, so slots above Size can also be
	/// exchanged.
	/// </summary>
	public override object Exchange(int index, object value)
	{
		if (index > -1 && index < Items.Length)
		{
			object result = Items[index];
			Items[index] = value;
			return result;
		}
		throw new IndexOutOfRangeException();
	}

	/// <summary>
	/// Counts items above the nearest marker, for example marker,a,b gives 2, and returns -1 when
	/// no marker exists.
	/// </summary>
	public virtual int CountToMarker()
	{
		int count = 0;
		int index;
		for (index = Size - 1; index >= 0 && !(Items[index] is NamedValueNode); index--)
		{
			count++;
		}
		if (index < 0)
		{
			return -1;
		}
		return count;
	}

	public virtual NamedValueNode PopMarker()
	{
		return (NamedValueNode)base.Pop();
	}

	public virtual void Save()
	{
		SavedIndex = Size;
		SetSize(SavedIndex);
	}

	/// <summary>
	/// Truncates to the size recorded by Save once, then clears the record so a second Restore has
	/// no effect.
	/// </summary>
	public virtual void Restore()
	{
		if (SavedIndex >= 0)
		{
			SetSize(SavedIndex);
			SavedIndex = -1;
		}
	}

	/// <summary>
	/// Copies from the bottom up, as many items as the target array holds.
	/// </summary>
	public virtual void CopyTo(ArrayNode target)
	{
		for (int i = 0; i < target.Size(); i++)
		{
			target.Set(i, (DocumentItem)Items[i]);
		}
	}

	public virtual void Reset3()
	{
	}
}
