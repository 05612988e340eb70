using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents collection of font from external sources (files, streams or buffer), used in PDF document
    /// </summary>
    public sealed class FontSourceCollection : ICollection<FontSource>
    {
        #region Constructor

        internal FontSourceCollection()
        {
            this.sources = new List<FontSource>();
            this.sourcesSyncRoot = new object();
        }

        #endregion

        #region Private members

        private List<FontSource> sources;
        private object sourcesSyncRoot;
        private EventHandler sourcesChanged;

        #endregion

        #region Get/Set

        internal void AddSourcesChanged(EventHandler value)
        {
            EventHandler oldHandler;
            EventHandler curHandler;

            do
            {
                oldHandler = this.sourcesChanged;
                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.sourcesChanged, newHandler, oldHandler);
            }
            while ((object)curHandler != (object)oldHandler);
        }

        internal void RemoveSourcesChanged(EventHandler value)
        {
            EventHandler oldHandler;
            EventHandler curHandler;

            do
            {
                oldHandler = this.sourcesChanged;
                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.sourcesChanged, newHandler, oldHandler);
            }
            while ((object)curHandler != (object)oldHandler);
        }

        /// <summary>
        /// Gets a count of embedded fonts in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.sources.Count;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.sourcesSyncRoot;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Returns false as collection is not read-only.
        /// </summary>
        bool ICollection<FontSource>.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #region IEnumerable members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FontSourceEnumerator(this.sources);
        }

        #endregion

        #region IEnumerator members

        public IEnumerator<FontSource> GetEnumerator()
        {
            return new FontSourceEnumerator(this.sources);
        }

        #endregion

        /// <summary>
        /// Copies the <see cref="FontSource"/> elements of the <see cref="FontSourceCollection"/> to an <see cref="System.Array"/>, starting at a particular <see cref="System.Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from <see cref="FontSourceCollection"/>. 
        /// <see cref="System.Array"/> must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(FontSource[] array, int index)
        {
            // Create array of Fonts, using enumerator possess right ordering of fonts
            foreach (FontSource item in this)
            {
                array.SetValue(item, index++);
            }
        }

        #region Public methods

        /// <summary>
        /// Adds the specified <see cref="FontSource"/> object to the <see cref="FontSourceCollection"/>.
        /// </summary>
        /// <param name="fontSource">Source of embedded font.</param>
        public void Add(FontSource fontSource)
        {
            if (!this.sources.Contains(fontSource))
            {
                this.sources.Add(fontSource);
                this.OnCollectionChanged();
            }
        }

        /// <summary>
        /// Removes all the item from the collection
        /// </summary>
        public void Clear()
        {
            this.sources.Clear();
            this.OnCollectionChanged();
        }

        /// <summary>
        /// Removes first occurence of the item into the collection
        /// </summary>
        public void Delete(FontSource fontSource)
        {
            this.sources.Remove(fontSource);
            this.OnCollectionChanged();
        }

        internal void RemoveAt(int index)
        {
            this.sources.RemoveAt(index - 1);
            this.OnCollectionChanged();
        }

        /// <summary>
        /// Determines whether the collection contains a specific <see cref="FontSource"/> object.
        /// </summary>
        public bool Contains(FontSource item)
        {
            return this.sources.Contains(item);
        }

        /// <summary>
        /// Removes the first occurrence of a specific <see cref="FontSource"/> object from the collection.
        /// </summary>
        public bool Remove(FontSource item)
        {
            bool removed = this.sources.Remove(item);
            this.OnCollectionChanged();
            return removed;
        }

        #endregion

        /// <summary>
        /// Gets <see cref="FontSource "/> with the specified index.
        /// </summary>
        /// <value>
        /// The <see cref="FontSource "/>.
        /// </value>
        /// <param name="index">The index.</param>
        /// <returns>FontSource item at the index.</returns>
        /// <exception cref="System.IndexOutOfRangeException">Index exceeds bounds with collection</exception>
        public FontSource this[int index]
        {
            get
            {
                if (index <= 0 || index > this.sources.Count)
                    throw new IndexOutOfRangeException(StringTable.GetString(-320493151));

                return this.sources[index - 1];
            }
        }

        private void OnCollectionChanged()
        {
            EventHandler handler = this.sourcesChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region Class FontSourceEnumerator

        /// <summary>
        /// Implements the <see cref="IEnumerator"/> interface.
        /// </summary>
        private sealed class FontSourceEnumerator : IEnumerator<FontSource>
        {
            #region Constructor

            public FontSourceEnumerator(List<FontSource> list)
            {
                this.sourceEnumerator = list.GetEnumerator();
            }

            #endregion

            #region IEnumerator Members

            public bool MoveNext()
            {
                this.index++;
                return (this.sourceEnumerator.MoveNext());
            }

            public void Reset()
            {
                this.sourceEnumerator.Reset();
                this.index = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.sourceEnumerator.Current;
                }
            }

            public FontSource Current
            {
                get
                {
                    return this.sourceEnumerator.Current;
                }
            }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
            }

            #endregion

            #region Private members

            private IEnumerator<FontSource> sourceEnumerator;
            private int index;

            #endregion
        }
        #endregion
    }
}
