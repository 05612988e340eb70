/*
 * Holds the registered font sources in a list and raises a change event after mutations. Handlers
 * are attached and detached through compare-exchange loops, so no lock is taken. Folder sources
 * are also mirrored into FontFactory's folder list, compared case-insensitively. Add and Delete
 * update that folder list before the source list. OnChanged then notifies subscribers; Add raises
 * it only when a new source is stored.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Collection of font-sources.
    /// </summary>
    public sealed class FontSourceCollection : ICollection<FontSource>, IEnumerable<FontSource>, System.Collections.IEnumerable
    {
        /// <summary>
        /// Invocation list for change notifications. It is swapped only by the compare-exchange
        /// loops below.
        /// </summary>
        private EventHandler changed;
        private List<FontSource> sources = new List<FontSource>();
        private readonly object syncRoot = new object();

        internal FontSourceCollection()
        {
        }

        /// <summary>
        /// Provides an internal method to attach event handlers.
        /// </summary>
        /// <param name="handler">The event handler to attach to the invocation list.</param>
        internal void AddChangedHandler(EventHandler handler)
        {
            EventHandler eventHandler = changed;
            EventHandler newEvHandler;
            // Combines against a snapshot and swaps only if the field still holds that snapshot.
            // If another thread changed it in between, the loop retries with the newer value, so
            // no handler is lost.
            do
            {
                newEvHandler = eventHandler;
                var combinedEvHan = (EventHandler)System.Delegate.Combine(newEvHandler, handler);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref changed, combinedEvHan, newEvHandler);
            } while (eventHandler != newEvHandler);
        }

        /// <summary>
        /// Provides an internal method to detach event handlers.
        /// </summary>
        /// <param name="handler">The event handler that is to be removed from the invocation list.</param>
        internal void RemoveChangedHandler(EventHandler handler)
        {
            EventHandler eventHandler = changed;
            EventHandler newEvHandler;
            // Same retry scheme as AddChangedHandler. Removing a handler that is not present
            // leaves the list as it was.
            do
            {
                newEvHandler = eventHandler;
                var justOldHandler = (EventHandler)System.Delegate.Remove(newEvHandler, handler);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref changed, justOldHandler, newEvHandler);
            } while (eventHandler != newEvHandler);
        }

        public int Count
        {
            get
            {
                return sources.Count;
            }
        }

        public object SyncRoot
        {
            get { return syncRoot; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        bool ICollection<FontSource>.IsReadOnly
        {
            get { return false; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new FontSourceEnumerator(sources);
        }

        public IEnumerator<FontSource> GetEnumerator()
        {
            return new FontSourceEnumerator(sources);
        }

        public void CopyTo(FontSource[] array, int index)
        {
            // The array needs room for Count items from index.
            foreach (FontSource item in this)
            {
                array.SetValue(item, index++);
            }
        }

        public void Add(FontSource fontSource)
        {
            // For a folder source, the folder is appended to the factory's list only if no entry
            // matches it ignoring case. SetFolders is called even when nothing was added.
            if (fontSource is FolderFontSource)
            {
                string _folder = (fontSource as FolderFontSource).FolderPath;

                List<string> _paths = new List<string>(FontFactory.GetInstance().GetFolders());
                List<string> _pathsInLower = new List<string>();
                foreach (string _path in _paths)
                {
                    _pathsInLower.Add(_path.ToLower());
                }

                if (!_pathsInLower.Contains(_folder.ToLower()))
                {
                    _paths.Add(_folder);
                }

                FontFactory.GetInstance().SetFolders(_paths.ToArray(), true);
            }

            // A source already in the list is neither added again nor reported, but its folder
            // sync above has still run.
            if (!sources.Contains(fontSource))
            {
                sources.Add(fontSource);
                OnChanged();
            }
        }

        public void Clear()
        {
            // Empties the factory's folder list as well as the sources, and always raises the
            // change event.
            FontFactory.GetInstance().SetFolders(new string[0], false);
            sources.Clear();
            OnChanged();
        }

        public void Delete(FontSource fontSource)
        {
            if (fontSource is FolderFontSource)
            {
                string _folder = (fontSource as FolderFontSource).FolderPath;

                // Every factory folder equal to this one ignoring case is dropped, not just the
                // first.
                List<string> _paths = new List<string>(FontFactory.GetInstance().GetFolders());
                List<string> _tmpPaths = new List<string>();
                foreach (string _path in _paths)
                {
                    if (!_path.ToLower().Equals(_folder.ToLower()))
                    {
                        _tmpPaths.Add(_path);
                    }
                }

                FontFactory.GetInstance().SetFolders(_tmpPaths.ToArray(), true);
            }

            // The change event fires even when the source was not in the list.
            sources.Remove(fontSource);
            OnChanged();
        }

        /// <summary>
        /// Index is 1-based, and the factory folder list is not updated here.
        /// </summary>
        internal void RemoveAt(int index)
        {
            sources.RemoveAt(index - 1);
            OnChanged();
        }

        public FontSource this[int index]
        {
            get
            {
                // Valid indexes run from 1 to Count; anything else throws
                // IndexOutOfRangeException.
                if (index <= 0 || index > sources.Count)
                {
                    throw new IndexOutOfRangeException(ResourceStrings.GetString(936941688));
                }

                return sources[index - 1];
            }
        }

        /// <summary>
        /// We have to invoke this method every time the number of font-sources is changed.
        /// </summary>
        private void OnChanged()
        {
            // Copying the field to a local keeps a handler removed on another thread from turning
            // it null between the check and the call.
            EventHandler handler = changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Check the existence of a font-source
        /// </summary>
        /// <param name="item">Item to check</param>
        /// <returns>True if exists, otherwise - false</returns>
        public bool Contains(FontSource item)
        {
            return sources.Contains(item);
        }

        /// <summary>
        /// Removes specified font-source.
        /// </summary>
        /// <param name="item">Item to remove</param>
        /// <returns>True if removed, otherwise - false</returns>
        public bool Remove(FontSource item)
        {
            // The event is raised whether or not anything was removed, and folder sources are not
            // removed from the factory list here.
            bool res = sources.Remove(item);
            OnChanged();
            return res;
        }

        /// <summary>
        /// Walks the source list in order. Changing the list during enumeration makes the
        /// underlying List enumerator throw on the next MoveNext.
        /// </summary>
        private sealed class FontSourceEnumerator : IEnumerator<FontSource>
        {
            private IEnumerator<FontSource> enumerator;
            private int position;

            public FontSourceEnumerator(List<FontSource> fontSources)
            {
                enumerator = fontSources.GetEnumerator();
            }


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

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public FontSource Current
            {
                get
                {
                    return enumerator.Current;
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
