using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents collection of <see cref="Font"/> used in PDF document.
    /// </summary>
    public sealed class FontCollection : ICollection<Font>
    {
        #region Constructor

        internal FontCollection(Document doc)
        {
            fonts = new List<Font>();
            syncRoot = new object();
            fontCache = new FontLookup<string, Font>();

            this.InitializeEmpty();
            this.document = doc;
        }

        internal FontCollection(ContentStream resources)
        {
            fonts = new List<Font>();
            syncRoot = new object();
            fontCache = new FontLookup<string, Font>();

            this.Initialize(resources);
            this.document = ((FormContext)resources).GetRegistry().GetDocument();
        }
        #endregion

        #region Private members

        private ContentStream resources;
        private PdfDictionary resourceDictionary;
        private List<Font> fonts;
        private object syncRoot;
        private FontLookup<string, Font> fontCache;
        private bool isLoaded;
        private bool isInitialized;
        private Document document;

        #endregion

        #region ICollection members

        /// <summary>
        /// Returns the number of fonts added to FontCollection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.fonts.Count;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets internal resources.
        /// </summary>
        internal ContentStream GetResources()
        {
            return this.resources;
        }

        /// <summary>
        /// Gets internal dictionary of Font Resources 
        /// </summary>
        internal PdfDictionary GetResourceDictionary()
        {
            return this.resourceDictionary;
        }

        /// <summary>
        /// Gets value indicating whether the font dictionary and collection has been set already.
        /// </summary>
        internal bool IsLoaded()
        {
            return this.isLoaded;
        }

        /// <summary>
        /// Returns false as collection is not read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Initialize internal font collection, add all existing fonts definitions from PDF
        /// </summary>
        private void InitFonts()
        {
            // Create new cache and list
            this.fontCache.Clear();
            this.fonts.Clear();

            FontInfo font;

            // Get all keys for font resources
            foreach (string key in this.resources.GetFontDictionary().GetKeys())
            {
                IPdfValue resource = this.resourceDictionary[key];

                if (resource.IsIndirect())
                {
                    if (resource is CachedPageSource || resource is MeasuredFont)
                        font = resource as NodeBase;
                    else
                        font = CurveFactory.CreateFontInfo(resource.ToHost());
                }
                else
                {
                    font = CurveFactory.CreateFontInfo(CurveFactory.CreateIndirect((FormContext)this.GetResourceDictionary(), ((FormContext)this.GetResourceDictionary()).GetRegistry().CreateObjectNumber(), 0, resource));
                }

                if (font != null)
                {
                    Font aspFont = new Font((FormContext)this.GetResourceDictionary(), font);
                    this.AppendFont(aspFont);

                    // Add created font object to font cache
                    this.fontCache[key] = aspFont;
                }
            }
        }

        #endregion

        #region IEnumerable members

        /// <summary>
        /// Returns an enumerator that iterates through collection.
        /// </summary>
        /// <returns>Implementation of the <see cref="System.Collections.IEnumerator"/>.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FontEnumerator(this.fonts, this.document);
        }

        #endregion

        #region IEnumerator members

        /// <summary>
        /// Returns an enumerator that iterates through collection.
        /// </summary>
        /// <returns>Implementation of the <see cref="System.Collections.IEnumerator"/>.</returns>
        public IEnumerator<Font> GetEnumerator()
        {
            return new FontEnumerator(this.fonts, this.document);
        }

        #endregion

        /// <summary>
        /// Copies the <see cref="Font"/> elements of the <see cref="FontCollection"/> to an <see cref="System.Array"/>, starting at a particular <see cref="System.Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from <see cref="FontCollection"/>. 
        /// <see cref="System.Array"/> must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(Font[] array, int index)
        {
            // Create array of Fonts, using enumerator possess right ordering of fonts
            foreach (Font item in this)
            {
                array.SetValue(item, index++);
            }

            Document doc = this.document;
            IList<Font> list = array;

            #region License Code check
            if (!IsLicenseActive())
            {
                bool unlimited;
                if (doc.LicenseSettings != null)
                {
                    EmbeddingMode mode = (EmbeddingMode)doc.LicenseSettings.Mode;
                    unlimited = IsLicenseActive() || mode == EmbeddingMode.Unrestricted;
                }
                else
                {
                    unlimited = IsLicenseActive();
                }

                if (!unlimited && !Document.IsLicensed() && !list.IsReadOnly)
                {
                    while (list.Count > 4)
                    {
                        list.RemoveAt(list.Count - 1);
                    }
                }
            }
            #endregion
        }

        private static bool IsLicenseActive()
        {
            bool settingsActive = FormSettings.GetCurrent() != null
                && FormSettings.GetCurrent().Mode != 0
                && !FormSettings.IsExpired()
                && EnvironmentFlags.GetFlags() != 4096;

            return settingsActive || LicenseManager.GetStatus() == LicenseStatus.Licensed;
        }

        #region Add/Get methods

        /// <summary>
        /// Adds valid font to fonts dictionary for the document, and also adds newFont to list of fonts in collection
        /// </summary>
        public void AddFont(Font newFont, out string resName)
        {
            resName = null;
            if (this.isLoaded)
            {
                CachedPageSource tmp = FontResolver.GetInstance(this.GetResourceDictionary()).AddFont(this.resources, newFont.GetBaseFont(), newFont.IsSubset, out resName);
                if (newFont.IsEmbedded != tmp.IsLocked())
                    tmp.SetLocked(newFont.IsEmbedded);
                newFont.BindPDF(this.resources, tmp);
                this.fontCache[resName] = newFont;
            }
            
            this.AppendFont(newFont);
        }

        /// <summary>
        /// Internal method for adding new font into collection list 
        /// </summary>
        internal void AppendFont(Font newFont)
        {
            this.fonts.Add(newFont);
        }

        void ICollection<Font>.Add(Font item)
        {
            this.fonts.Add(item);
        }

        void ICollection<Font>.Clear()
        {
            this.Release();
        }

        /// <summary>
        /// Determines whether the collection contains the specified font.
        /// </summary>
        public bool Contains(Font item)
        {
            return this.fonts.Contains(item);
        }

        /// <summary>
        /// Removes the specified font from the collection.
        /// </summary>
        public bool Remove(Font item)
        {
            return this.fonts.Remove(item);
        }

        /// <summary>
        /// Removes font from collection
        /// </summary>
        internal void RemoveAt(int index)
        {
            this.fonts.RemoveAt(index - 1);
        }

        /// <summary>
        /// Semi-public method for forcing deletion of fonts from font cache and font dictionary
        /// </summary>
        internal void RemoveByName(string resourceName)
        {
			if (!this.isLoaded)
                return;
            
            Font toDelete = this[resourceName];
            if (toDelete == null)
                return;

            // Delete font from cache and fonts dictionary 
            this.fontCache.Remove(resourceName);
            this.resources.GetFontDictionary().Remove(resourceName);

            if (toDelete.GetPdfFont() == null)
                return;

            // Delete from Fonts collection
            for (int i = 0; i < this.fonts.Count; i++)
            {
                if ((this.fonts[i].GetPdfFont() != null && ((Host)this.fonts[i].GetPdfFont()).GetId() == ((Host)toDelete.GetPdfFont()).GetId()))
                {
                    this.fonts.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Clean up all internal field on font collection
        /// </summary>
        internal void Release()
        {
            // Clean up collection, caches and dictionaries
            this.fonts.Clear();
            this.fontCache.Clear();

            if (this.isLoaded && this.resources != null)
                ((PdfDictionary)this.resources).Remove(StringTable.GetString(-319899142));

            this.resources = null;
            this.resourceDictionary = null;
            this.isLoaded = false;
            this.isInitialized = false;
        }

        /// <summary>
        /// Sets internal dictionary and Fonts resources dictionary (if not set) as well as internal Fonts collection
        /// </summary>
        internal void Initialize(ContentStream resources)
        {
            if(this.isInitialized)
                return;

            // Get the Fonts dictionary, create if not exists
            if (resources.GetFontDictionary() == null)
                ((PdfDictionary)resources).Add(StringTable.GetString(-319899142), CurveFactory.CreateDictionary((FormContext)resources));

            this.resources = resources;
            this.resourceDictionary = resources.GetFontDictionary();
            this.isLoaded = true;

            this.InitFonts();
            this.isInitialized = true;
        }

        /// <summary>
        /// Marks the collection as initialized without font resources.
        /// </summary>
        internal void InitializeEmpty()
        {
            if (this.isInitialized)
                return;

            this.isLoaded = false;
            this.isInitialized = true;
        }

        /// <summary>
        /// Gets all fonts from the collection. 
        /// </summary>
        /// <exception cref="System.IndexOutOfRangeException">Index exceeds bounds with collection.</exception>
        public Font this[int index]
        {
            get
            {
                Document.LoadPage(this.document, index);
                if (index <= 0 || index > this.fonts.Count)
                {
                    throw new IndexOutOfRangeException(StringTable.GetString(-320493151));
                }

                return this.fonts[index - 1];
            }
        }

        /// <summary>
        /// Get result font dependent of it's name.
        /// </summary>
        /// <param name="name">Font name.</param>
        /// <returns>Returns result font, that constructed from PDF document dictionaries.</returns>
        public Font this[string name]
        {
            get
            {
                // If font isn't found in the cache, reload the fonts from the font dictionary.
                if (this.isLoaded)
                {
                    if (this.fontCache[name] == null)
                    {
                        // Load all fonts from file. 
                        if (this.GetResourceDictionary().ContainsKey(name))
                            InitFonts();
                        if (this.fontCache[name] == null)
                            throw new ArgumentException(StringTable.GetString(-320493307));
                    }
                    return this.fontCache[name];
                }
                else
                    return null;            
            }
        }

        /// <summary>
        /// Determines whether the collection contains font with specified name.
        /// </summary>
        /// <param name="name">Font name.</param>
        /// <returns>True - if collection contains a font with name defined in the parameter; otherwise - false.</returns>
        public bool ContainsName(string name)
        {
            return this.isLoaded ? this.fontCache[name] != null : false;
        }

        /// <summary>
        /// Return font cache.
        /// </summary>
        internal FontLookup<string, Font> GetFontCache()
        {
            return this.fontCache;
        }

        #endregion

        #region Get collection methods

        /// <summary>
        /// Adds the font object into fonts dictionary for the document.
        /// </summary>
        internal void RegisterFont(string resName, Host font)
        {
            if (this.isLoaded)
            {
                FontInfo info = CurveFactory.CreateFontInfo(font);
                Font newFont = new Font((FormContext)this.GetResourceDictionary(), info);
                if (!this.GetResourceDictionary().ContainsKey(resName))
                    this.GetResourceDictionary().Add(resName, font);
                this.fontCache[resName] = newFont;
                this.AppendFont(newFont);
            }
        }

        /// <summary>
        /// Creates font dictionary from the given names, and adds it into fonts dictionary for the document.
        /// </summary>
        internal void RegisterFontFromName(string resName, string baseFont)
        {
            if (this.isLoaded)
            {
                PdfDictionary obj = new DictionaryValue((FormContext)this.GetResourceDictionary());
                obj.Add(StringTable.GetString(-319905397), new NameObject(StringTable.GetString(-319899142)));
                obj.Add(StringTable.GetString(-319944695), new NameObject(StringTable.GetString(-319933396)));
                obj.Add(StringTable.GetString(-319944238), new NameObject(baseFont));
                obj.Add(StringTable.GetString(-319905683), new NameObject(resName));
                Host font = CurveFactory.CreateIndirect((FormContext)this.GetResourceDictionary(), ((FormContext)this.GetResourceDictionary()).GetRegistry().CreateObjectNumber(), 0, obj);
                this.RegisterFont(resName, font);
            }
        }

        #endregion

        #region Class FontEnumerator

        /// <summary>
        /// Implements the <see cref="IEnumerator"/> interface.
        /// </summary>
        private sealed class FontEnumerator : System.Collections.Generic.IEnumerator<Font>
        {
            public FontEnumerator(List<Font> list, Document doc)
            {
                this.innerEnumerator = list.GetEnumerator();
                this.document = doc;
            }

            public bool MoveNext()
            {
                object[] args = new object[] { this.document, this.index + 1 };
                if ((bool)ScriptHost.GetInstance().Invoke(ScriptHost.GetContext(), "", args))
                    return false;

                this.index++;
                return (this.innerEnumerator.MoveNext());
            }

            public void Reset()
            {
                this.innerEnumerator.Reset();
                this.index = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            public Font Current
            {
                get
                {
                    Document.LoadPage(this.document, this.index);
                    return (this.innerEnumerator.Current);
                }
            }

            public void Dispose()
            {
            }

            #region Private members

            private IEnumerator<Font> innerEnumerator;
            private Document document;
            private int index;

            #endregion
        }
        #endregion

    }
}
