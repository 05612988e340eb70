using System;
using System.Collections.Generic;

namespace DraneZo
{
	/// <summary>
	/// An extended implementation of <see cref="List&lt;T&gt;"/> that adds an ability to check after addition if new item's bound
	/// are inside a certain rectangle.
	/// </summary>
	public class BoundsCheckableList<T> : IList<T> where T : IBoundsCheckableItem
	{
		private BoundsCheckMode boundsCheckMode;

		private double containerHeight;

		private double containerWidth;

		protected readonly List<T> Items = new List<T>();

		public BoundsCheckableList()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="BoundsCheckableList{T}"/>.
		/// </summary>
		/// <param name="boundsCheckMode"><see cref="BoundsCheckMode"/> to be used to check for out-of-bounds cases.</param>
		/// <param name="containerWidth"> Width of the container.</param>
		/// <param name="containerHeight">Height of the container.</param>
		public BoundsCheckableList(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
		{
			this.containerWidth = containerWidth;
			this.containerHeight = containerHeight;
			SetBoundsCheckMode(boundsCheckMode);
		}

		/// <summary>
		///   Adds an item to the <see cref="ICollection{T}"/> and performs bounds check if relevant.
		/// </summary>
		/// <param name="item">The object to add to the <see cref="ICollection{T}"/>.</param>
		public void Add(T item)
		{
			// Only None and ThrowExceptionIfDoesNotFit are handled. Any other mode is accepted by
			// SetBoundsCheckMode but makes every Add throw NotSupportedException.
			if (boundsCheckMode == BoundsCheckMode.None)
			{
				Items.Add(item);
				return;
			}

			if (boundsCheckMode != BoundsCheckMode.ThrowExceptionIfDoesNotFit)
			{
				throw new NotSupportedException();
			}

			// A null item is added without a check; any other item must pass CheckBounds against
			// the stored container size.
			if (item == null || item.CheckBounds(containerWidth, containerHeight))
			{
				Items.Add(item);
				return;
			}

			throw new BoundsOutOfRangeException(StringTable3.fnyf(-1480413572), containerWidth, containerHeight);
		}

		/// <summary>
		///   Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		///   A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<T> GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		///   Removes all array items from the <see cref="ICollection{T}"/> array.
		/// </summary>
		public void Clear()
		{
			Items.Clear();
		}

		/// <summary>
		///   Determines if a certain item is contained in the <see cref="ICollection{T}"/>.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="ICollection{T}"/>.</param>
		/// <returns>
		///   <c>true</c> if item is found; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(T item)
		{
			return Items.Contains(item);
		}

		/// <summary>
		///   Copies the elements of the <see cref="ICollection{T}"/> to an <see cref="T:System.Array"/>,
		///   starting at a particular <see cref="T:System.Array"/> index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="T:System.Array"/> that is the destination of the elements copied from
		///   <see cref="ICollection{T}"/>. The <see cref="T:System.Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
		public void CopyTo(T[] array, int arrayIndex)
		{
			Items.CopyTo(array, arrayIndex);
		}

		/// <summary>
		///   Removes the first occurrence of a specific object from the <see cref="ICollection{T}"/>.
		/// </summary>
		/// <param name="item">The object to remove from the <see cref="ICollection{T}"/>.</param>
		/// <returns>
		///   true if item was successfully removed from the <see cref="ICollection{T}"/>; otherwise, false.
		///   This method also returns false if <paramref name="item"/> is not found in the original <see cref="ICollection{T}"/>.
		/// </returns>
		public bool Remove(T item)
		{
			return Items.Remove(item);
		}

		/// <summary>
		///   Gets the number of items actually contained in the <see cref="ICollection{T}"/>.
		/// </summary>
		public int Count
		{
			get { return Items.Count; }
		}

		/// <summary>
		///   Gets a value indicating whether the <see cref="ICollection{T}"/> is read-only.
		/// </summary>
		public bool IsReadOnly => false;

		/// <summary>
		///   Determines the index of a specific item in the <see cref="T:IList`1"/>.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:IList`1"/>.</param>
		/// <returns>
		///   The index of <paramref name="item"/> if found in the list; otherwise, -1.
		/// </returns>
		public int IndexOf(T item)
		{
			return Items.IndexOf(item);
		}

		/// <summary>
		///   Inserts an item into the <see cref="T:IList`1"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert into the <see cref="T:IList`1"/>.</param>
		public void Insert(int index, T item)
		{
			// Items stored through Insert or the indexer do not go through CheckBounds.
			Items.Insert(index, item);
		}

		/// <summary>
		///   Removes the <see cref="T:IList`1"/> item at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		public void RemoveAt(int index)
		{
			Items.RemoveAt(index);
		}

		/// <summary>
		///   Gets or sets the element at the specified index.
		/// </summary>
		public T this[int index]
		{
			get { return Items[index]; }
			set { Items[index] = value; }
		}

		/// <summary>
		///   Updates the bound check mode policy and related parameters 
		///   and performs check on existing items.
		/// </summary>
		/// <param name="boundsCheckMode"><see cref="BoundsCheckMode"/> to be used to check for out-of-bounds cases.</param>
		/// <param name="containerWidth"> Width of the container.</param>
		/// <param name="containerHeight">Height of the container.</param>
		public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
		{
			// The sizes are stored before validation. If validation throws, the previous sizes are
			// put back and the mode is not changed. Existing items are not rechecked; only later Add
			// calls use the new values.
			double oldWidth = this.containerWidth;
			double oldHeight = this.containerHeight;
			this.containerWidth = containerWidth;
			this.containerHeight = containerHeight;
			try
			{
				SetBoundsCheckMode(boundsCheckMode);
			}
			catch (ArgumentOutOfRangeException)
			{
				this.containerWidth = oldWidth;
				this.containerHeight = oldHeight;
				throw;
			}
		}

		/// <summary>
		///   Updates the bound check mode policy and related parameters.
		/// </summary>
		/// <param name="boundsCheckMode"><see cref="BoundsCheckMode"/> to be used to check for out-of-bounds cases.</param>
		public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode)
		{
			// Keeps the current sizes. After the parameterless constructor these are 0, so any
			// mode other than None throws here until sizes are given.
			SetBoundsCheckMode(boundsCheckMode);
		}

		private void SetBoundsCheckMode(BoundsCheckMode mode)
		{
			// The mode is assigned only after the size checks pass, so the previous mode stays in
			// effect when one of them throws.
			if (mode == BoundsCheckMode.None)
			{
				boundsCheckMode = mode;
				return;
			}

			// Sizes must be positive for any checking mode; None accepts any size, including 0.
			if (containerWidth <= 0.0)
			{
				throw new ArgumentOutOfRangeException(StringTable3.fnyf(-1480413678), StringTable3.fnyf(-1480413687));
			}

			if (containerHeight <= 0.0)
			{
				throw new ArgumentOutOfRangeException(StringTable3.fnyf(-1480413656), StringTable3.fnyf(-1480413474));
			}

			boundsCheckMode = mode;
		}
	}
}
