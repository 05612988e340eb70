using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents substitution collection of font with embedded ones, used in the document.
    /// </summary>
    public sealed class FontSubstitutionCollection : ICollection<FontSubstitution>
    {
        #region Constructor

        internal FontSubstitutionCollection()
        {
            this.substitutions = new List<FontSubstitution>();
            this.substitutionsSyncRoot = new object();
        }

        #endregion

        #region Private members

        private List<FontSubstitution> substitutions;
        private object substitutionsSyncRoot;

        #endregion

        #region ICollection members

        /// <summary>
        /// Returns the number of fonts added to FontCollection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.substitutions.Count;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.substitutionsSyncRoot;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// return false as collection is not read-only
        /// </summary>
        bool ICollection<FontSubstitution>.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IEnumerable members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IEnumerator members

        public IEnumerator<FontSubstitution> GetEnumerator()
        {
            return new FontSubstitutionEnumerator(this.substitutions);
        }

        #endregion

        /// <summary>
        /// Copies the <see cref="FontSubstitution"/> elements of the <see cref="FontSubstitutionCollection"/> to an <see cref="System.Array"/>, starting at a particular <see cref="System.Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from <see cref="FontSubstitutionCollection"/>. 
        /// <see cref="System.Array"/> must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(FontSubstitution[] array, int index)
        {
            // Create array of Fonts, using enumerator possess right ordering of fonts
            foreach (FontSubstitution item in this)
            {
                array.SetValue(item, index++);
            }
        }
        #region Public methods

        /// <summary>
        /// Adds the specified <see cref="FontSubstitution"/> object to the <see cref="FontSubstitutionCollection"/>.
        /// </summary>
        /// <param name="fontSubstitution">FontSubstitutionCollection to be added</param>
        public void Add(FontSubstitution fontSubstitution)
        {
            this.substitutions.Add(fontSubstitution);
        }

        /// <summary>
        /// Clears the collection.
        /// </summary>
        public void Clear()
        {
            this.substitutions.Clear();
        }

        /// <summary>
        /// Delete 'index' font substitution from collection.
        /// NOTE: 'index' starts with one.
        /// </summary>
        /// <param name="index">Delete index</param>
        internal void RemoveAt(int index)
        {
            this.substitutions.RemoveAt(index - 1);
        }

        /// <summary>
        /// Delete FontSubtitution from collection.
        /// </summary>
        /// <param name="fontSubst">FontSubstitution for removing.</param>
        internal void AddIfMissing(FontSubstitution fontSubst)
        {
            if (this.substitutions.Contains(fontSubst))
            {
                this.substitutions.Remove(fontSubst);
            }
        }

        /// <summary>
        /// Determines whether the collection contains a specific <see cref="FontSubstitution"/> object.
        /// </summary>
        /// <param name="item"><see cref="FontSubstitution"/> object to locate in the collection.</param>
        /// <returns>true if substitution is found in the collection; otherwise, false.</returns>
        public bool Contains(FontSubstitution item)
        {
            return this.substitutions.Contains(item);
        }

        /// <summary>
        /// Removes the first occurrence of a specific <see cref="FontSubstitution"/> object from the <see cref="FontSubstitutionCollection"/>.
        /// </summary>
        /// <param name="item"><see cref="FontSubstitution"/> object to remove from the collection.</param>
        /// <returns>true if substitution is successfully removed; otherwise, false. This method also returns false if substitution is not found in the collection.</returns>
        public bool Remove(FontSubstitution item)
        {
            if (this.substitutions.Contains(item))
            {
                this.substitutions.Remove(item);
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Gets <see cref="FontSubstitution "/> with the specified index.
        /// </summary>
        /// <value>
        /// The <see cref="FontSubstitution "/>.
        /// </value>
        /// <param name="index">The index.</param>
        /// <returns>FontSubstitution item at the index.</returns>
        /// <exception cref="System.IndexOutOfRangeException">Index exceeds bounds with collection</exception>
        public FontSubstitution this[int index]
        {
            get
            {
                if (index <= 0 || index > this.substitutions.Count)
                    throw new IndexOutOfRangeException(StringTable.GetString(-320493151));

                return this.substitutions[index - 1];
            }
        }

        #region Class FontSubstitutionEnumerator

        /// <summary>
        /// Implements the <see cref="IEnumerator"/> interface.
        /// </summary>
        private sealed class FontSubstitutionEnumerator : IEnumerator<FontSubstitution>
        {
            public FontSubstitutionEnumerator(List<FontSubstitution> list)
            {
                this.substitutionEnumerator = list.GetEnumerator();
            }

            public bool MoveNext()
            {
                this.index++;
                return (this.substitutionEnumerator.MoveNext());
            }

            public void Reset()
            {
                this.substitutionEnumerator.Reset();
                this.index = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.substitutionEnumerator.Current;
                }
            }

            public FontSubstitution Current
            {
                get
                {
                    return this.substitutionEnumerator.Current;
                }
            }

            public void Dispose()
            {
            }

            #region Private members

            private IEnumerator<FontSubstitution> substitutionEnumerator;
            private int index;

            #endregion
        }
        #endregion
    }
}
