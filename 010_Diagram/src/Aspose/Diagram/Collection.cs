/*
 * Provides an abstract base for typed collections by wrapping one List<T> and forwarding list
 * operations to it. Nearly all members read or change the same items list, which the constructors
 * create and subclasses reach through InnerList. Clear is the only operation with hooks: it calls
 * OnClear before emptying the list and OnClearComplete after, so subclasses can act around it.
 * Members implemented explicitly for ICollection<T>, IList<T> and ICollection are reachable only
 * through an interface reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Aspose.Diagram
{
    public abstract class Collection<T> : IList<T>, ICollection
    {
        #region Declarations

        /// <summary>
        /// Backing list for the collection, hidden from debugger variable views; because it is
        /// internal, code elsewhere in the assembly can change it directly without going through
        /// Clear's hooks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<T> items;

        #endregion

        #region Constructors

        protected Collection()
        {
            items = new List<T>();
        }

        /// <summary>
        /// The capacity only preallocates storage and Count stays zero; a negative capacity makes
        /// List&lt;T&gt; throw ArgumentOutOfRangeException.
        /// </summary>
        protected Collection(int capacity)
        {
            items = new List<T>(capacity);
        }
        #endregion

        #region Methods and Functions

        #region public
        /// <summary>
        /// Expose the List instance
        /// </summary>
        protected List<T> InnerList
        {
            get { return items; }
        }

        void ICollection<T>.Add(T item)
        {
            items.Add(item);
        }

		/// <summary>
		/// Returns the index of the appended element, which is the old Count; with three items, the
		/// new one lands at 3 and 3 is returned.
		/// </summary>
		internal int AddAndGetIndex(T e)
		{
			items.Add(e);
			return items.Count - 1;
		}

		internal void AddItems(IEnumerable<T> e)
		{
			items.AddRange(e);
		}

		private System.Collections.ObjectModel.ReadOnlyCollection<T> AsReadOnly()
		{
			return items.AsReadOnly();
		}

		/// <summary>
		/// The list must already be sorted by the same ordering for the result to be meaningful; a
		/// miss returns the bitwise complement of the insertion point, so searching 5 in [1, 3, 7]
		/// returns ~2, which is -3.
		/// </summary>
		public int BinarySearch(T item)
		{
			return items.BinarySearch(item);
		}

		public int BinarySearch(T item, IComparer<T> comparer)
		{
			return items.BinarySearch(item, comparer);
		}

		public int BinarySearch(int index, int count, T item, IComparer<T> comparer)
		{
			return items.BinarySearch(index, count, item, comparer);
		}

        /// <summary>
        /// Setting a value below Count makes List&lt;T&gt; throw ArgumentOutOfRangeException.
        /// </summary>
        public int Capacity
        {
            get
            {
                return items.Capacity;
            }
            set
            {
                items.Capacity = value;
            }
        }

		public bool Contains(T item)
		{
			return items.Contains(item);
		}

		internal List<TOutput> ConvertItems<TOutput>(Converter<T, TOutput> e)
		{
			return items.ConvertAll(e);
		}

        public void CopyTo(T[] array)
        {
            items.CopyTo(array);
        }

        /// <summary>
        /// Virtual so subclasses can add their own conditions; by default, an empty collection
        /// counts as default.
        /// </summary>
        internal virtual bool IsDefault
        {
            get
            {
                return items.Count == 0;
            }
        }

		public void CopyTo(T[] array, int arrayIndex)
		{
			items.CopyTo(array, arrayIndex);
		}

		public void CopyTo(int index, T[] array, int arrayIndex, int count)
		{
			items.CopyTo(index, array, arrayIndex, count);
		}

		public int Count
		{
			get
			{
				return items.Count;
			}
		}

		public bool Exists(Predicate<T> match)
		{
			return items.Exists(match);
		}

		/// <summary>
		/// Valid indexes run from 0 to Count - 1, so with three items 0, 1 and 2 pass and 3 or -1
		/// fail.
		/// </summary>
		internal bool IsValidIndex(int e)
		{
			return (e >= 0) && (e < items.Count);
		}

		public T Find(Predicate<T> match)
		{
			return items.Find(match);
		}

		public List<T> FindAll(Predicate<T> match)
		{
			return items.FindAll(match);
		}

		public int FindIndex(Predicate<T> match)
		{
			return items.FindIndex(match);
		}

		public int FindIndex(int startIndex, Predicate<T> match)
		{
			return items.FindIndex(startIndex, match);
		}

		public int FindIndex(int startIndex, int count, Predicate<T> match)
		{
			return items.FindIndex(startIndex, count, match);
		}

		public T FindLast(Predicate<T> match)
		{
			return items.FindLast(match);
		}

		public int FindLastIndex(Predicate<T> match)
		{
			return items.FindLastIndex(match);
		}

		public int FindLastIndex(int startIndex, Predicate<T> match)
		{
			return items.FindLastIndex(startIndex, match);
		}

		public int FindLastIndex(int startIndex, int count, Predicate<T> match)
		{
			return items.FindLastIndex(startIndex, count, match);
		}

		internal void ForEachItem(Action<T> e)
		{
			items.ForEach(e);
		}

		/// <summary>
		/// List&lt;T&gt;.GetRange returns a new list holding the same element references for count
		/// f starting at index e.
		/// </summary>
		internal List<T> GetItemRange(int e, int f)
		{
			return items.GetRange(e, f);
		}

		public int IndexOf(T item)
		{
			return items.IndexOf(item);
		}

		public int IndexOf(T item, int index)
		{
			return items.IndexOf(item, index);
		}

		public int IndexOf(T item, int index, int count)
		{
			return items.IndexOf(item, index, count);
		}

		void IList<T>.Insert(int index, T item)
		{
			items.Insert(index, item);
		}

		private void InsertRange(int e, IEnumerable<T> f)
		{
			items.InsertRange(e, f);
		}

		public int LastIndexOf(T item)
		{
			return items.LastIndexOf(item);
		}

		public int LastIndexOf(T item, int index)
		{
			return items.LastIndexOf(item, index);
		}

		public int LastIndexOf(T item, int index, int count)
		{
			return items.LastIndexOf(item, index, count);
		}

		bool ICollection<T>.Remove(T item)
		{
			return items.Remove(item);
		}

		internal int RemoveMatching(Predicate<T> e)
		{
			return items.RemoveAll(e);
		}

		internal void RemoveItemRange(int e, int f)
		{
			items.RemoveRange(e, f);
		}

		internal void ReverseItems()
		{
			items.Reverse();
		}

		internal void ReverseItemRange(int e, int f)
		{
			items.Reverse(e, f);
		}

		internal void SortItems()
		{
			items.Sort();
		}

		internal void SortItemsWith(IComparer<T> e)
		{
			items.Sort(e);
		}

		internal void SortItemsByComparison(Comparison<T> e)
		{
			items.Sort(e);
		}

		internal void SortItemRange(int e, int f, IComparer<T> i)
		{
			items.Sort(e, f, i);
		}

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// The hooks bracket the actual removal, so OnClear still sees the old items and
        /// OnClearComplete sees an empty list.
        /// </summary>
        public void Clear()
        {
            OnClear();
            items.Clear();
            OnClearComplete();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)items).GetEnumerator();
        }

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		/// <summary>
		/// Each element is written with Array.SetValue at successive positions starting at index;
		/// with index 2 and three items, slots 2, 3 and 4 are filled.
		/// </summary>
		void ICollection.CopyTo(Array array, int index)
		{
			foreach (T item in items)
			{
				array.SetValue(item, index++);
			}
		}

		/// <summary>
		/// The object is cast to T, so an argument of another type throws InvalidCastException and
		/// nothing is inserted.
		/// </summary>
		internal void InsertObject(int e, object f)
		{
			items.Insert(e, (T)f);
		}

		private void Remove(object e)
		{
			items.Remove((T)e);
		}

		private void AddRange(ICollection e)
		{
			foreach (T item in e)
			{
				items.Add(item);
			}
		}

		bool ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		object ICollection.SyncRoot
		{
			get
			{
				return null;
			}
		}

		#endregion

		#endregion


        /// <summary>
        /// Reads and writes go straight to the list, so an index outside 0 to Count - 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public T this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                items[index] = value;
            }
        }

        bool ICollection<T>.IsReadOnly
        {
            get
            {
                return false;
            }
        }



		#region protected methods

		/// <summary>
		/// Empty by default; runs after the list has been emptied by Clear.
		/// </summary>
		protected virtual void OnClearComplete()
		{
		}

		/// <summary>
		/// Empty by default; runs before Clear removes the items.
		/// </summary>
		protected virtual void OnClear()
		{
		}
		#endregion

	}
}
