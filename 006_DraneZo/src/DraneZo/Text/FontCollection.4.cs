/*
 * Keeps a document's fonts as an ordered list plus a resource-name map, in one of two modes. Built
 * from a Document, the collection stays in non-resource mode, where name lookups find nothing.
 * Built from FontResources, Attach binds it to the resource's font dictionary and loads every
 * entry into both structures. In that mode, Add, RegisterFontProgram and RegisterFontFile also
 * write the font into the dictionary. Reset2 empties everything and detaches, which lets Attach
 * run again.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Represents fonts collection in Document
    /// </summary>
    public sealed class FontCollection : ICollection<Font>
    {
        /// <summary>
        /// Resources the collection is attached to; null until Attach runs and again after Reset2.
        /// </summary>
        private FontResources baseObject;
        /// <summary>
        /// Font dictionary of the attached resources, taken from its catalog in Attach.
        /// </summary>
        private PdfDictionary fontDictionary;
        /// <summary>
        /// True only between Attach and Reset2; it gates name lookups, Add registration, RemoveFont
        /// and both Register methods.
        /// </summary>
        private bool isResourceMode = false;
        /// <summary>
        /// Makes Attach and Initialize take effect once; Reset2 clears it so the collection can be
        /// attached again.
        /// </summary>
        private bool isInitialized = false;
        private List<Font> fonts = new List<Font>();
        private readonly object syncRoot = new object();
        /// <summary>
        /// Resource name to font; it is filled only in resource mode, while the list may also hold
        /// fonts added without a name.
        /// </summary>
        private NamedFontMap<string, Font> fontsByName = new NamedFontMap<string, Font>();
        private Document document;

        /// <summary>
        /// Initialize runs first, so a collection built from a document starts in non-resource mode
        /// with an empty list.
        /// </summary>
        internal FontCollection(Document pdfDocument)
        {
            this.Initialize();
            this.document = pdfDocument;
        }

        /// <summary>
        /// Initializes a new instance of the FontCollection class.
        /// </summary>
        /// <param name="baseObj">Base Object</param>
        internal FontCollection(FontResources baseObj)
        {
            // Attach must run before the document is read, because it also loads the existing
            // fonts.
            this.Attach(baseObj);
            this.document = baseObj.GetStyle().GetDocument();
        }

        #region Composite elements

        /// <summary>
        /// Gets the number of fonts
        /// </summary>
        public int Count
        {
            get { return this.fonts.Count; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the font collection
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
        /// Gets Base Object
        /// </summary>
        internal FontResources GetResources()
        {
            return this.baseObject;
        }

        /// <summary>
        /// Gets Resource Object
        /// </summary>
        internal PdfDictionary GetFontDictionary()
        {
            return this.fontDictionary;
        }

        /// <summary>
        /// Gets a value indicating whether mode is non-resource
        /// </summary>
        internal bool HasResources()
        {
            return this.isResourceMode;
        }

        /// <summary>
        /// Gets a value indicating whether the font collection is read-only
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Reads the collection of fonts from the resource dictionary
        /// </summary>
        private void ReadFonts()
        {
            // Both structures are cleared first, so a reread triggered by Contains rebuilds them
            // instead of adding duplicates.
            this.fonts.Clear();
            this.fontsByName.Clear();
            // Keys come from the resource catalog and are looked up in fontDictionary; Attach sets
            // both from the same catalog.
            foreach (string key in this.baseObject.GetCatalog().GetKeys())
            {
                PdfObject fontInfo = this.fontDictionary[key];
                FontDescriptor font;
                // A default entry that is already an embedded font resource or a font file
                // resource is used directly as a program record; any other default entry is
                // converted from its attribute set.
                if (fontInfo.IsDefault())
                {
                    if (fontInfo is EmbeddedFontResource || fontInfo is FontFileResource)
                        font = fontInfo as FontProgramRecord;
                    else
                        font = FontConverter.ToDescriptor(fontInfo.GetAttributeSet());
                }
                else
                {
                    // A non-default entry is first turned into a font object within the
                    // dictionary's style context, and then into a descriptor.
                    font = FontConverter.ToDescriptor(FontConverter.CreateFontObject((FontResource)this.GetFontDictionary(), this.GetFontDictionary().GetStyle().GetContext(), 0, fontInfo));
                }

                // An entry that yields no descriptor is skipped, so Count can be lower than the
                // number of dictionary keys.
                if (font != null)
                {
                    Font newFont = new Font((FontResource)this.GetFontDictionary(), font);
                    this.AppendFont(newFont);
                    this.fontsByName[key] = newFont;
                }
            }
        }

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through the font collection
        /// </summary>
        /// <returns>Enumerator object</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FontEnumerator(this.fonts, this.document);
        }

        #endregion

        #region IEnumerable<Font> Members

        /// <summary>
        /// Returns an enumerator that iterates through the font collection.
        /// </summary>
        /// <returns>Enumerator object</returns>
        public IEnumerator<Font> GetEnumerator()
        {
            return new FontEnumerator(this.fonts, this.document);
        }

        #endregion

        /// <summary>
        /// Copies the font collection to a one-dimensional array instance at the specified index.
        /// </summary>
        /// <param name="array">Array</param>
        /// <param name="index">Index</param>
        public void CopyTo(Font[] array, int index)
        {
            foreach (Font obj in this)
                array.SetValue(obj, index++);
        }

        /// <summary>
        /// Adds a new font
        /// </summary>
        /// <param name="newFont">New Font</param>
        /// <param name="resName">Output resource name</param>
        public void Add(Font newFont, out string resName)
        {
            // In non-resource mode resName stays null and the font is only appended to the list.
            resName = null;
            if (this.isResourceMode)
            {
                // FontEngine stores the font in the attached resources and returns the resource
                // name it was given there.
                EmbeddedFontResource fontResource = FontEngine.GetInstance(this.GetFontDictionary()).AddFont(this.baseObject, newFont.GetEffectiveFontObject(), newFont.IsEmbedded, newFont.IsSubset, out resName);
                // Keeps the stored resource's embedded flag in step with the font's IsEmbedded
                // setting.
                if (newFont.IsEmbedded != fontResource.IsBlock())
                    fontResource.SetBlock(newFont.IsEmbedded);

                // Binds the font to the resource it was just stored under, before the font becomes
                // reachable by name.
                newFont.Initialize(this.baseObject, fontResource);

                this.fontsByName[resName] = newFont;
            }

            this.AppendFont(newFont);
        }

        /// <summary>
        /// Adds a font to the collection.
        /// </summary>
        /// <param name="font">Font to be added.</param>
        internal void AppendFont(Font font)
        {
            this.fonts.Add(font);
        }

        /// <summary>
        /// Takes a 1-based index, like the integer indexer; for example, 1 removes the first font.
        /// </summary>
        internal void RemoveFontAt(int index)
        {
            this.fonts.RemoveAt(index - 1);
        }

        internal void RemoveFont(string name)
        {
            // Outside resource mode no font can be found by name, so the call does nothing.
            if (!this.isResourceMode)
                return;

            // In resource mode the indexer throws ArgumentException for a name it cannot find, so
            // callers must pass a registered name.
            Font font = this[name];
            if (font == null)
                return;

            this.fontsByName.Remove(name);

            // Removes the entry from the resource catalog as well as from the map.
            this.baseObject.GetCatalog().Remove(name);

            // When the font has no current program, the method returns here and its list entry
            // stays in place.
            if (font.GetCurrentProgram() == null)
                return;

            // The list entry is matched by reference, so only the named font is removed.
            for (int i = 0; i < this.fonts.Count; i++)
            {
                if (this.fonts[i] == font)
                {
                    this.fonts.RemoveAt(i);
                    break;
                }
            }
        }

        internal void Reset2()
        {
            this.fonts.Clear();
            this.fontsByName.Clear();
            // Removes the same catalog key that Attach writes when the resources had no font
            // catalog.
            if (this.isResourceMode && this.baseObject != null)
                ((PdfDictionary)this.baseObject).Remove(StringTable.GetString(516020419));

            // After this detach, Count is 0, name lookups return null, and Attach may bind the
            // collection to new resources.
            this.fontDictionary = null;
            this.baseObject = null;
            this.isResourceMode = false;
            this.isInitialized = false;
        }

        #region Indexators

        /// <summary>
        /// Get font by index
        /// </summary>
        /// <param name="index">Index (1...FontsCount)</param>
        public Font this[int index]
        {
            get
            {
                // Indexing is 1-based; with three fonts, 1 returns fonts[0] and 3 returns
                // fonts[2], while 0 or 4 throws.
                if (index <= 0 || index > this.fonts.Count)
                    throw new IndexOutOfRangeException(StringTable.GetString(516778343));

                return this.fonts[index - 1];
            }
        }

        /// <summary>
        /// Get font by resource name
        /// </summary>
        /// <param name="name">Resource name</param>
        public Font this[string name]
        {
            get
            {
                // Outside resource mode any name yields null; in resource mode an unknown name
                // throws rather than returning null.
                if (this.isResourceMode)
                {
                    if (this.Contains(name))
                        return this.fontsByName[name];

                    throw new System.ArgumentException(StringTable.GetString(516778427));
                }

                return null;
            }
        }

        #endregion

        /// <summary>
        /// Checks if font collection contains font
        /// </summary>
        /// <param name="name">Font Name</param>
        public bool Contains(string name)
        {
            if (this.isResourceMode)
            {
                // A name missing from the map but present in the font dictionary causes a full
                // reread, which picks up entries put into the dictionary by other code.
                if (this.fontsByName[name] == null)
                {
                    if (this.GetFontDictionary().Contains(name))
                        this.ReadFonts();
                }

                return this.fontsByName[name] != null;
            }

            return false;
        }

        internal void Attach(FontResources bo)
        {
            if (this.isInitialized)
                return;

            // When the resources have no font catalog, a new font dictionary is created and
            // stored, so fontDictionary is set from a catalog that now exists.
            if (bo.GetCatalog() == null)
            {
                ((PdfDictionary)bo).Put(StringTable.GetString(516020419), (PdfObject)FontConverter.CreateFontDictionary((FontResource)bo, null));
            }

            this.baseObject = bo;
            this.fontDictionary = bo.GetCatalog();
            this.isResourceMode = true;

            this.ReadFonts();

            // Set only after ReadFonts returns, so a failed read leaves the collection unattached.
            this.isInitialized = true;
        }

        internal void Initialize()
        {
            if (this.isInitialized)
                return;

            // Marks the collection as initialized without resources; a later Attach then returns
            // without binding.
            this.isResourceMode = false;
            this.isInitialized = true;
        }

        internal NamedFontMap<string, Font> GetFontsByName()
        {
            return this.fontsByName;
        }

        internal void RegisterFontProgram(string fontName, PdfFontObject fontResource)
        {
            if (this.isResourceMode)
            {
                FontDescriptor font = FontConverter.ToDescriptor(fontResource);
                Font aFont = new Font((FontResource)this.GetFontDictionary(), font);

                // An existing dictionary entry under the same name is kept, while the map entry is
                // replaced and the list gains the new Font.
                if (!this.GetFontDictionary().Contains(fontName))
                {
                    this.GetFontDictionary().Put(fontName, (PdfObject)fontResource);
                }

                this.fontsByName[fontName] = aFont;
                this.AppendFont(aFont);
            }
        }

        internal void RegisterFontFile(string name, string realFontName)
        {
            if (this.isResourceMode)
            {
                // Builds a four-entry font dictionary from constant strings, realFontName and
                // name, then registers the resulting font object under name.
                PdfDictionary tdo = new PdfDictionaryBuilder((FontResource)this.GetFontDictionary());
                tdo.Put(StringTable.GetString(516014273), (PdfObject)new PdfString(StringTable.GetString(516020419)));
                tdo.Put(StringTable.GetString(516305811), (PdfObject)new PdfString(StringTable.GetString(515973786)));
                tdo.Put(StringTable.GetString(516305884), (PdfObject)new PdfString(realFontName));
                tdo.Put(StringTable.GetString(516014179), (PdfObject)new PdfString(name));
                PdfFontObject fontResource = FontConverter.CreateFontObject((FontResource)this.GetFontDictionary(), this.GetFontDictionary().GetStyle().GetContext(), 0, (PdfObject)tdo);
                this.RegisterFontProgram(name, fontResource);
            }
        }

        #region ICollection<Font> Members

        void ICollection<Font>.Add(Font item)
        {
            // Appends only to the list; the font gets no resource name, so name lookups will not
            // find it.
            this.fonts.Add(item);
        }

        void ICollection<Font>.Clear()
        {
            // Clearing through the interface detaches the collection from its resources as well as
            // emptying it.
            this.Reset2();
        }

        #endregion

        #region ICollection<Font> Members


        public bool Contains(Font item)
        {
            // Matches against the list using the Font type's own equality.
            return this.fonts.Contains(item);
        }


        public bool Remove(Font item)
        {
            // Removes from the list only; the name map and the resource dictionary are left
            // unchanged.
            return this.fonts.Remove(item);
        }

        #endregion

        #region Nested type: IEnumeratorImpl

        /// <summary>
        /// Wraps the list's enumerator, so enumeration follows list order; the list's own checks
        /// apply if it is changed during enumeration.
        /// </summary>
        private sealed class FontEnumerator : IEnumerator<Font>
        {
            private IEnumerator<Font> enumerator;
            private int position = 0;
            private Document document;

            public FontEnumerator(List<Font> collection, Document doc)
            {
                enumerator = (IEnumerator<Font>)collection.GetEnumerator();
                document = doc;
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
                get { return this.Current; }
            }

            #endregion

            #region IEnumerator<Font> Members

            public Font Current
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
