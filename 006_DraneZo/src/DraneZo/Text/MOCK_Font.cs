/*
 * Manages fonts at three levels: a collection of fonts tied to a document's resource dictionary, a
 * static repository that finds fonts by name through the registry returned by FontRegistry.gqie()
 * or opens them from files and streams, and a collection of font sources that mirrors folder
 * sources into the folder list held by uur.fmyd(). FontCollection keeps its fonts in an ordered
 * list with 1-based indexing. While it is bound, it also keeps a map from resource key to font,
 * built by reading the resource dictionary. Attach and MarkDetached are one-shot, and only
 * ClearAll re-arms them. FontSourceCollection raises its Changed event after most edits, and
 * FontSubstitution pairs a substitute font file with a per-character translation hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Text {
    /// <summary>
    /// Fonts are held twice: an ordered list used by the indexer and the enumerator, and a name map
    /// that only a bound collection fills and reads. Name-based lookups return null or false while
    /// the collection is unbound.
    /// </summary>
    public sealed class FontCollection : ICollection<Font>, IEnumerable<Font>, IEnumerable {
        private IResourceDictionary resources;
        private IDictionaryNode resourceDict;
        /// <summary>
        /// Set only by Attach and cleared by ClearAll; Add, RemoveByName, Contains, the name
        /// indexer and both Register methods check it.
        /// </summary>
        private bool bound;
        /// <summary>
        /// Guard shared by Attach and MarkDetached: whichever runs first wins, and the other
        /// returns at once until ClearAll resets it.
        /// </summary>
        private bool initialized;
        private Document document;
        private List<Font> fonts = new List<Font>();
        private readonly object syncRoot = new object();
        private AttributeMap<string, Font> fontsByName = new AttributeMap<string, Font>();

        /// <summary>
        /// MarkDetached runs first, so a later Attach on this instance returns immediately and the
        /// collection stays unbound unless ClearAll runs.
        /// </summary>
        internal FontCollection(Document document) {
            MarkDetached();
            this.document = document;
        }

        /// <summary>
        /// Attach runs before the document is read, so the list and map are already built from the
        /// resources when the constructor returns.
        /// </summary>
        internal FontCollection(IResourceDictionary resources) {
            Attach(resources);
            document = resources.XrefTable().__nded634bded90d08bdb00a110();
        }

        public int Count {
            get{ return fonts.Count; }
        }

        public object SyncRoot {
            get{ return syncRoot; }
        }

        public bool IsSynchronized {
            // No method here locks syncRoot, so callers sharing the collection across threads must
            // lock SyncRoot themselves.
            get{ return false; }
        }

        internal IResourceDictionary GetOwner() {
            return resources;
        }

        internal IDictionaryNode GetResourceDict() {
            return resourceDict;
        }

        internal bool IsBound() {
            return bound;
        }

        public bool IsReadOnly {
            get{ return false; }
        }

        /// <summary>
        /// The name map and the font list are reset here. Every resource key whose entry yields no
        /// font program is left out of the map.
        /// </summary>
        private void RebuildFontMap() {
            fontsByName.Clear();
            fonts.Clear();
            // Keys are read from resources.GetProperties(), but values come from the cached
            // resourceDict, which Attach set from that same call.
            foreach (string key in resources.GetProperties().GetKeys()) {
                IPdfObject entry = resourceDict[key];
                IFontProgram program;
                // There are three routes to a program. Entries failing IsVisibleOnScreen are first
                // wrapped through eiro with a number from the xref table and then passed to eitz.
                // civ or ptc entries are cast directly. All others go through GetDefaultColorSpace
                // and then eitz.
                if (!entry.IsVisibleOnScreen()) {
                    program = PdfObjectFactory.eitz(PdfObjectFactory.eiro((INodeInfo)GetResourceDict(), GetResourceDict().XrefTable().__n35b0b83e9e824984a916efc6(), 0, entry));
                } else if (entry is civ || entry is ptc) {
                    // The as cast yields null when the entry is not an EmbeddableFont, and the
                    // null check below then drops that key.
                    program = entry as EmbeddableFont;
                } else {
                    program = PdfObjectFactory.eitz(entry.GetDefaultColorSpace());
                }
                if (program != null) {
                    Font font = new Font((INodeInfo)GetResourceDict(), program);
                    // List order follows key enumeration order, so index 1 is the first key whose
                    // entry produced a program.
                    AppendFont(font);
                    fontsByName[key] = font;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return new FontEnumerator(fonts, document);
        }

        public IEnumerator<Font> GetEnumerator() {
            return new FontEnumerator(fonts, document);
        }

        public void CopyTo(Font[] array, int index) {
            // Writes through the enumerator from index upward, one slot per font. A too-small
            // array makes Array.SetValue throw partway through, leaving the earlier slots already
            // written.
            foreach (Font font in this) {
                array.SetValue(font, index++);
            }
        }

        /// <summary>
        /// When bound, the font is registered in the resource dictionary first, and that call
        /// returns the new key in resName. The font is then initialized against that resource and
        /// mapped under the key. When unbound, resName stays null and the font only joins the list,
        /// so name lookups cannot reach it.
        /// </summary>
        public void Add(Font newFont, out string resName) {
            resName = null;
            if (bound) {
                civ fontResource = vfl.fpts(GetResourceDict()).__n82de0d1a46c1694bb9ce6a47(resources, newFont.GetEffectiveSource(), newFont.IsEmbedded, newFont.IsSubset, out resName);
                // The returned resource's flag is rewritten only when it differs from
                // newFont.IsEmbedded.
                if (newFont.IsEmbedded != fontResource.IsItalic()) {
                    fontResource.__nbce38acef7ed9cf2f59182b0(newFont.IsEmbedded);
                }
                newFont.Initialize(resources, fontResource);
                fontsByName[resName] = newFont;
            }
            AppendFont(newFont);
        }

        /// <summary>
        /// Appends to the list only; callers that need name lookup must also set fontsByName.
        /// </summary>
        internal void AppendFont(Font font) {
            fonts.Add(font);
        }

        /// <summary>
        /// index is 1-based like the indexer, so 1 removes fonts[0]; an index of 0 makes
        /// List.RemoveAt throw ArgumentOutOfRangeException.
        /// </summary>
        internal void RemoveAtIndex(int index) {
            fonts.RemoveAt(index - 1);
        }

        internal void RemoveByName(string name) {
            if (!bound) {
                return;
            }
            // The name indexer goes through Contains, which may rebuild the map; a name that is
            // still absent throws ArgumentException here.
            Font font = this[name];
            if (font == null) {
                return;
            }
            fontsByName.Remove(name);
            resources.GetProperties().__ndb5b43bdc1ffed4529f544cd(name);
            // The font is already gone from the map and the dictionary here. Without an active
            // program the list is left as it is.
            if (font.GetActiveProgram() == null) {
                return;
            }
            for (int i = 0; i < fonts.Count; i++) {
                // The list entry is matched by reference, so only the named font is removed.
                if (fonts[i] == font) {
                    fonts.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Empties both containers and, when bound, removes the resources entry under the same key
        /// that Attach may add. Resetting initialized lets a later Attach or MarkDetached take
        /// effect again.
        /// </summary>
        internal void ClearAll() {
            fonts.Clear();
            fontsByName.Clear();
            if (bound && resources != null) {
                ((IDictionaryNode)resources).__ndb5b43bdc1ffed4529f544cd(StringDecoder.cnxq(-1297753338));
            }
            resourceDict = null;
            resources = null;
            bound = false;
            initialized = false;
        }

        internal void Attach(IResourceDictionary resources) {
            if (initialized) {
                return;
            }
            // Resources without properties get a new dictionary added under that key before
            // GetProperties is read again below.
            if (resources.GetProperties() == null) {
                ((IDictionaryNode)resources).AddByName(StringDecoder.cnxq(-1297753338), (IPdfObject)PdfObjectFactory.eirt((INodeInfo)resources, (bool?)null));
            }
            // resources and resourceDict must both be set before RebuildFontMap, which reads the
            // keys from one and the entries from the other.
            this.resources = resources;
            resourceDict = resources.GetProperties();
            bound = true;
            RebuildFontMap();
            initialized = true;
        }

        /// <summary>
        /// Once this has run, Attach returns at once, so the collection stays unbound until
        /// ClearAll.
        /// </summary>
        internal void MarkDetached() {
            if (initialized) {
                return;
            }
            bound = false;
            initialized = true;
        }

        public Font this[int index] {
            get {
                // Valid indices run from 1 to Count. With three fonts, 3 returns fonts[2], while 0
                // or 4 throws.
                if (index <= 0 || index > fonts.Count) {
                    throw new IndexOutOfRangeException(StringDecoder.cnxq(-1297531301));
                }
                return fonts[index - 1];
            }
        }

        public Font this[string name] {
            get {
                // Unbound collections answer null here rather than throwing.
                if (!bound) {
                    return null;
                }
                if (!Contains(name)) {
                    throw new ArgumentException(StringDecoder.cnxq(-1297530889));
                }
                return fontsByName[name];
            }
        }

        public bool Contains(string name) {
            if (bound) {
                // A map miss triggers a full rebuild only when __n2df2806579443dbb33beeca3 reports
                // the name on the resource dictionary. A key whose entry yields no program stays
                // missing after the rebuild and is reported absent.
                if (fontsByName[name] == null && GetResourceDict().__n2df2806579443dbb33beeca3(name)) {
                    // The rebuild also clears and refills the list, so list entries without a
                    // resource key, such as fonts added through ICollection.Add, are not kept.
                    RebuildFontMap();
                }
                return fontsByName[name] != null;
            }
            return false;
        }

        internal AttributeMap<string, Font> GetFontsByName() {
            return fontsByName;
        }

        /// <summary>
        /// The font is built from fontData before the name test. The data is added to the
        /// dictionary only when the test fails, but the map entry and the list append happen either
        /// way. Registering the same name twice therefore replaces the map value and leaves two
        /// list entries.
        /// </summary>
        internal void RegisterFontData(string name, IListNode fontData) {
            if (bound) {
                IFontProgram program = PdfObjectFactory.eitz(fontData);
                Font font = new Font((INodeInfo)GetResourceDict(), program);
                if (!GetResourceDict().__n2df2806579443dbb33beeca3(name)) {
                    GetResourceDict().AddByName(name, (IPdfObject)fontData);
                }
                fontsByName[name] = font;
                AppendFont(font);
            }
        }

        /// <summary>
        /// Builds a dictionary of four name entries, with baseFont as the third value and name as
        /// the fourth. It wraps the dictionary through eiro with the xref table's number and 0,
        /// then hands it to RegisterFontData under name.
        /// </summary>
        internal void RegisterFontFile(string name, string baseFont) {
            if (bound) {
                IDictionaryNode fontDict = new ContentStream((INodeInfo)GetResourceDict());
                fontDict.AddByName(StringDecoder.cnxq(-1297759484), (IPdfObject)new NameObject2(StringDecoder.cnxq(-1297753338)));
                fontDict.AddByName(StringDecoder.cnxq(-1297996671), (IPdfObject)new NameObject2(StringDecoder.cnxq(-1297800865)));
                fontDict.AddByName(StringDecoder.cnxq(-1297996728), (IPdfObject)new NameObject2(baseFont));
                fontDict.AddByName(StringDecoder.cnxq(-1297759322), (IPdfObject)new NameObject2(name));
                IListNode reference = PdfObjectFactory.eiro((INodeInfo)GetResourceDict(), GetResourceDict().XrefTable().__n35b0b83e9e824984a916efc6(), 0, (IPdfObject)fontDict);
                RegisterFontData(name, reference);
            }
        }

        /// <summary>
        /// Unlike Add(Font, out string), this appends to the list only and touches neither the map
        /// nor the resource dictionary.
        /// </summary>
        void ICollection<Font>.Add(Font item) {
            fonts.Add(item);
        }

        /// <summary>
        /// Goes through ClearAll, so clearing also unbinds the collection from its resources.
        /// </summary>
        void ICollection<Font>.Clear() {
            ClearAll();
        }

        public bool Contains(Font item) { return fonts.Contains(item); }

        /// <summary>
        /// Removes from the list only; the map and resource dictionary keep the entry, which
        /// RemoveByName handles instead.
        /// </summary>
        public bool Remove(Font item) { return fonts.Remove(item); }

        /// <summary>
        /// Wraps the list's own enumerator, so changing the collection during a foreach makes
        /// List's MoveNext throw InvalidOperationException.
        /// </summary>
        private sealed class FontEnumerator : IEnumerator<Font>, IDisposable, IEnumerator {
            private IEnumerator<Font> inner;
            private int position;
            private Document document;

            public FontEnumerator(List<Font> fonts, Document document) {
                inner = fonts.GetEnumerator();
                this.document = document;
            }

            public bool MoveNext() {
                position++;
                return inner.MoveNext();
            }

            public void Reset() {
                inner.Reset();
                position = 0;
            }

            object IEnumerator.Current {
                get{ return Current; }
            }

            public Font Current {
                get{ return inner.Current; }
            }

            public void Dispose() {
            }
        }
    }

    public sealed class FontRepository {

        public static FontSubstitutionCollection Substitutions {
            // Both properties hand back objects owned by the registry returned by
            // FontRegistry.gqie().
            get { return FontRegistry.gqie().gqig(); }
        }

        public static FontSourceCollection Sources {
            get { return FontRegistry.gqie().gqih(); }
        }

        /// <summary>
        /// A name the registry cannot resolve raises FontNotFoundException rather than returning
        /// null.
        /// </summary>
        public static Font FindFont(string fontName) {
            FontFile2 fontFile = FontRegistry.gqie().gqim(fontName);
            if (fontFile == null) {
                throw new FontNotFoundException(string.Format(StringDecoder.cnxq(-1297530929), fontName));
            }
            return new Font(PdfObjectFactory.eitx(fontFile));
        }

        public static Font FindFont(string fontName, bool ignoreCase) {
            FontFile2 fontFile = FontRegistry.gqie().gqim(fontName, false, ignoreCase);
            if (fontFile == null) {
                throw new FontNotFoundException(string.Format(StringDecoder.cnxq(-1297530929), fontName));
            }
            return new Font(PdfObjectFactory.eitx(fontFile));
        }

        public static Font FindFont(string fontFamilyName, FontStyles stl) {
            return FindFont(fontFamilyName, stl, false);
        }

        /// <summary>
        /// Style markers found in the family name are folded into style and stripped from baseName.
        /// Candidate names are then built by appending those same markers in several orders. With
        /// no markers, Bold alone gives one candidate, Regular gives two, and Bold|Italic gives
        /// four distinct names.
        /// </summary>
        public static Font FindFont(string fontFamilyName, FontStyles stl, bool ignoreCase) {
            FontStyles style = stl;
            string baseName = fontFamilyName;
            string boldSuffix = string.Empty;
            HashSet<string> candidates = new HashSet<string>();
            // The search uses the untouched fontFamilyName, but Replace works on baseName, so each
            // removal builds on the previous one.
            if (fontFamilyName.IndexOf(StringDecoder.cnxq(-1297636373)) != -1) {
                style |= FontStyles.Bold;
                baseName = baseName.Replace(StringDecoder.cnxq(-1297636373), string.Empty);
            }
            if (fontFamilyName.IndexOf(StringDecoder.cnxq(-1297800664)) != -1) {
                style |= FontStyles.Italic;
                baseName = baseName.Replace(StringDecoder.cnxq(-1297800664), string.Empty);
            }
            if (fontFamilyName.IndexOf(StringDecoder.cnxq(-1297737314)) != -1) {
                style |= FontStyles.Italic;
                baseName = baseName.Replace(StringDecoder.cnxq(-1297737314), string.Empty);
            }
            if ((style & FontStyles.Bold) != 0) {
                boldSuffix = StringDecoder.cnxq(-1297636373);
            }
            if ((style & FontStyles.Italic) != 0) {
                // With no bold flag, boldSuffix is empty, so the first two additions are equal
                // strings, and the HashSet keeps only two of the four names for italic alone.
                candidates.Add(baseName + boldSuffix + StringDecoder.cnxq(-1297800664));
                candidates.Add(baseName + StringDecoder.cnxq(-1297800664) + boldSuffix);
                candidates.Add(baseName + boldSuffix + StringDecoder.cnxq(-1297737314));
                candidates.Add(baseName + StringDecoder.cnxq(-1297737314) + boldSuffix);
            } else {
                candidates.Add(baseName + boldSuffix);
                // The extra suffix is tried only when style is exactly Regular, not when any other
                // flag is set.
                if (style == FontStyles.Regular) {
                    candidates.Add(baseName + StringDecoder.cnxq(-1297638874));
                }
            }
            FontFile2 fontFile = FindFirstMatch(candidates, ignoreCase);
            if (fontFile == null) {
                // The error message names the style only when something other than Regular was
                // asked for.
                if (style != FontStyles.Regular) {
                    throw new PdfException(string.Format(StringDecoder.cnxq(-1297530968), fontFamilyName, style.ToString()));
                }
                throw new PdfException(string.Format(StringDecoder.cnxq(-1297530929), fontFamilyName));
            }
            return new Font(PdfObjectFactory.eitx(fontFile));
        }

        /// <summary>
        /// Returns the first name the registry resolves with a null alias at once. Names resolved
        /// only with an alias are kept, and the first of them is returned after the loop. Callers
        /// pass a HashSet, so Add never meets a duplicate key.
        /// </summary>
        private static FontFile2 FindFirstMatch(ICollection<string> names, bool ignoreCase) {
            Dictionary<string, FontFile2> fallbacks = new Dictionary<string, FontFile2>();
            foreach (string name in names) {
                string alias;
                FontFile2 fontFile = FontRegistry.gqie().gqim(name, false, ignoreCase, out alias);
                if (fontFile != null) {
                    if (alias == null) {
                        return fontFile;
                    }
                    fallbacks.Add(name, fontFile);
                }
            }
            // The loop returns on its first key; it gives null only when nothing resolved.
            foreach (string key in fallbacks.Keys) {
                return fallbacks[key];
            }
            return null;
        }

        /// <summary>
        /// Only TTF and OTF are accepted. Reading Length needs a seekable stream, and disposing the
        /// BinaryReader also closes fontStream.
        /// </summary>
        public static Font OpenFont(Stream fontStream, FontTypes fontType) {
            if (fontType == FontTypes.TTF || fontType == FontTypes.OTF) {
                FontFormat format = fontType == FontTypes.TTF ? FontFormat.TrueType : FontFormat.OpenType;
                byte[] data;
                using (BinaryReader reader = new BinaryReader(fontStream)) {
                    data = reader.ReadBytes((int)fontStream.Length);
                }
                return new Font((IPdfElement)FontNameParser.gucc(new FontFile2(format, new wog[] { new wog((cwa)new mfr(data)) })));
            }
            throw new UnsupportedFontTypeException(string.Format(StringDecoder.cnxq(-1297530988), fontType.ToString()));
        }

        public static Font OpenFont(string fontFilePath) {
            return OpenFont(fontFilePath, (string)null);
        }

        public static Font OpenFont(string fontFilePath, string metricsFilePath) {
            if (!File.Exists(fontFilePath)) {
                throw new PdfException(StringDecoder.cnxq(-1297531015));
            }
            // The lower-cased extension has a marker string removed. Three values map to TrueType
            // and two to Type1, and any other value throws, so the TrueType default never stands
            // alone.
            string extension = Path.GetExtension(fontFilePath).ToLower().Replace(StringDecoder.cnxq(-1297773029), string.Empty);
            FontFormat format = FontFormat.TrueType;
            if (extension == StringDecoder.cnxq(-1297768314) || extension == StringDecoder.cnxq(-1297738035) || extension == StringDecoder.cnxq(-1297738041)) {
                format = FontFormat.TrueType;
            } else if (extension == StringDecoder.cnxq(-1297735287) || extension == StringDecoder.cnxq(-1297735273)) {
                format = FontFormat.Type1;
            } else {
                throw new UnsupportedFontTypeException(StringDecoder.cnxq(-1297531103));
            }
            // The font file is always parts[0]; an optional metrics file becomes parts[1].
            List<wog> parts = new List<wog>(2);
            parts.Add(new wog(extension, (cwa)new krk(fontFilePath)));
            // Null and empty metrics paths are both treated as absent.
            if (metricsFilePath != null && metricsFilePath != string.Empty) {
                if (!File.Exists(metricsFilePath)) {
                    throw new PdfException(StringDecoder.cnxq(-1297531108));
                }
                // The metrics extension is lower-cased but keeps the part that the font extension
                // had removed.
                parts.Add(new wog(Path.GetExtension(metricsFilePath).ToLower(), (cwa)new krk(metricsFilePath)));
            }
            return new Font((IPdfElement)FontNameParser.gucc(new FontFile2(format, parts.ToArray())));
        }

        public static void LoadFonts() {
            FontRegistry.gqie().gqja();
        }

        /// <summary>
        /// Unlike LoadFonts, gqiu runs first, before gqja.
        /// </summary>
        public static void ReloadFonts() {
            FontRegistry.gqie().gqiu();
            FontRegistry.gqie().gqja();
        }
    }

    public sealed class FontSourceCollection : ICollection<FontSource>, IEnumerable<FontSource>, IEnumerable {
        private event EventHandler Changed;
        private List<FontSource> sources = new List<FontSource>();
        private readonly object syncRoot = new object();

        internal FontSourceCollection() {
        }

        internal void AddChangedHandler(EventHandler handler) {
            Changed += handler;
        }

        internal void RemoveChangedHandler(EventHandler handler) {
            Changed -= handler;
        }

        public int Count {
            get{ return sources.Count; }
        }

        public object SyncRoot {
            get{ return syncRoot; }
        }

        public bool IsSynchronized {
            get{ return false; }
        }

        bool ICollection<FontSource>.IsReadOnly {
            get{ return false; }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return new FontSourceEnumerator(sources);
        }

        public IEnumerator<FontSource> GetEnumerator() {
            return new FontSourceEnumerator(sources);
        }

        public void CopyTo(FontSource[] array, int index) {
            foreach (FontSource source in this) {
                array.SetValue(source, index++);
            }
        }

        /// <summary>
        /// For a folder source, the folder list from uur.fmyd() is compared case-insensitively
        /// through ToLower, so a path differing only in case is not added twice. The list is
        /// written back with true even when unchanged. The source joins the list and raises Changed
        /// only when it is not already present.
        /// </summary>
        public void Add(FontSource fontSource) {
            if (fontSource is FolderFontSource) {
                string folderPath = ((FolderFontSource)fontSource).FolderPath;
                List<string> folders = new List<string>((IEnumerable<string>)uur.fmyd().fmxw());
                List<string> lowered = new List<string>();
                foreach (string folder in folders) {
                    lowered.Add(folder.ToLower());
                }
                if (!lowered.Contains(folderPath.ToLower())) {
                    folders.Add(folderPath);
                }
                uur.fmyd().fmxv(folders.ToArray(), true);
            }
            if (!sources.Contains(fontSource)) {
                sources.Add(fontSource);
                OnChanged();
            }
        }

        /// <summary>
        /// Empties the folder list with the false flag and always raises Changed.
        /// </summary>
        public void Clear() {
            uur.fmyd().fmxv(new string[0], false);
            sources.Clear();
            OnChanged();
        }

        /// <summary>
        /// Every folder matching ignoring case is dropped. Changed is raised even when the source
        /// was not in the list.
        /// </summary>
        public void Delete(FontSource fontSource) {
            if (fontSource is FolderFontSource) {
                string folderPath = ((FolderFontSource)fontSource).FolderPath;
                List<string> folders = new List<string>((IEnumerable<string>)uur.fmyd().fmxw());
                List<string> remaining = new List<string>();
                foreach (string folder in folders) {
                    if (!folder.ToLower().Equals(folderPath.ToLower())) {
                        remaining.Add(folder);
                    }
                }
                uur.fmyd().fmxv(remaining.ToArray(), true);
            }
            sources.Remove(fontSource);
            OnChanged();
        }

        /// <summary>
        /// 1-based like the indexer, so index 1 removes sources[0].
        /// </summary>
        internal void RemoveAtIndex(int index) {
            sources.RemoveAt(index - 1);
            OnChanged();
        }

        public FontSource this[int index] {
            get {
                if (index <= 0 || index > sources.Count) {
                    throw new IndexOutOfRangeException(StringDecoder.cnxq(-1297531301));
                }
                return sources[index - 1];
            }
        }

        private void OnChanged() {
            // Copying the delegate first makes the null check and the call use the same value.
            EventHandler handler = Changed;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        public bool Contains(FontSource item) { return sources.Contains(item); }

        /// <summary>
        /// Changed fires even when nothing was removed; unlike Delete, the folder list is left
        /// untouched.
        /// </summary>
        public bool Remove(FontSource item) {
            bool removed = sources.Remove(item);
            OnChanged();
            return removed;
        }

        private sealed class FontSourceEnumerator : IEnumerator<FontSource>, IDisposable, IEnumerator {
            private IEnumerator<FontSource> inner;
            private int position;

            public FontSourceEnumerator(List<FontSource> sources) {
                inner = sources.GetEnumerator();
            }

            public bool MoveNext() {
                position++;
                return inner.MoveNext();
            }

            public void Reset() {
                inner.Reset();
                position = 0;
            }

            object IEnumerator.Current {
                get{ return inner.Current; }
            }

            public FontSource Current {
                get{ return inner.Current; }
            }

            public void Dispose() {
            }
        }
    }

    public class FontSubstitution {
        private FontFile2 substituteFont;

        internal FontFile2 GetSubstituteFont() {
            return substituteFont;
        }

        internal void SetSubstituteFont(FontFile2 font) {
            substituteFont = font;
        }

        /// <summary>
        /// The base version returns its argument unchanged, so 'a' stays 'a'; overrides may map
        /// characters for the substitute font.
        /// </summary>
        internal virtual char TranslateChar(char ch) {
            return ch;
        }
    }
}
