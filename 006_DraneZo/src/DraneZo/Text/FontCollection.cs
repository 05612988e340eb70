/*
 * Keeps a document's fonts as a 1-based list plus a name-to-font map, and can mirror a resources
 * holder's font dictionary. Initialize leaves the collection detached, where name lookups give
 * null or false and new fonts are only appended. Attach binds it to a holder and fills the list
 * and map through ReadFonts. Once either has run, isInitialized makes further Attach or Initialize
 * calls return at once, until ResetCollection clears the state. Later work uses the holder's
 * dictionary: Add registers a font, Contains re-reads missing names, and RemoveByName drops
 * entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Collection of fonts.
    /// </summary>
    public sealed class FontCollection : ICollection<Font>, IEnumerable<Font>, System.Collections.IEnumerable
    {
        /// <summary>
        /// The holder the collection is attached to; ReadFonts takes its key list from here, and
        /// ResetCollection removes a key from it.
        /// </summary>
        private INodeCollection resources;
        /// <summary>
        /// The holder's font dictionary, read by ReadFonts and written by AddFontFromSource.
        /// </summary>
        private INamedObjectCollection fontDictionary;
        private bool isAttached;
        /// <summary>
        /// Set by both Initialize and Attach, so whichever runs first decides whether the
        /// collection is attached.
        /// </summary>
        private bool isInitialized;
        private Document document;
        private List<Font> fonts = new List<Font>();
        private readonly object syncRoot = new object();
        /// <summary>
        /// Name lookups compare this map's entry with null to detect a missing name (see Contains).
        /// </summary>
        private DefaultDictionary<string, Font> fontsByName = new DefaultDictionary<string, Font>();

        /// <summary>
        /// Initialize runs first here, so any later Attach call on this instance returns without
        /// reading fonts.
        /// </summary>
        internal FontCollection(Document document)
        {
            Initialize();
            this.document = document;
        }

        /// <summary>
        /// Attach reads the holder's fonts before the owner document is stored.
        /// </summary>
        internal FontCollection(INodeCollection holder)
        {
            Attach(holder);
            document = holder.GetStyle().GetOwnerDocument();
        }

        public int Count
        {
            get
            {
                return fonts.Count;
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

        internal INodeCollection GetResources()
        {
            return resources;
        }

        internal INamedObjectCollection GetFontDictionary()
        {
            return fontDictionary;
        }

        internal bool GetIsAttached()
        {
            return isAttached;
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Only the name map is cleared and rebuilt. Fonts mapped to these names are taken out of
        /// fonts first, and each font read here is appended to fonts.
        /// </summary>
        private void ReadFonts()
        {
            // Keys come from the current dictionary, so a font whose name has left the dictionary
            // stays in the list.
            foreach (string _oldName in resources.GetFonts().GetKeys())
            {
                fonts.Remove(fontsByName[_oldName]);
            }

            // The map is cleared before the second pass so that it holds only names found in this
            // read.
            fontsByName.Clear();
            foreach (string _fontName in resources.GetFonts().GetKeys())
            {
                IDocumentObject _dictionary = fontDictionary[_fontName];
                FontMetrics2 _fontDictionary;
                // A non-string entry is wrapped in a reference and resolved to metrics. A string
                // that is a FontWrapper or FontReference is cast to TrueTypeFontProgram. Any other
                // string is read through its document.
                if (!_dictionary.IsString())
                {
                    _fontDictionary = PdfObjectFactory.GetFontMetrics(PdfObjectFactory.CreateReference((INodeBase)GetFontDictionary(), GetFontDictionary().GetStyle().GetObjectTable(), 0, _dictionary));
                }
                else if (_dictionary is FontWrapper || _dictionary is FontReference)
                {
                    _fontDictionary = _dictionary as TrueTypeFontProgram;
                }
                else
                {
                    _fontDictionary = PdfObjectFactory.GetFontMetrics(_dictionary.GetDocument());
                }

                // Names that give no metrics are left out of both the list and the map.
                if (_fontDictionary != null)
                {
                    Font __font = new Font((INodeBase)GetFontDictionary(), _fontDictionary);
                    AddFont(__font);
                    fontsByName[_fontName] = __font;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new FontEnumerator(fonts, this.document);
        }

        public IEnumerator<Font> GetEnumerator()
        {
            return new FontEnumerator(fonts, this.document);
        }


        /// <summary>
        /// Fonts are written from index upward in list order, so the array needs Count free slots
        /// from index.
        /// </summary>
        public void CopyTo(Font[] array, int index)
        {
            foreach (Font item in this)
            {
                array.SetValue(item, index++);
            }
        }

        public void Add(Font newFont, out string resName)
        {
            resName = null;
            // In attached mode the font's program is registered with the resources, and the
            // registration returns the resource name.
            if (isAttached)
            {
                FontWrapper fontFamily = DocumentOptimizer.GetOptimizer(GetFontDictionary()).RegisterFont(resources, newFont.GetEffectiveProgram(), newFont.IsEmbedded, newFont.IsSubset, out resName); 
                // Visibility of the registered wrapper is brought in line with the font's
                // IsEmbedded flag.
                if (newFont.IsEmbedded != fontFamily.IsVisible())
                    fontFamily.IsVisible(newFont.IsEmbedded);
                
                newFont.Initialize(this.resources, fontFamily);
                fontsByName[resName] = newFont;
            }

            // A detached collection still appends the font, but resName stays null and the name
            // map is left unchanged.
            AddFont(newFont);
        }

        internal void AddFont(Font newFont)
        {
            fonts.Add(newFont);
        }

        /// <summary>
        /// Index is 1-based: RemoveAt(1) drops the first font. The name map is not touched.
        /// </summary>
        internal void RemoveAt(int index)
        {
            fonts.RemoveAt(index - 1);
        }

        internal void RemoveByName(string resName)
        {
            // A detached collection has no names to remove.
            if (isAttached != true)
            {
                return;
            }

            // An unknown name makes the indexer throw ArgumentException.
            Font __font = this[resName];

            if (__font == null)
            {
                return;
            }

            // The map entry and the dictionary key are removed before the list is searched.
            fontsByName.Remove(resName);
            resources.GetFonts().RemoveKey(resName);

            // A font without a model handle stays in the list even though its name is gone.
            if (__font.GetModelHandle() == null)
                return;

            for (int i = 0; i < fonts.Count; i++)
            {
                // The list entry that is the named font itself is removed.
                if (ReferenceEquals(fonts[i], __font))
                {
                    fonts.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Also serves as ICollection&lt;Font&gt;.Clear. Clearing isInitialized lets a later Attach
        /// or Initialize take effect again.
        /// </summary>
        internal void ResetCollection()
        {
            fonts.Clear();
            fontsByName.Clear();
            if (isAttached && resources != null)
            {
                ((INamedObjectCollection)resources).RemoveKey(ResourceStrings.GetString(936650543));
            }

            fontDictionary = null;
            resources = null;
            isAttached = false;
            isInitialized = false;
        }

        /// <summary>
        /// Sets the PdfResources object of the collection. Should be invoked every time we assign the fonts collection to a new resources.
        /// </summary>
        /// <param name="holder">The holder, holding the new PdfResources object.</param>
        internal void Attach(INodeCollection holder)
        {
            if (isInitialized)
            {
                return;
            }

            // A holder with no font dictionary gets a fresh resources object set under a fixed
            // key, so GetFonts below yields a dictionary.
            if (holder.GetFonts() == null)
            {
                ((INamedObjectCollection)holder).SetItem(ResourceStrings.GetString(936650543), (IDocumentObject)PdfObjectFactory.CreateResources((INodeBase)holder, null));
            }

            // resources and fontDictionary must be set before ReadFonts, which reads both;
            // isInitialized is set only after the read.
            resources = holder;
            fontDictionary = holder.GetFonts();
            isAttached = true;
            ReadFonts();
            isInitialized = true;
        }

        /// <summary>
        /// Initialize a fonts collection not related to any resources.
        /// </summary>
        internal void Initialize()
        {
            if (isInitialized)
            {
                return;
            }

            isAttached = false;
            isInitialized = true;
        }

        public Font this[int index]
        {
            get
            {
                // Valid indexes run from 1 to Count. Index 0 or Count+1 throws
                // IndexOutOfRangeException.
                if (index <= 0 || index > fonts.Count)
                {
                    throw new IndexOutOfRangeException(ResourceStrings.GetString(936941688));
                }

                return fonts[index - 1];
            }
        }

        public Font this[string name]
        {
            get
            {
                // Attached: an unknown name throws. Detached: always null.
                if (isAttached)
                {
                    if (!Contains(name))
                    {
                        throw new ArgumentException(ResourceStrings.GetString(936942020));
                    }

                    return fontsByName[name];
                }

                return null;
            }
        }

        public bool Contains(string name)
        {
            if (isAttached)
            {
                // This is a lazy refresh. A key that was put into the dictionary after the last
                // read triggers a full ReadFonts, so the next lookup finds it.
                if (fontsByName[name] == null && GetFontDictionary().ContainsKey(name))
                {
                    ReadFonts();
                }

                return fontsByName[name] != null;
            }

            return false;
        }

        internal DefaultDictionary<string, Font> GetFontsByName()
        {
            return fontsByName;
        }

        /// <summary>
        /// The dictionary keeps an existing entry under key. Even so, the map entry is replaced and
        /// a new font is appended to the list.
        /// </summary>
        internal void AddFontFromSource(string key, IContentStream2 value)
        {
            if (isAttached)
            {
                FontMetrics2 __dictionary = PdfObjectFactory.GetFontMetrics(value);
                Font __font = new Font((INodeBase)GetFontDictionary(), __dictionary);
                if (!GetFontDictionary().ContainsKey(key))
                {
                    GetFontDictionary().SetItem(key, (IDocumentObject)value);
                }

                fontsByName[key] = __font;
                AddFont(__font);
            }
        }

        internal void AddFontByName(string key, string value)
        {
            if (isAttached)
            {
                // Builds a new font dictionary with four name entries, including the given value
                // and key. It is stored as an indirect reference and then handed to
                // AddFontFromSource.
                INamedObjectCollection fontDict = new PdfDictionary((INodeBase)GetFontDictionary());
                fontDict.SetItem(ResourceStrings.GetString(936656685), new PdfName(ResourceStrings.GetString(936650543)));
                fontDict.SetItem(ResourceStrings.GetString(936627509), new PdfName(ResourceStrings.GetString(936697206)));
                fontDict.SetItem(ResourceStrings.GetString(936627854), new PdfName(value));
                fontDict.SetItem(ResourceStrings.GetString(936656783), new PdfName(key));
                IContentStream2 refHolder = PdfObjectFactory.CreateReference((INodeBase)GetFontDictionary(), GetFontDictionary().GetStyle().GetObjectTable(), 0, (IDocumentObject)fontDict);
                AddFontFromSource(key, refHolder);
            }
        }

        /// <summary>
        /// Unlike Add(Font, out string), this only appends: no registration and no name mapping.
        /// </summary>
        void ICollection<Font>.Add(Font item)
        {
            fonts.Add(item);
        }

        void ICollection<Font>.Clear()
        {
            ResetCollection();
        }

        /// <summary>
        /// Only the list is consulted; the name map and the resources dictionary are ignored.
        /// </summary>
        public bool Contains(Font item)
        {
            return fonts.Contains(item);
        }



        /// <summary>
        /// Removes only the first matching list entry. Any name mapping and dictionary key stay in
        /// place.
        /// </summary>
        public bool Remove(Font item)
        {
            return fonts.Remove(item);
        }

       
        
        /// <summary>
        /// Walks the font list in order. Changing the list during enumeration makes the underlying
        /// List enumerator throw on the next MoveNext.
        /// </summary>
        private sealed class FontEnumerator : IEnumerator<Font>
        {
            private IEnumerator<Font> enumerator;
            private int position;
            private Document document;

            public FontEnumerator(List<Font> fonts, Document doc)
            {
                enumerator = fonts.GetEnumerator();
                document = doc;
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

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public Font Current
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
