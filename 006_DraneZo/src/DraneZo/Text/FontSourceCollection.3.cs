namespace DraneZo.Text
{
    using DraneZo;
    using DraneZo.Text;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a System.Collections.Generics.List of FontSource objects.
    /// </summary>
    public sealed class FontSourceCollection :
        ICollection<FontSource>,
        IEnumerable<FontSource>,
        IEnumerable
    {
        /// <summary>
        /// Handlers are swapped with compare-and-swap loops, so concurrent subscribe and
        /// unsubscribe calls keep each other's changes. The source list itself has no locking.
        /// </summary>
        private EventHandler changed;
        private List<FontSource> sources = new List<FontSource>();
        private readonly object syncRoot = new object();

        internal FontSourceCollection()
        {
        }
        /// <summary>
        /// Retries until no other thread replaced the delegate between the read and the swap.
        /// </summary>
        internal void SubscribeChanged(EventHandler eventHandler)
        {
            EventHandler onSubscribersChanged = changed;
            EventHandler comparand;
            do
            {
                comparand = onSubscribersChanged;
                EventHandler value = (EventHandler)System.Delegate.Combine(comparand, eventHandler);
                onSubscribersChanged = System.Threading.Interlocked.CompareExchange<EventHandler>(ref changed, value, comparand);
            }
            while ((object)onSubscribersChanged != (object)comparand);
        }
        /// <summary>
        /// Delegate.Remove drops the last occurrence of the handler. An absent handler leaves the
        /// delegate unchanged.
        /// </summary>
        internal void UnsubscribeChanged(EventHandler eventHandler)
        {
            EventHandler onSubscribersChanged = changed;
            EventHandler comparand;
            do
            {
                comparand = onSubscribersChanged;
                EventHandler value = (EventHandler)System.Delegate.Remove(comparand, eventHandler);
                onSubscribersChanged = System.Threading.Interlocked.CompareExchange<EventHandler>(ref changed, value, comparand);
            }
            while ((object)onSubscribersChanged != (object)comparand);
        }

        /// <summary>
        /// Gets the number of FontSource objects included.
        /// </summary>
        public int Count
        {
            get { return this.sources.Count; }
        }

        /// <summary>
        /// Gets the synchronization object for FontSource.
        /// </summary>
        public object SyncRoot
        {
            get { return this.syncRoot; }
        }

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        bool ICollection<FontSource>.IsReadOnly { get { return false; } }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FontSourceEnumerator(this.sources);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the DraneZo.FontSourceCollection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<FontSource> GetEnumerator()
        {
            return new FontSourceEnumerator(this.sources);
        }

        /// <summary>
        /// Copies the elements of the DraneZo.FontSourceCollection to an System.Array, starting
        /// at a particular System.Array index.
        /// </summary>
        /// <param name="array">The one-dimensional System.Array that is the destination of the elements copied from
        /// DraneZo.FontSourceCollection. The System.Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(FontSource[] array, int index)
        {
            foreach (FontSource item in this)
                array.SetValue(item, index++);
        }

        /// <summary>
        /// Adds a font source to the collection.
        /// </summary>
        /// <param name="fontSource">Any implementation of the FontSource class.</param>
        public void Add(FontSource fontSource)
        {
            // A folder source also registers its path in the default folder settings. The path is
            // added only if no stored folder matches it ignoring case, but SetFolders runs either
            // way. The source is added once, by equality, and changed fires only then.
            if (fontSource is FolderFontSource)
            {
                List<string> folders;
                string dir = ((FolderFontSource)fontSource).FolderPath;
                folders = new List<string>(FontFolderSettings.GetDefault().GetFolders());
                List<string> foldersLower = new List<string>();
                foreach (string folder in folders) foldersLower.Add(folder.ToLower());
                if (!foldersLower.Contains(dir.ToLower()))
                {
                    folders.Add(dir);
                }
                FontFolderSettings.GetDefault().SetFolders(folders.ToArray(), true);
            }
            if (!this.sources.Contains(fontSource))
            {
                this.sources.Add(fontSource);
                this.OnChanged();
            }
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        public void Clear()
        {
            // Empties the default folder list as well as the sources.
            FontFolderSettings.GetDefault().SetFolders(new string[0], false);
            this.sources.Clear();
            this.OnChanged();
        }

        /// <summary>
        /// Removes the specified font source from the collection.
        /// </summary>
        /// <param name="fontSource">Any font source.</param>
        public void Delete(FontSource fontSource)
        {
            // Every stored folder equal to the path, ignoring case, is dropped. changed fires even
            // when the source was not in the list.
            List<string> folders;
            if (fontSource is FolderFontSource)
            {
                string dir = ((FolderFontSource)fontSource).FolderPath;
                folders = new List<string>(FontFolderSettings.GetDefault().GetFolders());
                List<string> newFolders = new List<string>();
                foreach (string folder in folders)
                {
                    if (!folder.ToLower().Equals(dir.ToLower()))
                        newFolders.Add(folder);
                }
                FontFolderSettings.GetDefault().SetFolders(newFolders.ToArray(), true);
            }
            this.sources.Remove(fontSource);
            this.OnChanged();
        }

        /// <summary>
        /// One-based: 1 removes the first source.
        /// </summary>
        internal void RemoveSourceAt(int index)
        {
            this.sources.RemoveAt(index - 1);
            this.OnChanged();
        }

        /// <summary>
        /// Gets the FontSource at the specified index.
        /// </summary>
        /// <param name="index">The index of FontSource to retrieve. Note that index of the first font source is 1 </param>
        /// <returns>The font source.</returns>
        /// <exception cref="System.IndexOutOfRangeException">Thrown when index is either 0 or greater than Count</exception>
        public FontSource this[int index]
        {
            // One-based: valid indexes run from 1 to Count.
            get
            {
                if (index <= 0)
                {
                    throw new IndexOutOfRangeException("In the case of a PDF Collection, please note that Indexing always starts with 1");
                }
                if (index > sources.Count)
                {
                    throw new IndexOutOfRangeException("In the case of a PDF Collection, please note that Indexing always starts with 1");
                }

                return this.sources[index - 1];
            }
        }

        /// <summary>
        /// Handlers run synchronously on the caller's thread, after the list has changed.
        /// </summary>
        private void OnChanged()
        {
            EventHandler handler = this.changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #region ICollection<FontSource> Members

        /// <summary>
        /// Determines whether a font source is in the collection.
        /// </summary>
        /// <param name="item">The font source.</param>
        /// <returns>Returns true, if the specified item was found, otherwise false.</returns>
        public bool Contains(FontSource item)
        {
            return this.sources.Contains(item);
        }

        /// <summary>
        /// Removes a font source from the collection.
        /// </summary>
        /// <param name="item">The specified font source to remove.</param>
        /// <returns>Returns true if the specified item was successfully removed from the collection; otherwise, false. 
        /// This method also returns false if item is not found in the original collection.</returns>
        public bool Remove(FontSource item)
        {
            // changed fires whether or not the item was found.
            bool founded = this.sources.Remove(item);

            this.OnChanged();

            return founded;
        }

        #endregion

        #region Nested type: FontSourceEnumerator

        /// <summary>
        /// Wraps the list's enumerator, so changing the list during enumeration makes MoveNext
        /// throw.
        /// </summary>
        private sealed class FontSourceEnumerator : IEnumerator<FontSource>
        {
            private IEnumerator<FontSource> enumerator;
            private int index;

            public FontSourceEnumerator(List<FontSource> fontCollection)
            {
                this.enumerator = fontCollection.GetEnumerator();
            }

            public bool MoveNext()
            {
                this.index++;
                return this.enumerator.MoveNext();
            }

            public void Reset()
            {
                this.enumerator.Reset();
                this.index = 0;
            }

            object IEnumerator.Current
            {
                get { return this.enumerator.Current; }
            }

            public FontSource Current
            {
                get { return this.enumerator.Current; }
            }


            public void Dispose()
            {
            }
        }

        #endregion

    }
}
