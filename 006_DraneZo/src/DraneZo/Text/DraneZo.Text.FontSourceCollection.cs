using System.Collections.Generic;

namespace DraneZo.Text
{
    using System;
    using System.Collections;

    /// <summary>
    /// Collection of global font sources, the font sources are used to find fonts by font name.
    /// </summary>
    public sealed class FontSourceCollection : ICollection<FontSource>, System.Collections.Generic.IEnumerable<FontSource>, IEnumerable
    {
        private readonly object syncRoot = new object();

        private EventHandler changed;

        private List<FontSource> sources = new List<FontSource>();

        internal FontSourceCollection()
        {
        }

        /// <summary>
        /// Lock-free subscribe: the compare-exchange loop retries until no other thread has changed
        /// the handler between the read and the write, so concurrent subscriptions are not lost.
        /// </summary>
        internal void SubscribeChanged(EventHandler h)
        {
            EventHandler evHandler = this.changed;
            EventHandler eh2;
            do
            {
                eh2 = evHandler;
                EventHandler eh3 = (EventHandler) Delegate.Combine(eh2, h);
                evHandler = System.Threading.Interlocked.CompareExchange(ref this.changed, eh3, eh2);
            }
            while ((object) evHandler != eh2);
        }

        /// <summary>
        /// Same retry loop for removal; removing a handler that is not subscribed leaves the
        /// handler list unchanged.
        /// </summary>
        internal void UnsubscribeChanged(EventHandler h)
        {
            EventHandler evHandler = this.changed;
            EventHandler eh2;
            do
            {
                eh2 = evHandler;
                EventHandler eh3 = (EventHandler) Delegate.Remove(eh2, h);
                evHandler = System.Threading.Interlocked.CompareExchange(ref this.changed, eh3, eh2);
            }
            while ((object) evHandler != eh2);
        }

        /// <summary>
        /// Gets the number of font sources contained in the collection.
        /// </summary>
        public int Count => this.sources.Count;

        /// <summary>
        /// Gets the object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot => this.syncRoot;

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized => false;

        bool System.Collections.Generic.ICollection<FontSource>.IsReadOnly => false;

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SourceEnumerator(this.sources);
        }

        #endregion

        #region IEnumerable<FontSource> Members

        /// <summary>
        /// Returns an enumerator that can iterate through the elements of the FontSourceCollection object.
        /// </summary>
        /// <returns>Enumerator for the FontSourceCollection object</returns>
        public IEnumerator<FontSource> GetEnumerator()
        {
            return new SourceEnumerator(this.sources);
        }

        /// <summary>
        /// Copies all the elements from the FontSourceCollection collection to a one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from the specified FontSourceCollection.
        /// The Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(FontSource[] array, int index)
        {
            // Array.SetValue throws once index passes the end of the array, leaving earlier
            // sources already copied.
            foreach (FontSource source in this)
            {
                array.SetValue(source, index++);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add new font sources to the end of the FontSourceCollection.
        /// When the logical collection capacity is reached, the capacity is increased.
        /// </summary>
        /// <param name="fontSource">New font source instance to be appended to the collection.</param>
        public void Add(FontSource fontSource)
        {
            // A folder source also updates the global factory's search paths. Folders are compared
            // case-insensitively, so a path that differs only in case is not added twice.
            if (fontSource is FolderFontSource)
            {
                List<string> foldersPath;
                string folderPath = (fontSource as FolderFontSource).FolderPath;
                foldersPath = new List<string>(FontFactory.GetDefault().ClonePaths());
                List<string> tempFildersPath = new List<string>();
                foreach (string s in foldersPath)
                {
                    tempFildersPath.Add(s.ToLower());
                }

                if (!tempFildersPath.Contains(folderPath.ToLower()))
                {
                    foldersPath.Add(folderPath);
                }

                // Paths are reset even when the folder was already listed.
                FontFactory.GetDefault().SetPaths(foldersPath.ToArray(), true);
            }
            // Duplicates are detected with FontSource equality; the factory paths above are
            // updated even for a duplicate source.
            if (!this.sources.Contains(fontSource))
            {
                this.sources.Add(fontSource);
                this.RaiseChanged();
            }
        }

        /// <summary>
        /// Remove all font sources from the current collection.
        /// </summary>
        public void Clear()
        {
            // Clears every factory search path, including ones not added through this collection.
            FontFactory.GetDefault().SetPaths(new string[0], false);
            this.sources.Clear();
            this.RaiseChanged();
        }

        /// <summary>
        /// Removes the specified FontSource from the collection.
        /// </summary>
        /// <param name="fontSource">The FontSource to remove from the collection.</param>
        public void Delete(FontSource fontSource)
        {
            List<string> foldersPath = null;
            // Every factory path equal to the folder, ignoring case, is dropped.
            if (fontSource is FolderFontSource)
            {
                string folderPath = (fontSource as FolderFontSource).FolderPath;
                foldersPath = new List<string>(FontFactory.GetDefault().ClonePaths());
                List<string> tempFildersPath = new List<string>();
                foreach (string s in foldersPath)
                {
                    if (!s.ToLower().Equals(folderPath.ToLower()))
                    {
                        tempFildersPath.Add(s);
                    }
                }
                FontFactory.GetDefault().SetPaths(tempFildersPath.ToArray(), true);
            }
            this.sources.Remove(fontSource);
            // Changed is raised even when the source was not in the collection.
            this.RaiseChanged();
        }

        /// <summary> 
        /// Removes FontSource from this font collection by index.
        /// </summary>
        internal void RemoveSourceAt(int index)
        {
            // The index is one-based, so 1 removes the first source.
            this.sources.RemoveAt(index - 1);
            this.RaiseChanged();
        }

        #endregion

        #region  Properties

        /// <summary>
        /// Gets a value indicating font source with the specified index.
        /// </summary>
        /// <param name="index">Index of the font source to get.</param>
        /// <returns>Returns font source with the specified index.</returns>
        public FontSource this[int index]
        {
            get
            {
                // Valid indexes are 1 to Count; index Count returns sources[Count - 1].
                if (index <= 0 || index > this.sources.Count)
                {
                    throw new IndexOutOfRangeException("Index out of range");
                }

                return this.sources[index - 1];
            }
        }

        #endregion

        /// <summary>
        /// Handlers run synchronously on the calling thread.
        /// </summary>
        private void RaiseChanged()
        {
            EventHandler handler = this.changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Determines whether the collection contains a specific value.
        /// </summary>
        /// <param name="item">The FontSource instance to determine whether it is in the collection.</param>
        /// <returns>True if item is found in the collection; otherwise, false.</returns>
        public bool Contains(FontSource item)
        {
            return this.sources.Contains(item);
        }

        /// <summary>
        /// Removes the first occurrence of a specific FontSource from the collection.
        /// </summary>
        /// <param name="item">The FontSource to remove from the collection.</param>
        /// <returns>True if item is found in the collection; otherwise, false.</returns>
        public bool Remove(FontSource item)
        {
            // Unlike Delete, this leaves the factory search paths untouched, and Changed is raised
            // even when nothing was removed.
            bool b = this.sources.Remove(item);
            this.RaiseChanged();

            return b;
        }

        private sealed class SourceEnumerator : IEnumerator<FontSource>
        {
            private IEnumerator<FontSource> enumerator;

            private int position;

            public SourceEnumerator(List<FontSource> sources)
            {
                this.enumerator = sources.GetEnumerator();
            }

            public bool MoveNext()
            {
                this.position++;
                return this.enumerator.MoveNext();
            }

            public void Reset()
            {
                this.enumerator.Reset();
                this.position = 0;
            }

            object IEnumerator.Current => this.enumerator.Current;

            public FontSource Current => this.enumerator.Current;

            public void Dispose()
            {
            }
        }
    }
}
