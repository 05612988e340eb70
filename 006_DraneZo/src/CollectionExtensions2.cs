using System;
using System.Collections.Generic;
using System.Linq;

internal static class CollectionExtensions2
{
    #region Public Methods and Operators

    /// <summary>
    /// An empty array typed as IList&lt;T&gt;. It has a fixed size, so Add or Remove throw
    /// NotSupportedException.
    /// </summary>
    public static IList<T> CreateEmpty<T>()
    {
        return new T[0];
    }

    /// <summary>
    /// Wrap System.Collections.Generic.List{T}.BinarySearch to allow a comparison delegate without having to
    ///     create an <see cref="Comparer{T}"/> derived class for every comparison type. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns>System.Collections.Generic.List{T}.BinarySearch with the specified comparison delegate. </returns>
    /// <remarks>
    /// This implements an internal Comparer{T} class for the specified
    ///	type T that simply calls the comparison delegate.
    /// </remarks>
    public static int BinarySearchWith<T>(this List<T> list, T item, Func<T,T,int> comparison)
    {
        // The list must already be sorted by the same comparison. A negative result is the bitwise
        // complement of the insertion index.
        return list.BinarySearch(item, new DelegateComparer<T>(comparison));
    }

    public static IEnumerable<T> Reversed<T>(this List<T> items)
    {
        // The explicit type argument selects Enumerable.Reverse, which yields a reversed sequence
        // and leaves the list itself unchanged, unlike List.Reverse.
        return items.Reverse<T>();
    }

    #endregion

    private sealed class DelegateComparer<T> : IComparer<T>

    {
        #region	Fields

        private readonly Comparison<T> m_comparison;

        #endregion

        #region Constructors and Destructors

        public DelegateComparer(Func<T,T,int> comparison)
        {
            // A null delegate is rejected here, at construction, rather than at the first
            // comparison.
            if (comparison == null) { throw new ArgumentNullException(StringTable5.Lookup(-844999481)); }
            this.m_comparison = new Comparison<T>(comparison.Invoke);
        }

        #endregion

        #region Public Methods and Operators

        public int Compare(T x, T y)
        {
            return this.m_comparison(x, y);
        }

        #endregion
    }
}
