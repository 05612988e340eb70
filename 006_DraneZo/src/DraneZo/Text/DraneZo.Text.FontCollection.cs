namespace DraneZo.Text
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>Represents a collection of Font objects, manages the uniqueness of the fonts in the resource object.</summary>
    public sealed class FontCollection : ICollection<Font>, IEnumerable<Font>, IEnumerable
    {
        private IDictionaryMap resources;
        private INamedNodeCollection fontDictionary;
        private bool hasResources = false;
        private bool initialized = false;
        private List<Font> fontList = new List<Font>();
        private readonly object syncRoot = new object();
        private Document document;
        private ResourceMap<string, Font> fontCache = new ResourceMap<string, Font>();

        #region  Constructors

        /// <summary>Initializes a new instance of the FontCollection class.</summary>
        /// <param name="doc">The Document object containing the current collection of fonts.</param>
        internal FontCollection(Document doc)
        {
            // The collection is marked initialized without resources here, so a later Attach
            // returns at once until Detach clears the initialized flag.
            this.MarkDetached();
            this.document = doc;
        }

        /// <summary>Initializes a new instance of the FontCollection class.</summary>
        /// <param name="fonts">A collection of resources of a font type on a PDF page.</param>
        internal FontCollection(IDictionaryMap fonts)
        {
            // Attach adds an empty Font dictionary if the resources have none, then loads the
            // fonts already listed there.
            this.Attach(fonts);
            this.document = fonts.GetStyle().GetDocument();
        }

        #endregion

        /// <summary>Gets the number of fonts in the collection.</summary>
        public int Count => this.fontList.Count;

        /// <summary>Gets the object that can be used to synchronize access to the collection.</summary>
        public object SyncRoot => this.syncRoot;

        /// <summary>Gets a value indicating whether access to the collection is synchronized (thread safe).</summary>
        public bool IsSynchronized => false;

        /// <summary>Gets font collection content dictionary. </summary>
        internal IDictionaryMap GetDocumentHost() => this.resources;

        /// <summary>Gets font collection resources dictionary. </summary>
        internal INamedNodeCollection GetFontDictionary() => this.fontDictionary;

        /// <summary>Gets double state, true if font collection have resources for font store. </summary>
        internal bool HasDocument() => this.hasResources;

        /// <summary>Gets a value indicating whether the collection is read-only.</summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Rebuilds the name cache from every entry of the font resources dictionary; entries with
        /// a null value or no usable font state are skipped.
        /// </summary>
        private void LoadFontResources() 
        {
            PdfObject val;
            Dictionary<string, Font> cached = new Dictionary<string, Font>();
            foreach (string key in this.resources.GetFontResources().Keys())
            {
                if (this.fontCache[key] != null) { cached[key] = this.fontCache[key]; }
            }
            this.fontCache.Clear();
            ITextRenderingState ft;
            Font font;
            // Keys come from the resources and values from fontDictionary; after Attach both refer
            // to the same Font dictionary.
            foreach (string key in this.resources.GetFontResources().Keys())
            {
                    val = this.fontDictionary[key];
                    if (val != null)
                    {
                        // A font already cached under this name is kept and not listed again.
                        if (cached.ContainsKey(key))
                        {
                            this.fontCache[key] = cached[key];
                            continue;
                        }
                        // A direct font dictionary is first wrapped in a new indirect object
                        // registered with the document's object registry, so the font is built
                        // from a reference.
                        if (!val.IsIndirect())
                        {
                            ft = PdfObjectFactory.CreateFont(PdfObjectFactory.CreateIndirectObject((INodeContainer)this.GetFontDictionary(), this.GetFontDictionary().GetStyle().GetObjectRegistry(), 0, val));
                        }
                        else if (val is FontObject || val is FontDescriptorObject)
                        {
                            ft = val as AnnotationItem;
                        }
                        else
                        {
                            // Any other indirect object is resolved through its reference.
                            ft = PdfObjectFactory.CreateFont(val.ToReference());
                        }
                        // When no font state is produced, the key is not cached, so Contains stays
                        // false for that name.
                        if (ft != null)
                        {
                            font = new Font((INodeContainer)this.GetFontDictionary(), ft);
                            this.AddFont(font);
                            this.fontCache[key] = font;
                        }
                    }
            }
        }
        
        /// <summary>
        /// Enumerates fontList directly; changing the list during enumeration makes the next
        /// MoveNext throw InvalidOperationException.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new FontEnumerator(this.fontList, this.document);
        }

        /// <summary>Retrieves the IEnumerator that iterates through the collection.</summary>
        public IEnumerator<Font> GetEnumerator()
        {
            return new FontEnumerator(this.fontList, this.document);
        }

        /// <summary>Copies the entire collection to a one-dimensional array, starting at the specified index of the target array.</summary>
        /// <param name="array">The one-dimensional array containing fonts.</param>
        /// <param name="index">The zero-based index in the target array at which copying begins.</param>
        public void CopyTo(Font[] array, int index)
        {
            // Array.SetValue throws IndexOutOfRangeException once index runs past the array,
            // leaving earlier fonts already copied.
            foreach (Font f in this)
            {
                array.SetValue(f, index++);
            }
        }

        /// <summary>Adds the font to the collection.
        /// This methodis used to make sure that new font will use resources from the given collection.</summary>
        /// <param name="newFont">The new Font object.</param>
        /// <param name="resName">Resource name for added font.</param>
        public void Add(Font newFont, out string resName)
        {
            // Without resources, resName stays null and the font goes only into the list, so it
            // cannot be found by name.
            resName = null;
            if (this.hasResources)
            {
                // The factory adds the font to the resources under a generated name and returns
                // that name in resName.
                FontObject resFont = FontResourceFactory.Create(GetFontDictionary()).AddFontResource(this.resources, newFont.ResolveSource(), newFont.IsEmbedded, newFont.IsSubset, out resName);
                if (newFont.IsEmbedded != resFont.IsItalic())
                {
                    resFont.SetEmbedded(newFont.IsEmbedded);
                }
                // The font is bound to its resource object before it is cached under the new name.
                newFont.InitializeFrom(this.resources, resFont);
                this.fontCache[resName] = newFont;
            }
            // No duplicate check: adding the same font twice lists it twice.
            this.AddFont(newFont);
        }
        
        /// <summary>Adds the font to the collection.</summary>
        /// <param name="aFont">The Font object.</param>
        internal void AddFont(Font aFont)
        {
            this.fontList.Add(aFont);
        }
        
        /// <summary>Removes the font at the specified position from the collection.</summary>
        /// <param name="index">The one-based index of the font to remove.</param>
        internal void RemoveFontAt(int index)
        {
            // The index is one-based like the indexer, so 1 removes the first font; 0 gives -1 and
            // List.RemoveAt throws ArgumentOutOfRangeException.
            this.fontList.RemoveAt(index - 1);
        }
        
        /// <summary>Removes the font from the collection.
        /// Removes font by resource name.</summary>
        internal void RemoveFont(string resName)
        {
            // Without resources, nothing is removed.
            if (!this.hasResources) {return;}

            // The name indexer throws ArgumentException for an unknown name, so the call does not
            // just return.
            Font f = this[resName];
            if (f == null) {return;}
            this.fontCache.Remove(resName);

            // The resource entry is removed even when the font has no active program; in that case
            // the list keeps the font.
            this.resources.GetFontResources().Remove(resName);

            if (f.GetActiveProgram() == null) {return;}

            // The list entry matched by reference, the named font itself, is removed.
            for (int i = 0; i < this.fontList.Count; i++)
            {
                if (this.fontList[i] == f)
                {
                    this.fontList.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>Clears the collection and detaches it from the resources dictionary.</summary>
        internal void Detach()
        {
            // Also removes the whole Font entry from the resources dictionary, so fonts added
            // through this collection leave the document's resources too.
            this.fontList.Clear();
            this.fontCache.Clear();
            if (this.hasResources && this.resources != null)
            {
                ((INamedNodeCollection)this.resources).Remove("Font");
            }
            this.fontDictionary = null;
            this.resources = null;
            this.hasResources = false;
            // Resetting this flag lets a later Attach run again.
            this.initialized = false;
        }

        /// <summary>Attaches the collection to the resources dictionary.
        /// This methodis used to make sure that page has a Resources dictionary and fonts from
        /// this collection will use this resources dictionary.</summary>
        /// <param name="fonts">The fonts dictionary.</param>
        internal void Attach(IDictionaryMap fonts)
        {
            // Attach runs once; a second call, even with other resources, is ignored until Detach.
            if (this.initialized) {return;}

            // Makes sure a Font dictionary exists, so fontDictionary is never null once attached.
            if (fonts.GetFontResources() == null)
            {
                ((INamedNodeCollection)fonts).Add("Font", (PdfObject)PdfObjectFactory.CreateDictionary((INodeContainer)fonts, default(bool?)));
            }

            // Both fields must be set before LoadFontResources, which reads them.
            this.resources = fonts;
            this.fontDictionary = fonts.GetFontResources();
            this.hasResources = true;
            this.LoadFontResources();

            this.initialized = true;
        }

        /// <summary>Finishes the initialization of a collection that has no resources dictionary.</summary>
        internal void MarkDetached()
        {
            // Leaves an attached collection as it is.
            if (this.initialized) {return;}
            this.hasResources = false;
            this.initialized = true;
        }

        #region  Properties

        /// <summary>Gets the font with the specified index.</summary>
        /// <param name="index">Font's index in the font collection.</param>
        /// <returns>The indexed property requires an argument that specifies an index into the font collection.
        /// The first font in the collection is index 1.
        /// The value of the index parameter must be an integer from 1 through the upper bound of the Count property.</returns>
        public Font this[int index]
        {
            get
            {
                // Valid indexes are 1 to Count; with 3 fonts, index 3 returns fontList[2] and 0 or
                // 4 throws.
                if (index <= 0 || index > this.fontList.Count)
                {
                    throw new IndexOutOfRangeException("Index out of range");
                }

                return this.fontList[index - 1];
            }
        }

        /// <summary>Gets the font with the specified resource name.</summary>
        /// <param name="name">Font's name.</param>
        /// <returns>The default indexed property requires an argument that specifies a font's name.
        /// The value of the resName parameter must be a string.</returns>
        public Font this[string name]
        {
            get
            {
                // Without resources, name lookups return null instead of throwing.
                if (this.hasResources)
                {
                    // Contains may reload the whole cache before the name is read.
                    if (!this.Contains(name))
                    {
                        throw new ArgumentException("Resource named " + name + " not exists");
                    }

                    return this.fontCache[name];
                }

                return null;
            }
        }

        /// <summary>Gets a value indicating whether the collection contains font with given resource name.</summary>
        /// <param name="name">Font's resName.</param>
        /// <returns>True if font with given resource name is in this collection, false otherwise.</returns>
        public bool Contains(string name)
        {
            if (this.hasResources)
            {
                // A name that is in the dictionary but not cached, such as one added to the
                // dictionary outside this collection, triggers a full reload.
                if (this.fontCache[name] == null && GetFontDictionary().Contains(name))
                {
                    this.LoadFontResources();
                }

                // A name counts as present only when the cache holds a non-null font for it.
                return this.fontCache[name] != null;
            }
            
            return false;
        }

        /// <summary>Gets the fonts of the collection by their resource names.</summary>
        internal ResourceMap<string, Font> GetFontCache() => this.fontCache;

        /// <summary>Adds a font object to the collection under the specified resource name.</summary>
        internal void AddFontFromReference(string resourceName, IFlowNode bf)
        {
            // Without resources, the call does nothing.
            if (this.hasResources)
            {
                ITextRenderingState fontDescriptor = PdfObjectFactory.CreateFont(bf);
                Font font = new Font((INodeContainer)GetFontDictionary(), fontDescriptor);
                // An existing entry under this name is kept as it is; the cache and list still get
                // the font built from bf.
                if (!GetFontDictionary().Contains(resourceName))
                {
                    this.GetFontDictionary().Add(resourceName, (PdfObject)bf);

                }
                this.fontCache[resourceName] = font;
                this.AddFont(font);
            }
        }

        /// <summary>Adds a Type1 font with the specified base font name under the specified resource name.</summary>
        internal void AddFontFromFile(string resourceName, string fontName )
        {
            if (this.hasResources)
            {
                // Builds a minimal Type1 font dictionary with Type, Subtype, BaseFont and Name and
                // no embedded font program.
                INamedNodeCollection fontDict = new PdfDictionary((INodeContainer)GetFontDictionary());
                fontDict.Add("Type", new PdfName("Font"));
                fontDict.Add("Subtype", new PdfName("Type1"));
                fontDict.Add("BaseFont", new PdfName(fontName));
                fontDict.Add("Name", new PdfName(resourceName));
                // Wrapped as an indirect object so the resource entry refers to it by reference.
                IFlowNode val = PdfObjectFactory.CreateIndirectObject((INodeContainer)GetFontDictionary(), GetFontDictionary().GetStyle().GetObjectRegistry(), 0, (PdfObject)fontDict);
                AddFontFromReference(resourceName, val);
            }
        }
        
        #endregion

        #region ICollection<Font> Members

        /// <summary>
        /// Adds to the list only, with no resource entry or cached name.
        /// </summary>
        void ICollection<Font>.Add(Font item)
        {
            fontList.Add(item);
        }

        /// <summary>
        /// Clearing through the interface detaches the collection, which also removes the Font
        /// resource entry.
        /// </summary>
        void ICollection<Font>.Clear()
        {
            Detach();
        }

        /// <summary>Determines whether the collection contains a specific value.</summary>
        /// <param name="item">The Font object to determine whether it is in the collection.</param>
        /// <returns>True if item is found in the collection; otherwise, false.</returns>
        public bool Contains(Font item)
        {
            // Compares list entries, not resource names.
            return fontList.Contains(item);
        }

        /// <summary>Removes the first occurrence of a specific font from the collection</summary>
        /// <param name="item">The Font object to remove from the collection.</param>
        /// <returns>True if item is found in the collection; otherwise, false.</returns>
        public bool Remove(Font item)
        {
            // Removes from the list only; the resource entry and cached name stay, so name lookup
            // still finds the font.
            return fontList.Remove(item);
        }
        #endregion

        #region Nested Types

        private sealed class FontEnumerator : IEnumerator<Font>
        {
            private IEnumerator<Font> enumerator;

            private int position;

            private Document document;

            public FontEnumerator(List<Font> fonts, Document doc)
            {
                this.enumerator = fonts.GetEnumerator();
                this.document = doc;
            }

            #region IEnumerator<Font> Members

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

            object IEnumerator.Current => this.Current;

            public Font Current => this.enumerator.Current;

            #endregion

            public void Dispose()
            {
            }
        }

        #endregion
    }
}
