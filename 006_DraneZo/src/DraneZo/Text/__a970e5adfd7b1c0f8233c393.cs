/*
 * Exposes a text segment's characters as a read-only, one-based collection of CharInfo values and
 * supplies font sources that load font faces from a single file or a folder. The collection builds
 * each CharInfo on first access through the segment's hjny method and keeps it in a cache, so
 * enumeration, CopyTo and Contains all go through the same indexer. The file source caches its one
 * loaded face until FilePath changes, while the folder source rescans on each call. Both sources
 * turn any load failure into an empty face array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Read-only view whose size follows the segment text length, so Count changes whenever that
    /// text does; mutating members throw NotSupportedException.
    /// </summary>
    public sealed class CharInfoCollection : ICollection<CharInfo>, IEnumerable<CharInfo>, IEnumerable
    {
        /// <summary>
        /// Walks the collection through its one-based indexer, keeping the last returned index in
        /// position, where zero means before the first item.
        /// </summary>
        private sealed class Enumerator2 : IEnumerator<CharInfo>, IEnumerator, IDisposable
        {
            private int position;

            private CharInfoCollection collection;

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public CharInfo Current
            {
                get
                {
                    // Position stays zero until the first MoveNext, so reading Current before that
                    // throws instead of using the invalid index zero.
                    if (position > 0)
                    {
                        return collection[position];
                    }
                    throw new InvalidOperationException();
                }
            }

            public Enumerator2(CharInfoCollection collection)
            {
                this.collection = collection;
            }

            /// <summary>
            /// Advances from 0 up to Count, so for a three-character text MoveNext yields positions
            /// 1, 2 and 3, then returns false with position left at 3.
            /// </summary>
            public bool MoveNext()
            {
                if (position >= collection.Count)
                {
                    return false;
                }
                position++;
                return true;
            }

            /// <summary>
            /// Zero puts the enumerator back before the first item, so Current throws again until
            /// MoveNext is called.
            /// </summary>
            public void Reset()
            {
                position = 0;
            }

            public void Dispose()
            {
            }
        }

        private TextSegment textSegment;

        /// <summary>
        /// Keyed by the one-based index; entries are filled lazily by the indexer.
        /// </summary>
        private CharInfoCache<int, CharInfo> charInfoCache = new CharInfoCache<int, CharInfo>();

        private readonly object syncRoot = new object();

        public int Count => textSegment.Text.Length;

        public object SyncRoot => syncRoot;

        public bool IsSynchronized => false;

        public bool IsReadOnly => true;

        internal CharInfoCollection(TextSegment textSegment)
        {
            this.textSegment = textSegment;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new Enumerator2(this);
        }

        public IEnumerator<CharInfo> GetEnumerator()
        {
            return new Enumerator2(this);
        }

        /// <summary>
        /// Writes the items in order starting at index, advancing one slot per item, with values
        /// supplied by the enumerator and therefore the cache.
        /// </summary>
        public void CopyTo(CharInfo[] array, int index)
        {
            CharInfo[] array2 = array;
            foreach (CharInfo charInfo in this)
            {
                array2[index++] = charInfo;
            }
        }

        public void Add(CharInfo item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Linear scan comparing with the == operator of CharInfo; each visited item is built and
        /// cached if it was not already.
        /// </summary>
        public bool Contains(CharInfo item)
        {
            foreach (CharInfo item2 in this)
            {
                if (item == item2)
                {
                    return true;
                }
            }
            return false;
        }

        public bool Remove(CharInfo item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Indexes are one-based: valid values run from 1 to Count inclusive, so for text "abc"
        /// index 1 is the first character and 0 or 4 throws.
        /// </summary>
        public CharInfo this[int index]
        {
            get
            {
                if (index <= 0 || index > Count)
                {
                    throw new IndexOutOfRangeException(ResourceStrings.dsku(8696790));
                }
                // Builds the CharInfo only on first request; later reads of the same index return
                // the cached instance.
                if (!charInfoCache.ContainsKey(index))
                {
                    CharInfo value = textSegment.hjny(index);
                    charInfoCache[index] = value;
                }
                return charInfoCache[index];
            }
        }
    }
    /// <summary>
    /// Base for custom substitution; the default implementation never substitutes and reports
    /// failure.
    /// </summary>
    public class CustomFontSubstitutionBase : FontSubstitution
    {
        public sealed class OriginalFontSpecification
        {
            private string originalFontName;

            private bool isEmbedded;

            private bool isSubstitutionUnavoidable;

            public string OriginalFontName => originalFontName;

            public bool IsEmbedded => isEmbedded;

            public bool IsSubstitutionUnavoidable => isSubstitutionUnavoidable;

            internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
            {
                this.originalFontName = originalFontName;
                this.isEmbedded = isEmbedded;
                this.isSubstitutionUnavoidable = isSubstitutionUnavoidable;
            }
        }

        /// <summary>
        /// Overrides should set substitutionFont and return true when they supply a replacement;
        /// this default leaves it null and returns false.
        /// </summary>
        public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
        {
            substitutionFont = null;
            return false;
        }
    }
    public sealed class FileFontSource : FontSource
    {
        private string filePath;

        private FontFace[] fontFaces;

        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
                fontFaces = null;
            }
        }

        public FileFontSource(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// Loads the file as a single TTF face on first call and reuses the cached array
        /// afterwards.
        /// </summary>
        internal override FontFace[] __n8859725fa86ae6e1f9aa3698()
        {
            try
            {
                if (fontFaces == null)
                {
                    fontFaces = new FontFace[1] { FontFace.glsw(FilePath, FontFileFormat.TTF) };
                }
                return fontFaces;
            }
            catch (Exception)
            {
                // A failed load returns an empty array without caching it, so the next call tries
                // the file again.
                return new FontFace[0];
            }
        }

        /// <summary>
        /// Two file sources are equal when their paths match by ordinal string comparison; other
        /// objects fall back to the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is FileFontSource)
            {
                return ((FileFontSource)obj).FilePath == FilePath;
            }
            return base.Equals(obj);
        }
    }
    public sealed class FolderFontSource : FontSource
    {
        private string folderPath;

        public string FolderPath
        {
            get
            {
                return folderPath;
            }
            set
            {
                folderPath = value;
            }
        }

        public FolderFontSource(string folderPath)
        {
            this.folderPath = folderPath;
        }

        /// <summary>
        /// Creates a new scanner on every call, so the folder contents are read again each time;
        /// any exception yields an empty array.
        /// </summary>
        internal override FontFace[] __n8859725fa86ae6e1f9aa3698()
        {
            try
            {
                return new FolderFontScanner(FolderPath).__n8859725fa86ae6e1f9aa3698();
            }
            catch (Exception)
            {
                return new FontFace[0];
            }
        }

        /// <summary>
        /// Equality is decided by folder path alone, compared as plain strings.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is FolderFontSource)
            {
                return ((FolderFontSource)obj).FolderPath == FolderPath;
            }
            return base.Equals(obj);
        }
    }
}
