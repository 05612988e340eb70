/*
 * Holds a sequence of T0 values and walks it by index. A lone item sits in singleItem, and the
 * items list takes over once a second item arrives, so GetCount, HasNext and NextItem each check
 * singleItem first. Subclasses can reshape returned values through ConvertItem, and errorMessage
 * labels the exceptions that NextItem throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class ItemSequence5<T0>
{
	/// <summary>
	/// ctor
	/// </summary>
	public ItemSequence5(IObjectStore doc, string type)
	{
		errorMessage = type;
		store = doc;
	}
	public ItemSequence5(IObjectStore doc, string type, T0 value)
		: this(doc, type)
	{
		Add(value);
	}
	public ItemSequence5(IObjectStore doc, string type, System.Collections.Generic.IList<T0> values)
		: this(doc, type)
	{
		// The given list is kept as it is, so later Add calls append to it.
		singleItem = default(T0);
		items = values;
	}
	/// <summary>
	/// Add a new Item to the List
	/// </summary>
	public void Add(T0 item)
	{
		// Null items are ignored and never counted.
		if (item == null)
		{
			return;
		}
		if (items != null)
		{
			items.Add(item);
		}
		else if (singleItem == null)
		{
			singleItem = item;
		}
		else
		{
			// On the second item, the lone item moves into a new list ahead of the new one, and
			// singleItem is cleared so that GetCount reads the list.
			items = new System.Collections.Generic.List<T0>(5);
			items.Add(singleItem);
			singleItem = default(T0);
			items.Add(item);
		}
	}
	public virtual void Reset()
	{
		index = 0;
		wasReset = true;
	}

	/// <summary>
	/// Check if there are additional Objects left
	/// </summary>
	public bool HasNext()
	{
		if (singleItem != null && index < 1)
		{
			return true;
		}
		if (items != null)
		{
			return index < items.Count;
		}
		return false;
	}

	/// <summary>
	/// return the next Object
	/// </summary>
	public virtual object Next()
	{
		return NextItem();
	}

	/// <summary>
	/// cast the Next object
	/// </summary>
	protected object NextItem()
	{
		int count;
		count = GetCount();
		if (count == 0)
			throw new EmptyCollectionException(errorMessage);
		if (index >= count)
		{
			// Past the end with a count of one, ConvertItem receives singleItem again instead of
			// an exception being thrown; larger counts throw DataException.
			if (count == 1)
			{ return ConvertItem(singleItem); }
			else
				throw new DataException(errorMessage);
		}
		if (singleItem != null)
		{
			index++;
			return ConvertItem(singleItem);
		}
		else
		{
			return ConvertItem(items[index++]);
		}
	}

	/// <summary>
	/// cast requested elements
	/// </summary>
	protected virtual object ConvertItem(T0 item)
	{
		return item;
	}
	/// <summary>
	/// Count elements
	/// </summary>
	public int GetCount()
	{
		if (singleItem != null)
		{
			return 1;
		}
		else if (items != null)
		{
			return items.Count;
		}
		else
		{
			return 0;
		}
	}
	public string GetErrorMessage()
	{
		return errorMessage;
	}
	protected int index;
	protected T0 singleItem;
	protected System.Collections.Generic.IList<T0> items;
	protected bool wasReset;
	protected string errorMessage;
	protected IObjectStore store;
}
