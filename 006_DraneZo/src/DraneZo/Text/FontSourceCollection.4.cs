/*
 * Maintains an ordered list of FontSource objects and tells subscribers whenever it changes.
 * Adding or deleting a FolderFontSource also updates the folder list held by the FontSettings
 * singleton, where paths are compared without regard to case. Subscribers register through
 * AddChangeHandler and RemoveChangeHandler, which update the shared delegate without locks.
 * OnChanged invokes that delegate after each Add of a new source and after Clear, Delete, Remove
 * and RemoveSourceAt. The integer indexer and RemoveSourceAt use 1-based positions.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Provides functionality for working with FontSource objects
    /// </summary>
    public sealed class FontSourceCollection : ICollection<FontSource>
    {
        /// <summary>
        /// Combined delegate of all subscribers; null while nobody is subscribed.
        /// </summary>
        private EventHandler changeHandler = null;
        private List<FontSource> sources = new List<FontSource>();
        private readonly object syncRoot = new object();

        internal FontSourceCollection()
        { }

        #region Event

        /// <summary>
        /// Reads the delegate, combines it with the new handler, and swaps the result in only if
        /// the field still holds the value it read; if another thread changed it in between, the
        /// loop retries from the value CompareExchange returned.
        /// </summary>
        internal void AddChangeHandler(EventHandler eventHndl)
        {
            EventHandler handler = this.changeHandler;
            EventHandler current;
            do
            {
                current = handler;
                EventHandler combined = (EventHandler)System.Delegate.Combine(current, eventHndl);
                handler = Interlocked.CompareExchange(ref this.changeHandler, combined, current);
            }
            while (!object.ReferenceEquals(handler, current));
        }

        /// <summary>
        /// Same compare-and-swap loop as AddChangeHandler; removing a handler that was never added
        /// leaves the delegate as it was.
        /// </summary>
        internal void RemoveChangeHandler(EventHandler eventHndl)
        {
            EventHandler handler = this.changeHandler;
            EventHandler current;
            do
            {
                current = handler;
                EventHandler remaining = (EventHandler)System.Delegate.Remove(current, eventHndl);
                handler = Interlocked.CompareExchange(ref this.changeHandler, remaining, current);
            }
            while (!object.ReferenceEquals(handler, current));
        }

        #endregion

        #region Composite elements

        /// <summary>
        /// Gets the number of font sources
        /// </summary>
        public int Count
        {
            get { return this.sources.Count; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the font source collection
        /// </summary>
        public object SyncRoot
        {
            get { return this.syncRoot; }
        }

        /// <summary>
        /// Gets a value indicating whether access to the font collection is synchronized (thread-safe)
        /// </summary>
        public bool IsSynchronized 
        {
            get { return false; } 
        }

        /// <summary>
        /// Gets a value indicating whether the font source collection is read-only
        /// </summary>
        bool ICollection<FontSource>.IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FontSourceEnumerator(this.sources);
        }

        #endregion

        #region IEnumerable<FontSource> Members

        public IEnumerator<FontSource> GetEnumerator()
        {
            return new FontSourceEnumerator(this.sources);
        }

        #endregion

        /// <summary>
        /// Copies the font source collection to a one-dimensional array instance at the specified index.
        /// </summary>
        /// <param name="array">Array</param>
        /// <param name="index">Index</param>
        public void CopyTo(FontSource[] array, int index)
        {
            foreach (FontSource obj in this)
                array.SetValue(obj, index++);
        }

        /// <summary>
        /// Adds a new FontSource
        /// </summary>
        /// <param name="fontSource">FontSource object</param>
        public void Add(FontSource fontSource)
        {
            if (fontSource is FolderFontSource)
            {
                List<string> paths;
                string path = (fontSource as FolderFontSource).FolderPath;
                // Folder paths are lowercased only for comparison; for example, if the folders
                // already include C:\Fonts, adding c:\fonts leaves the folder list unchanged,
                // although SetFontFolders is still called.
                paths = new List<string>(FontSettings.GetInstance().GetFontFolders());
                List<string> lPaths = new List<string>();
                foreach (string sPath in paths)
                {
                    lPaths.Add(sPath.ToLower());
                }

                if (!lPaths.Contains(path.ToLower()))
                    paths.Add(path);
                FontSettings.GetInstance().SetFontFolders(paths.ToArray(), true);
            }

            // The settings update above runs even when the source is already listed, but the list
            // and the change event change only for a new source.
            if (!this.sources.Contains(fontSource))
            {
                this.sources.Add(fontSource);
                this.OnChanged();
            }
        }

        /// <summary>
        /// Removes all fonts sources from font source collection
        /// </summary>
        public void Clear()
        {
            // Empties the FontSettings folder list as well as the sources, and raises the change
            // event even if the collection was already empty.
            FontSettings.GetInstance().SetFontFolders(new string[0], false);
            this.sources.Clear();
            this.OnChanged();
        }

        /// <summary>
        /// Deletes a font source from the collection
        /// </summary>
        /// <param name="fontSource">FontSource object</param> 
        public void Delete(FontSource fontSource)
        {
            if (fontSource is FolderFontSource)
            {
                string pathToDelete = (fontSource as FolderFontSource).FolderPath;
                List<string> paths = new List<string>(FontSettings.GetInstance().GetFontFolders());
                List<string> dPaths = new List<string>();
                foreach (string path in paths)
                {
                    // Drops every folder that matches the deleted path without regard to case, so
                    // duplicates differing only in case all go.
                    if (!path.ToLower().Equals(pathToDelete.ToLower()))
                        dPaths.Add(path);
                }

                FontSettings.GetInstance().SetFontFolders(dPaths.ToArray(), true);
            }

            // The change event is raised even when the source was not in the list.
            this.sources.Remove(fontSource);
            this.OnChanged();
        }

        internal void RemoveSourceAt(int index)
        {
            // Takes a 1-based index, so 1 removes sources[0]; the folder settings are not updated.
            this.sources.RemoveAt(index - 1);
            this.OnChanged();
        }

        #region Indexators

        /// <summary>
        /// Get font source by index
        /// </summary>
        /// <param name="index">Index (1...FontSourceCount)</param>   
        public FontSource this[int index]
        {
            get
            {
                // Indexing is 1-based; with two sources, 2 returns sources[1], while 0 or 3
                // throws.
                if (index <= 0 || index > this.sources.Count)
                    throw new IndexOutOfRangeException(StringTable.GetString(516778343));

                return this.sources[index - 1];
            }
        }
        #endregion

        private void OnChanged()
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler handler = this.changeHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #region ICollection<FontSource> Members

        public bool Contains(FontSource item)
        {
            return this.sources.Contains(item);
        }


        public bool Remove(FontSource item)
        {
            // Unlike Delete, this leaves the FontSettings folder list untouched, and it raises the
            // change event whether or not anything was removed.
            bool ret = this.sources.Remove(item);
            this.OnChanged();
            return ret;
        }

        #endregion

        #region Nested type: IEnumeratorImpl

        /// <summary>
        /// Wraps the list's enumerator, so sources come in list order and Current passes the inner
        /// value straight through.
        /// </summary>
        private sealed class FontSourceEnumerator : IEnumerator<FontSource>
        {
            private IEnumerator<FontSource> enumerator;
            private int position = 0;

            public FontSourceEnumerator(List<FontSource> collection)
            {
                enumerator = (IEnumerator<FontSource>)collection.GetEnumerator();
            }

            #region IEnumerator Members

            public bool MoveNext()
            {
                position++;
                return enumerator.MoveNext();
            }

            public void Reset()
            {
                enumerator.Reset();
                position = 0;
            }

            object IEnumerator.Current
            {
                get { return enumerator.Current; }
            }

            #endregion

            #region IEnumerator<FontSource> Members

            public FontSource Current
            {
                get { return enumerator.Current; }
            }


            #endregion

            #region IDisposable Members

            public void Dispose()
            {
            }

            #endregion
        }
        #endregion
    }
}
