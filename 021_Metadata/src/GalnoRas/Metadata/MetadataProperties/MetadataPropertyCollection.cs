/*
 * Exposes a fixed array of MetadataProperty objects as a counted, indexable and enumerable
 * sequence without setters. The constructor wraps the given array in a Collection<T>, which refers
 * to the array rather than copying it, so Count, the indexer and enumeration all read through to
 * that array.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace GalnoRas.Metadata.MetadataProperties
{
    /// <summary>
    /// Metadata properties array wrapper.
    /// </summary>
    public sealed partial class MetadataPropertyCollection : IEnumerable<MetadataProperty>
    {
        #region Structures

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Collection<MetadataProperty> collection;
        private readonly MetadataProperty[] array;

        #endregion

        #region Constructors

        /// <summary>
        /// A null array throws; an empty array gives a collection whose Count is 0.
        /// </summary>
        public MetadataPropertyCollection(MetadataProperty[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            this.array = array;
            this.collection = new Collection<MetadataProperty>(array);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets amount of metadata properties.
        /// </summary>
        public int Count
        {
            get
            {
                return this.collection.Count;
            }
        }

        /// <summary>
        /// Gets metadata property from specified index.
        /// </summary>
        /// <param name="index">Metadata property index.</param>
        /// <returns>Metadata property.</returns>
        public MetadataProperty this[int index]
        {
            get
            {
                // For Count 3, indices 0 to 2 pass, while -1 or 3 throw
                // ArgumentOutOfRangeException naming index; with Count 0 every index throws.
                if (index < 0 || index > collection.Count - 1)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return this.collection[index];
            }
        }

        #endregion

        /// <summary>
        /// Builds a new instance on each call, so callers never share a single empty collection.
        /// </summary>
        internal static MetadataPropertyCollection Empty()
        {
            return new MetadataPropertyCollection();
        }

        #region IEnumerable<MetadataProperty> Members

        public IEnumerator<MetadataProperty> GetEnumerator()
        {
            return this.collection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Forwards to the generic enumerator, so both walk the wrapped array in the same order.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
