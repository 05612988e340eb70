using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents collection of fonts used in document text.
    /// </summary>
    public sealed class FontCollection : ICollection<Font>
    {
        /// <summary>
        /// The collection stays detached until Attach binds it to a host. Only then are fonts
        /// embedded in, or removed from, the host's resources.
        /// </summary>
        private FontHost _page;
        private IObjectDictionary _resource;
        /// <summary>
        /// True only after Attach. While it is false, name lookups return null or false, and
        /// RemoveFont and AddFontFromSource do nothing.
        /// </summary>
        private bool m_isResolved;
        /// <summary>
        /// Set by Attach or Initialize and cleared only by Reset2. While it is set, Attach returns
        /// early.
        /// </summary>
        private bool _isResourcesInitialized;
        private Document _doc;
        /// <summary>
        /// The list backs Count, enumeration and the integer indexer, and the name map backs name
        /// lookups. Several members change one without the other.
        /// </summary>
        private List<Font> _fonts = new List<Font>();
        private readonly object _syncRoot = new object();

        private NameIndexedMap<string, Font> _fontMap = new NameIndexedMap<string, Font>();

        internal FontCollection(Document doc)
        {
            // Marks the collection as initialized but detached, so a later Attach does nothing
            // until Reset2 runs.
            Initialize();
            _doc = doc;
        }

        internal FontCollection(FontHost page)
        {
            Attach(page);
            _doc = page.GetParent().GetDocument();
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="FontCollection"/>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="FontCollection"/>.
        /// </returns>
        public int Count
        {
            get
            {
                return _fonts.Count;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the <see cref="FontCollection"/>.
        /// </summary>
        /// <returns>
        /// An object that can be used to synchronize access to the <see cref="FontCollection"/>.
        /// </returns>
        public object SyncRoot
        {
            get
            {
                return _syncRoot;
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the <see cref="FontCollection"/> is synchronized (thread safe).
        /// </summary>
        /// <returns>
        /// true if access to the <see cref="FontCollection"/> is synchronized (thread safe); otherwise, false.
        /// </returns>
        public bool IsSynchronized
        {
            // No member here takes SyncRoot, so callers that share the collection across threads
            // must lock it themselves.
            get { return false; }
        }

        internal FontHost GetOwner()
        {
            return _page;
        }

        internal IObjectDictionary GetResources()
        {
            return _resource;
        }

        internal bool GetIsAttached()
        {
            return m_isResolved;
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="FontCollection"/> is read-only.
        /// </summary>
        /// <returns>
        /// true if the <see cref="FontCollection"/> is read-only; otherwise, false.
        /// </returns>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        private void ResolveFonts()
        {
            ITextContext font2;

            // The name map and the list are both rebuilt from the resources.
            _fontMap.Clear();
            _fonts.Clear();

            foreach (string key in this._page.GetResources().GetKeys())
            {
                IDocumentNode2 obj1 = this._resource[key];

                // A direct font object is first wrapped in a new indirect object with generation
                // 0.
                if (!obj1.IsIndirect())
                {
                    font2 = PdfObjectFactory.CreateFont(PdfObjectFactory.CreateIndirectObject((IDocumentNode)GetResources(), GetResources().GetParent().AssemblyResourceDict(), 0, obj1));
                }
                else if (obj1 is FontRecord || obj1 is FontRecordAlternate)
                {
                    // The as cast yields null for a record that is not an
                    // EmbeddableFontDictionary, and that key is then skipped.
                    font2 = obj1 as EmbeddableFontDictionary;
                }
                else
                {
                    font2 = PdfObjectFactory.CreateFont(obj1.GetOwnerStyle());
                }

                // A key that gives no font stays out of both the list and the map, so a later
                // Contains on it resolves everything again.
                if (font2 != null)
                {
                    Font font1 = new Font((IDocumentNode)GetResources(), font2);
                    AddFont(font1);
                    _fontMap[key] = font1;
                }
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="FontCollection"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator"/> that can be used to iterate through the <see cref="FontCollection"/>.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FontEnumerator(_fonts, this._doc);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="FontCollection"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator{Font}"/> that can be used to iterate through the <see cref="FontCollection"/>.
        /// </returns>
        public IEnumerator<Font> GetEnumerator()
        {
            return new FontEnumerator(_fonts, this._doc);
        }

        /// <summary>
        /// Copies the elements of the <see cref="FontCollection"/> to an Array, starting at a particular Array index.
        /// </summary>
        /// <param name="array">Destination array.</param>
        /// <param name="index">Copy starting index.</param>
        public void CopyTo(Font[] array, int index)
        {
            // There is no bounds check, and SetValue throws once the array end is passed. Example:
            // 3 fonts copied at index 2 need an array of length 5.
            foreach (var item in this)
            {
                array.SetValue(item, index++);
            }
        }

        /// <summary>
        /// Adds new font to page and document contents.
        /// </summary>
        /// <param name="newFont">New font.</param>
        /// <param name="resName">The name of added font object.</param>
        public void Add(Font newFont, out string resName)
        {
            resName = null;
            // When detached, the font only joins the list, resName stays null and nothing is
            // embedded.
            if (m_isResolved)
            {
                FontRecord iref = FontEmbedder.GetInstance(GetResources()).EmbedFont(_page, newFont.GetEffectiveProgram(), newFont.IsEmbedded, newFont.IsSubset, out resName);

                // The record's embedded flag is brought in line with the font's own setting.
                if (newFont.IsEmbedded != iref.GetFontEmbedded())
                    iref.SetFontEmbedded(newFont.IsEmbedded);
                newFont.Initialize(_page, iref);

                _fontMap[resName] = newFont;
            }

            AddFont(newFont);
        }

        internal void AddFont(Font font)
        {
            this._fonts.Add(font);
        }

        internal void RemoveFontAt(int index)
        {
            // The index is 1-based, as in the integer indexer, so RemoveFontAt(1) removes the
            // first font.
            this._fonts.RemoveAt(index - 1);
        }

        internal void RemoveFont(string name)
        {
            if (!this.m_isResolved)
            {
                return;
            }

            // The string indexer throws ArgumentException for an unknown name, so an unknown name
            // ends here with an exception.
            Font font = this[name];

            if (font == null)
            {
                return;
            }

            // The map and resource entries go first, so a font with no active dictionary then
            // stays in the list.
            this._fontMap.Remove(name);
            this._page.GetResources().Delete(name);

            if (font.GetActiveDictionary() == null)
            {
                return;
            }

            for (int i = 0; i < this._fonts.Count; i++)
            {
                // List entries are matched by PDF object ID, not by reference, and only the first
                // match is removed.
                if (this._fonts[i].GetActiveDictionary() != null &&
                    this._fonts[i].GetActiveDictionary().GetPdfObjectID() == font.GetActiveDictionary().GetPdfObjectID())
                {
                    this._fonts.RemoveAt(i);
                    return;
                }
            }
        }

        internal void Reset2()
        {
            _fonts.Clear();
            _fontMap.Clear();

            // The host's resource entry is deleted only while attached, because the host reference
            // is dropped just below.
            if (m_isResolved && _page != null)
            {
                ((IObjectDictionary)_page).Delete(StringTable2.GetString2(-1499678777));
            }

            _resource = null;
            _page = null;
            // Both flags are cleared so Attach can bind the collection again.
            m_isResolved = false;
            _isResourcesInitialized = false;
        }

        internal void Attach(FontHost pageCandidate)
        {
            // A second Attach is ignored until Reset2 clears this flag. Initialize also sets it.
            if (this._isResourcesInitialized)
            {
                return;
            }

            // Gives the host an empty resource dictionary so there is one to read below.
            if (pageCandidate.GetResources() == null)
            {
                ((IObjectDictionary)pageCandidate).Add(StringTable2.GetString2(-1499678777), (IDocumentNode2)PdfObjectFactory.CreateDictionary((IDocumentNode)pageCandidate, default(bool?)));
            }

            _page = pageCandidate;
            _resource = pageCandidate.GetResources();
            // This flag is set before ResolveFonts, and the initialized flag only after it. If
            // resolving throws, a later Attach runs again.
            m_isResolved = true;
            ResolveFonts();
            _isResourcesInitialized = true;
        }

        internal void Initialize()
        {
            if (this._isResourcesInitialized)
            {
                return;
            }

            m_isResolved = false;
            _isResourcesInitialized = true;
        }

        public Font this[int index]
        {
            get
            {
                // Valid indices run from 1 to Count. With 3 fonts, this[1] is the first and
                // this[3] the last, and 0 or 4 throw.
                if (index <= 0 || index > this._fonts.Count)
                {
                    throw new System.IndexOutOfRangeException(StringTable2.GetString2(-1500387038));
                }

                return this._fonts[index - 1];
            }
        }

        /// <summary>
        /// Gets the font with the specified name.
        /// </summary>
        public Font this[string name]
        {
            get
            {
                // A detached collection returns null instead of throwing.
                if (!this.m_isResolved)
                {
                    return null;
                }

                if (!Contains(name))
                {
                    throw new System.ArgumentException(StringTable2.GetString2(-1500387186));
                }

                return _fontMap[name];
            }
        }

        /// <summary>
        /// Checks wheter the collection contains the specified font name.
        /// </summary>
        public bool Contains(string name)
        {
            if (this.m_isResolved)
            {
                // A name missing from the map but present in the resources triggers a full
                // re-resolve before the answer.
                if (this._fontMap[name] == null &&
                    (this.GetResources().KeyExists(name)))
                {
                    ResolveFonts();
                }

                return this._fontMap[name] != null;
            }

            return false;
        }

        /// <summary>
        /// Gets dictionary of font names and their associated value.
        /// </summary>
        internal NameIndexedMap<string, Font> GetFontsByName()
        {
            return this._fontMap;
        }

        internal void AddFontFromSource(string name, IDrawingContext fontObj)
        {
            if (!this.m_isResolved)
            {
                return;
            }

            ITextContext fontInternal = PdfObjectFactory.CreateFont(fontObj);
            Font fontEx = new Font((IDocumentNode)GetResources(), fontInternal);

            // An existing resource entry under name is kept. The map still points to the new Font,
            // and each call appends one list entry.
            if (!GetResources().KeyExists(name))
            {
                GetResources().Add(name, (IDocumentNode2)fontObj);

            }

            this._fontMap[name] = fontEx;
            this._fonts.Add(fontEx);
        }

        internal void AddFontFromPath(string name, string base14Name)
        {
            if (!this.m_isResolved)
            {
                return;
            }

            IObjectDictionary fontDict = new PdfDictionaryObject((IDocumentNode)GetResources());
            // Builds a minimal font dictionary in which base14Name and name are stored as name
            // values.
            fontDict.Add(StringTable2.GetString2(-1499676679), (IDocumentNode2)new PdfName(StringTable2.GetString2(-1499678777)));
            fontDict.Add(StringTable2.GetString2(-1499769950), (IDocumentNode2)new PdfName(StringTable2.GetString2(-1499708981)));
            fontDict.Add(StringTable2.GetString2(-1499770085), (IDocumentNode2)new PdfName(base14Name));
            fontDict.Add(StringTable2.GetString2(-1499684697), (IDocumentNode2)new PdfName(name));


            // The dictionary is wrapped as an indirect object with generation 0 before being
            // registered under name.
            IDrawingContext obj = PdfObjectFactory.CreateIndirectObject((IDocumentNode)GetResources(), GetResources().GetParent().AssemblyResourceDict(), 0, (IDocumentNode2)fontDict);

            this.AddFontFromSource(name, obj);
        }

        #region ICollection<Font> Members

        void ICollection<Font>.Add(Font item)
        {
            // Unlike Add(Font, out string), this only appends to the list. Nothing is embedded and
            // the font gets no name.
            this._fonts.Add(item);
        }

        void ICollection<Font>.Clear()
        {
            // Also detaches the collection and, when attached, deletes the host's resource entry.
            Reset2();
        }

        public bool Contains(Font item)
        {
            return this._fonts.Contains(item);
        }

        public bool Remove(Font item)
        {
            // Only the list changes, while the name map and the host's resources keep the font.
            return this._fonts.Remove(item);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Generate collection of the fonts for serialization
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, FontDictionary> ExportFields(
            ExportFieldsOptions exportFieldsOptions, FieldSerializationResult exportResult)
        {
            System.Collections.Generic.Dictionary<string, FontDictionary> collection = new System.Collections.Generic.Dictionary<string, FontDictionary>();

            // A font whose export throws or returns null is skipped silently.
            foreach (Font item in this)
            {
                try
                {
                    FontDictionary fieldDescriptor = item.ExportFont(exportFieldsOptions, exportResult);

                    if (fieldDescriptor == null)
                    {
                        continue;
                    }

                    // The key is the descriptor name, or the font name when that is empty. A later
                    // font with the same key replaces an earlier one.
                    string key = string.Empty;

                    if (!string.IsNullOrEmpty(fieldDescriptor.Name))
                    {
                        key = fieldDescriptor.Name;
                    }
                    else
                    {
                        key = item.FontName;
                    }

                    collection[key] = fieldDescriptor;
                }
                catch
                {
                }
            }

            // Returns null rather than an empty dictionary when nothing was exported.
            if (collection.Count > 0)
            {
                return collection;
            }

            return null;
        }

        internal void ImportFields(IDocumentNode parent, System.Collections.Generic.Dictionary<string, FontDictionary> fontDescriptors, FieldValueMap exportFormat, FieldSerializationResult exportResult)
        {
            // Null or empty input leaves the existing resources untouched.
            if (fontDescriptors == null || fontDescriptors.Count == 0)
            {
                return;
            }

            // remove all previously created resources
            System.Collections.Generic.List<string> resourcesToRemove = new System.Collections.Generic.List<string>();

            // Needs an attached collection, since _resource is null until Attach. Keys are copied
            // first so the dictionary is not changed while it is enumerated.
            foreach (System.Collections.Generic.KeyValuePair<string, IDocumentNode2> kvp in this._resource)
            {
                resourcesToRemove.Add(kvp.Key);
            }

            foreach (string key in resourcesToRemove)
            {
                this._resource.Delete(key);
            }

            // ResolveFonts below rebuilds the list and the map from the new resources.
            this._fonts.Clear();

            if (fontDescriptors != null && fontDescriptors.Count > 0)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, FontDictionary> item in fontDescriptors)
                {
                    try
                    {
                        // A descriptor that fails to convert is skipped, and Set overwrites any
                        // entry with the same key.
                        IDrawingContext resource = Font.CreatePdfFont(parent, item.Value, exportFormat, exportResult);
                        if (resource != null)
                        {
                            this._resource.Set(item.Key, (IDocumentNode2)resource);
                        }
                    }
                    catch
                    {
                    }
                }

                this.ResolveFonts();
            }
        }

        #endregion

        #region Nested Class : FontCollectionEnumerator

        /// <summary>
        /// Fonts collection enumerator.
        /// </summary>
        private sealed class FontEnumerator : IEnumerator<Font>
        {
            /// <summary>
            /// Source collection enumerator.
            /// </summary>
            private IEnumerator<Font> _enum;
            private int enumIndex;
            private Document _document;

            /// <summary>
            /// Init object with list of fonts
            /// init source collection enumerator.
            /// </summary>
            public FontEnumerator(List<Font> fonts, Document aDoc)
            {
                // The list's own enumerator is used, so changing the collection during a foreach
                // makes MoveNext throw.
                _enum = fonts.GetEnumerator();
                _document = aDoc;
            }

            #region IEnumerator Members

            /// <summary>
            /// Move to next element.
            /// </summary>
            /// <returns>
            /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
            /// </returns>
            public bool MoveNext()
            {
                ++enumIndex;

                return _enum.MoveNext();
            }

            /// <summary>
            /// Reset enumerator.
            /// </summary>
            public void Reset()
            {
                _enum.Reset();
                enumIndex = 0;
            }

            /// <summary>
            /// Gets the current element in the collection.
            /// </summary>
            /// <returns>
            ///The current element in the collection.
            ///</returns>
            ///<exception cref="T:System.InvalidOperationException">The enumerator is positioned before the first element of the collection or after the last element.</exception>
            object IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// Gets the current element in the collection.
            /// </summary>
            /// <returns>
            ///The current element in the collection.
            ///</returns>
            ///<exception cref="T:System.InvalidOperationException">The enumerator is positioned before the first element of the collection or after the last element.</exception>
            public Font Current
            {
                get { return _enum.Current; }
            }
            #endregion

            public void Dispose()
            {
            }
        }

        #endregion
    }
}
