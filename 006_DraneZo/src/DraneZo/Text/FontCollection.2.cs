namespace DraneZo.Text
{
    using DraneZo;
    using DraneZo.Text;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Resources;

    /// <summary>
    /// Represents a collection of fonts.
    /// </summary>
    public sealed class FontCollection : ICollection<Font>, IEnumerable<Font>, IEnumerable
    {
        private INodeList2 host;
        private INameValueMap fontDictionary;
        private bool isLoaded;
        private bool isInitialized;
        private List<Font> fonts = new List<Font>();
        private readonly object syncRoot = new object();
        private LookupTable2<string, Font> fontsByName = new LookupTable2<string, Font>();
        private DraneZo.Document document;

        /// <summary>
        /// MarkAsInitialized sets isInitialized, so a later Initialize call does nothing unless
        /// ClearAll runs first. Until then the collection stays unloaded: name lookups give null or
        /// false, and Add only appends to the list.
        /// </summary>
        internal FontCollection(Document document)
        {
            this.MarkAsInitialized();
            this.document = document;
        }
        internal FontCollection(INodeList2 fontsDictionary)
        {
            this.Initialize(fontsDictionary);
            this.document = fontsDictionary.Scope().GetDocument();
        }

        /// <summary>
        /// Gets the number of Font objects included.
        /// </summary>
        public int Count
        {
            get { return this.fonts.Count; }
        }

        /// <summary>
        /// Gets the synchronization object for Font.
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

        /// <summary>
        /// Gets the host node list.
        /// </summary>
        /// <returns>Host node list.</returns>
        internal INodeList2 GetHost()
        {
            return this.host;
        }
        internal INameValueMap GetFontDictionary()
        {
            return this.fontDictionary;
        }
        internal bool IsLoaded()
        {
            return this.isLoaded;
        }

        /// <summary>
        /// Gets a value indicating whether the font are read-only.
        /// </summary>
        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Rebuilds the name map from every resource name under the host. Names whose font
        /// reference comes out null are left out of both the map and the list.
        /// </summary>
        private void LoadFonts()
        {
            this.fontsByName.Clear();
            this.fonts.Clear();
            foreach (string name in this.host.GetChildNodes().Keys())
            {
                INode2 xobj = this.fontDictionary[name];
                FontProgramRef data;
                // Indirect entries that already are font references are used as they are, and
                // other indirect entries are resolved first. Direct entries become font info
                // against the registry of the dictionary's scope.
                if (xobj.IsIndirect())
                {
                    if (xobj is EmbeddedFontRef || xobj is FontReference)
                    {
                        data = xobj as FontResourceRef;
                    }
                    else
                    {
                        data = FontFactory.CreateFontRef(xobj.Resolve());
                    }
                }
                else
                {
                    data = FontFactory.CreateFontRef(FontFactory.CreateFontInfo((IDocumentContext)this.GetFontDictionary(), this.GetFontDictionary().Scope().GetRegistry(), 0, xobj));
                }

                if (data != null)
                {
                    var font = new Font((IDocumentContext)this.GetFontDictionary(), data);
                    this.AddToList(font);
                    this.fontsByName[name] = font;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FontEnumerator(this.fonts, this.document);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the DraneZo.FontCollection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<Font> GetEnumerator()
        {
            return new FontEnumerator(this.fonts, this.document);
        }

        /// <summary>
        /// Copies the elements of the DraneZo.FontCollection to an System.Array, starting
        /// at a particular System.Array index.
        /// </summary>
        /// <param name="array">The one-dimensional System.Array that is the destination of the elements copied from
        /// DraneZo.FontCollection. The System.Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(Font[] array, int index)
        {
            // The array needs room for Count items from index on. SetValue throws once it runs
            // past the end.
            foreach (var item in this)
                array.SetValue(item, index++);
        }

        /// <summary>
        /// Adds a font to the collection.
        /// </summary>
        /// <param name="newFont">A new font object.</param>
        /// <param name="resName">Font resource name</param>
        public void Add(Font newFont, out string resName)
        {
            // resName stays null while not loaded. The font is then appended to the list with no
            // resource entry and no name in the map.
            resName = null;
            if (this.isLoaded)
            {
                EmbeddedFontRef fontDictionary = DocumentFinalizer.GetInstance(this.GetFontDictionary()).AddFont(this.host, newFont.ResolveFontModel(), newFont.IsEmbedded, newFont.IsSubset, out resName);
                // When IsClipped of the returned reference differs from IsEmbedded, SetVisible
                // brings it in line with IsEmbedded.
                if (newFont.IsEmbedded != fontDictionary.IsClipped())
                {
                    fontDictionary.SetVisible(newFont.IsEmbedded);
                }
                // The font is bound to the host and reference before it is filed under resName.
                newFont.Initialize(this.host, fontDictionary);
                this.fontsByName[resName] = newFont;
            }
            this.AddToList(newFont);
        }
        internal void AddToList(Font newFont)
        {
            this.fonts.Add(newFont);
        }

        /// <summary>
        /// Removes the font at the specified one-based index.
        /// </summary>
        internal void RemoveAtIndex(int index)
        {
            // One-based like the public indexer: 1 removes the list's first font.
            this.fonts.RemoveAt(index - 1);
        }
        /// <summary>
        /// Does nothing while not loaded. When loaded, an unknown name makes the indexer throw
        /// ArgumentException. The name leaves the map and the resource dictionary first. The list
        /// entry is then found by descriptor object id, and only the first match is removed.
        /// </summary>
        internal void RemoveByName(string fontName)
        {
            if (!this.isLoaded)
                return;
            var fnt = this[fontName];
            if (fnt == null)
                return;
            this.fontsByName.Remove(fontName);
            this.host.GetChildNodes().Remove(fontName);
            // A font with no current descriptor has no object id to match by, so it stays in the
            // list.
            if (fnt.GetCurrentDescriptor() == null)
                return;
            for (var i = 0; i < this.fonts.Count; i++)
            {
                if (this.fonts[i].GetCurrentDescriptor() != null && this.fonts[i].GetCurrentDescriptor().GetObjectId() == fnt.GetCurrentDescriptor().GetObjectId())
                {
                    this.fonts.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// The host's Font entry is dropped only when loaded and a host exists. The collection then
        /// returns to the uninitialized, unloaded state, so Initialize can load again.
        /// </summary>
        internal void ClearAll()
        {
            this.fonts.Clear();
            this.fontsByName.Clear();
            if (this.isLoaded && this.host != null)
                ((INameValueMap)this.host).Remove("Font");

            this.fontDictionary = null;
            this.host = null;
            this.isLoaded = false;
            this.isInitialized = false;
        }
        /// <summary>
        /// Runs at most once until ClearAll resets isInitialized. When the host has no child nodes,
        /// an empty Font dictionary is added first. isInitialized is set only after LoadFonts, so a
        /// failure there leaves it false and a later call loads again.
        /// </summary>
        internal void Initialize(INodeList2 editorDictionary)
        {
            if (this.isInitialized)
                return;
            if (editorDictionary.GetChildNodes() == null)
                ((INameValueMap)editorDictionary).Add("Font", (INode2)FontFactory.CreateDictionary((IDocumentContext)editorDictionary, default(bool?)));
            this.host = editorDictionary;
            this.fontDictionary = editorDictionary.GetChildNodes();
            this.isLoaded = true;
            this.LoadFonts();
            this.isInitialized = true;
        }
        internal void MarkAsInitialized()
        {
            if (this.isInitialized)
                return;
            this.isLoaded = false;
            this.isInitialized = true;
        }

        /// <summary>
        /// Gets the Font defined with the specified index name.
        /// </summary>
        /// <param name="index"> Index of font, Starts from 1.</param>
        /// <returns>Returns the font defined by its index.</returns>
        public Font this[int index]
        {
            get
            {
                // One-based: valid indexes run from 1 to Count. Zero, negatives and Count+1 throw.
                if (index <= 0)
                {
                    throw new IndexOutOfRangeException("In the case of a PDF Collection, please note that Indexing always starts with 1");
                }
                if (index > fonts.Count)
                {
                    throw new IndexOutOfRangeException("In the case of a PDF Collection, please note that Indexing always starts with 1");
                }

                return this.fonts[index - 1];
            }
        }

        /// <summary>
        /// Gets the Font defined with the specified name.
        /// </summary>
        /// <param name="name"> The alias name of the font, such as /F1.</param>
        /// <returns>Returns the font defined by its name .</returns>
        public Font this[string name]
        {
            get
            {
                // Returns null while not loaded. When loaded, an unknown name throws instead.
                if (!this.isLoaded)
                    return null;
                if (!this.Contains(name))
                {
                    throw new ArgumentException(StringTable3.Get(-1480153962));
                }

                return this.fontsByName[name];
            }
        }

        /// <summary>
        /// Determine whether font name exists
        /// </summary>
        /// <param name="name">The name of font.</param>
        /// <returns>Return true, if font was found.</returns>
        public bool Contains(string name)
        {
            if (this.isLoaded)
            {
                // A name that is in the resource dictionary but not in the map triggers a full
                // LoadFonts before the map is checked again.
                if (this.fontsByName[name] is null && this.GetFontDictionary().ContainsKey(name))
                {
                    this.LoadFonts();
                }
                return this.fontsByName[name] != null;
            }
            return false;
        }
        internal LookupTable2<string, Font> GetFontsByName()
        {
            return this.fontsByName;
        }

        /// <summary>
        /// Sets the font to the font dictionary.
        /// </summary>
        internal void CacheFont(string fontName, IFontInfo2 fontData)
        {
            // Only acts when loaded. An existing dictionary entry under fontName is kept, while
            // the map entry is replaced and a new font is still appended to the list.
            if (this.isLoaded)
            {
                FontProgramRef ttfDictionary = FontFactory.CreateFontRef(fontData);
                var newFont = new Font((IDocumentContext)this.GetFontDictionary(), ttfDictionary);
                if (!this.GetFontDictionary().ContainsKey(fontName))
                    this.GetFontDictionary().Add(fontName, (INode2)fontData);
                this.fontsByName[fontName] = newFont;
                this.AddToList(newFont);
            }
        }
        /// <summary>
        /// Builds a Type0 font dictionary with data as Encoding and fontName as BaseFont, then
        /// caches it under fontName. The resource name therefore equals the base font name.
        /// </summary>
        internal void AddNewFont(string fontName, string data)
        {
            if (this.isLoaded)
            {
                INameValueMap pdfDictionary = new ActionDictionary((IDocumentContext)this.GetFontDictionary());
                pdfDictionary.Add("Type", (INode2)new PdfName("Font"));
                pdfDictionary.Add("Subtype", (INode2)new PdfName("Type0"));
                pdfDictionary.Add("Encoding", (INode2)new PdfName(data));
                pdfDictionary.Add("BaseFont", (INode2)new PdfName(fontName));
                IFontInfo2 d = FontFactory.CreateFontInfo((IDocumentContext)this.GetFontDictionary(), this.GetFontDictionary().Scope().GetRegistry(), 0, (INode2)pdfDictionary);
                this.CacheFont(fontName, d);
            }
        }

        /// <summary>
        /// Appends to the list only, with no resource entry and no name in the map.
        /// </summary>
        void ICollection<Font>.Add(Font item)
        {
            this.fonts.Add(item);
        }

        /// <summary>
        /// Goes through ClearAll, so it also drops the host's Font entry and unloads the
        /// collection.
        /// </summary>
        void ICollection<Font>.Clear()
        {
            this.ClearAll();
        }

        /// <summary>
        /// Returns a value indicating whether a font is in the collection.
        /// </summary>  
        public bool Contains(Font item)
        {
            return this.fonts.Contains(item);
        }

        /// <summary>
        /// Removes a font from the collection.
        /// </summary>  
        public bool Remove(Font item)
        {
            return this.fonts.Remove(item);
        }

        #region Nested type: FontEnumerator

        /// <summary>
        /// Wraps the list's enumerator, so changing the list during enumeration makes MoveNext
        /// throw InvalidOperationException.
        /// </summary>
        private sealed class FontEnumerator : IEnumerator<Font>
        {
            private IEnumerator<Font> enumerator;
            private int index;
            private Document document;

            public FontEnumerator(List<Font> fontCollection, Document doc)
            {
                this.enumerator = fontCollection.GetEnumerator();
                this.document = doc;
            }

            public bool MoveNext()
            {
                index++;
                return this.enumerator.MoveNext();

            }

            public void Reset()
            {
                this.enumerator.Reset();
                this.index = 0;
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public Font Current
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
