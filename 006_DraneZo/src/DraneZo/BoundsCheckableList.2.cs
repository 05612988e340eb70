namespace DraneZo;

/// <summary>
/// Represent a list of IBoundsCheckableItem items.
/// </summary>
/// <typeparam name="T">Type of item in list.</typeparam>
public class BoundsCheckableList<T> : System.Collections.Generic.IList<T>, System.Collections.Generic.ICollection<T>, System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable where T : IBoundsCheckableItem
{
	/// <summary>
	/// List of collection items.
	/// </summary>
	protected readonly System.Collections.Generic.List<T> Items = new System.Collections.Generic.List<T>();

	/// <summary>
	/// Add handles only Default and ThrowExceptionIfDoesNotFit. Any other mode makes Add throw
	/// NotSupportedException.
	/// </summary>
	private BoundsCheckMode boundsCheckMode;

	/// <summary>
	/// The container size is validated only when the mode is not Default. With the parameterless
	/// constructor both sizes stay 0, so a later switch to a checking mode needs the overload that
	/// also takes a size.
	/// </summary>
	private double containerHeight;

	private double containerWidth;

	/// <summary>
	/// Initializes a new instance of the BoundsCheckableList class.
	/// </summary>
	public BoundsCheckableList()
	{
	}

	/// <summary>
	/// Initializes a new instance of the BoundsCheckableList class.
	/// </summary>
	/// <param name="boundsCheckMode">Mode of behavior if item does not fit in container.</param>
	/// <param name="containerWidth">Width of container in points.</param>
	/// <param name="containerHeight">Height of container in points.</param>
	public BoundsCheckableList(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
	{
		// The size must be stored before SetBoundsCheckMode, which validates it.
		this.containerWidth = containerWidth;
		this.containerHeight = containerHeight;
		SetBoundsCheckMode(boundsCheckMode);
	}

	/// <summary>
	/// Add an item in list with object bounds considering.
	/// </summary>
	/// <param name="item">Item to add.</param>
	public void Add(T item)
	{
		if (boundsCheckMode == BoundsCheckMode.Default)
		{
			Items.Add(item);
			return;
		}
		if (boundsCheckMode == BoundsCheckMode.ThrowExceptionIfDoesNotFit)
		{
			// A null item is added without calling CheckBounds, which would otherwise be called on
			// a null reference.
			if (item == null || item.CheckBounds(containerWidth, containerHeight))
			{
				Items.Add(item);
				return;
			}
			// An item that does not fit is not added, and the list is left unchanged.
			throw new BoundsOutOfRangeException(ResourceStrings.GetString(937205332), containerWidth, containerHeight);
		}
		throw new System.NotSupportedException();
	}

	/// <summary>
	/// Returns an enumerator that iterates through the collection.
	/// </summary>
	/// <returns>A System.Collections.IEnumerator object that can be used to iterate through the collection.</returns>
	public System.Collections.Generic.IEnumerator<T> GetEnumerator()
	{
		return Items.GetEnumerator();
	}

	/// <summary>
	/// Returns an enumerator that iterates through a collection.
	/// </summary>
	/// <returns>An System.Collections.IEnumerator object that can be used to iterate through the collection.</returns>
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Removes all items from the list.
	/// </summary>
	public void Clear()
	{
		Items.Clear();
	}

	/// <summary>
	/// Determines whether an element is in the list.
	/// </summary>
	/// <param name="item">Element to check.</param>
	/// <returns>True if list contains this element.</returns>
	public bool Contains(T item)
	{
		return Items.Contains(item);
	}

	/// <summary>
	/// Copies the elements of the list to an System.Array, starting at a particular System.Array index.
	/// </summary>
	/// <param name="array">Array.</param>
	/// <param name="arrayIndex">Array index.</param>
	public void CopyTo(T[] array, int arrayIndex)
	{
		Items.CopyTo(array, arrayIndex);
	}

	/// <summary>
	/// Removes the first occurrence of a specific object from the list.
	/// </summary>
	/// <param name="item">Element to remove.</param>
	/// <returns>If Item was not found in the collection, attempts to remove it return false.</returns>
	public bool Remove(T item)
	{
		return Items.Remove(item);
	}

	/// <summary>
	/// Gets the number of elements contained in the object of <see cref="T:DraneZo.BoundsCheckableList`1" />.
	/// </summary>
	/// <seealso cref="M:DraneZo.BoundsCheckableList`1.Clear" />
	public int Count
	{
		get
		{
			return Items.Count;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the collection is read-only.
	/// </summary>
	public bool IsReadOnly => false;

	/// <summary>
	/// Determines the index of a specific item in the System.Collections.Generic.IList`1.
	/// </summary>
	/// <param name="item">Element to determine index in list.</param>
	/// <returns>The index of item if it was found in the list; otherwise, -1.</returns>
	public int IndexOf(T item)
	{
		return Items.IndexOf(item);
	}

	/// <summary>
	/// Inserts an item to the <see cref="T:DraneZo.BoundsCheckableList`1" /> at the specified index.
	/// </summary>
	/// <param name="index">The zero-based index at which item should be inserted.</param>
	/// <param name="item">The object to insert into the System.Collections.Generic.IList`1.</param>
	public void Insert(int index, T item)
	{
		// Unlike Add, this makes no bounds check.
		Items.Insert(index, item);
	}

	/// <summary>
	/// Removes the System.Collections.Generic.IList`1 item at the specified index.
	/// </summary>
	/// <param name="index">The zero-based index of the item to remove.</param>
	public void RemoveAt(int index)
	{
		Items.RemoveAt(index);
	}

	/// <summary>
	/// Gets or sets the element at the specified index.
	/// </summary>
	/// <param name="index">index.</param>
	/// <returns>T.</returns>
	public T this[int index]
	{
		get
		{
			return Items[index];
		}
		set
		{
			// As with Insert, the value is stored without a bounds check.
			Items[index] = value;
		}
	}

	/// <summary>
	/// Update list boundss check mode.
	/// </summary>
	/// <param name="boundsCheckMode">Mode of behavior if item does not fit in container.</param>
	/// <param name="containerWidth">Width of container in points.</param>
	/// <param name="containerHeight">Height of container in points.</param>
	public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
	{
		// The new size is stored before validation. If it is rejected, the previous size is
		// restored.
		double previousWidth = this.containerWidth;
		double previousHeight = this.containerHeight;
		this.containerWidth = containerWidth;
		this.containerHeight = containerHeight;
		try
		{
			SetBoundsCheckMode(boundsCheckMode);
		}
		catch (System.ArgumentOutOfRangeException)
		{
			this.containerWidth = previousWidth;
			this.containerHeight = previousHeight;
			throw;
		}
	}

	/// <summary>
	/// Update list boundss check mode.
	/// </summary>
	/// <param name="boundsCheckMode">Mode of behavior if item does not fit in container.</param>
	public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode)
	{
		SetBoundsCheckMode(boundsCheckMode);
	}

	private void SetBoundsCheckMode(BoundsCheckMode mode)
	{
		// The mode is stored only after the size is checked, so a rejected call leaves the
		// previous mode set.
		if (mode != BoundsCheckMode.Default)
		{
			// Zero or negative sizes are rejected for any checking mode. Default accepts any size.
			if (containerWidth <= 0.0)
			{
				throw new System.ArgumentOutOfRangeException(ResourceStrings.GetString(937205374), ResourceStrings.GetString(937205249));
			}
			if (containerHeight <= 0.0)
			{
				throw new System.ArgumentOutOfRangeException(ResourceStrings.GetString(937205280), ResourceStrings.GetString(937205706));
			}
		}
		boundsCheckMode = mode;
	}
}
