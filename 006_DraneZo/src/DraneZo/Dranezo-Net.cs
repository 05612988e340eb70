namespace DraneZo {
    /// <summary>Represents compositing parameters.<para> Namespace:  <see cref="N:DraneZo" /></para><para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The type exposes the following members.</para></summary>
    public sealed class CompositingParameters {
        /// <summary>
        /// All three values are set only in the constructor and exposed read-only, so an instance
        /// never changes after it is created.
        /// </summary>
        private readonly BlendMode _blendMode;
        private readonly ImageFilterType _filterType;
        private readonly bool _isMasked;
        public CompositingParameters(BlendMode blendMode, ImageFilterType filterType, bool isMasked) { _blendMode = blendMode; _filterType = filterType; _isMasked = isMasked; }
        /// <summary>Gets blend mode.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Blend mode.</returns>
        public BlendMode BlendMode { get { return _blendMode; }
        }
        /// <summary>Gets filter type.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Filter type.</returns>
        public ImageFilterType FilterType { get { return _filterType; }
        }
        /// <summary>Gets a value indicating whether image must be masked.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Value indicating whether image must be masked.</returns>
        public bool IsMasked { get { return _isMasked; }
        }
    }
    /// <summary>Represents crash report options.<para> Namespace:  <see cref="N:DraneZo" /></para><para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The type exposes the following members.</para></summary>
    public class CrashReportOptions {
        private string _applicationTitle;
        private string _crashReportDirectory;
        private string _crashReportFilename;
        private string _customMessage;
        private readonly System.Exception _exception;
        private readonly string _libraryVersion;
        /// <summary>Initializes a new instance of the <see cref="DraneZo.CrashReportOptions" /> class by using the specified exception.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <param name="exception">The exception.</param>
        public CrashReportOptions(System.Exception exception) {
            // Checked first so that BuildExceptionReport can always dereference the exception.
            if (exception == null) { throw new System.ArgumentNullException("exception"); }
            _exception = exception;
            // LibraryVersion is fixed here and cannot be changed after construction.
            _libraryVersion = "25.9.0";
            // The directory is captured when the options are created, so a later change of the
            // process working directory does not move the report.
            CrashReportDirectory = System.IO.Directory.GetCurrentDirectory();
            // '/' is swapped because many cultures' short dates contain it, and it would otherwise
            // be read as a path separator; other date separators are kept as they are. The tick
            // count keeps names created on the same day distinct.
            CrashReportFilename = string.Format("CrashReport_{0}_{1}.html", System.DateTime.Today.ToShortDateString().Replace('/', '-'), System.DateTime.Now.Ticks);
            _applicationTitle = "DraneZo for .NET";
            CustomMessage = string.Empty; }
        /// <summary>Gets application title.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Application title.</returns>
        public string ApplicationTitle { get { return _applicationTitle; }
        }
        /// <summary>Gets library version.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Library version.</returns>
        public string LibraryVersion { get { return _libraryVersion; }
        }
        /// <summary>Gets or sets crash report directory.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Crash report directory.</returns>
        public string CrashReportDirectory { get { return _crashReportDirectory; }
         set { _crashReportDirectory = value; }
        }
        /// <summary>Gets or sets crash report filename.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Crash report filename.</returns>
        public string CrashReportFilename { get { return _crashReportFilename; }
         // CrashReportPath combines the directory and filename on every read, so it follows later
         // edits to either. Path.Combine throws when either is null, and a rooted filename
         // replaces the directory.
         set { _crashReportFilename = value; }
        }
        /// <summary>Gets crash report path.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Crash report path.</returns>
        public string CrashReportPath { get { return System.IO.Path.Combine(CrashReportDirectory, CrashReportFilename); }
        }
        /// <summary>Gets or sets custom message.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Custom message.</returns>
        public string CustomMessage { get { return _customMessage; }
         set { _customMessage = value; }
        }
        /// <summary>Gets exception.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Exception.</returns>
        public System.Exception Exception { get { return _exception; }
        }
        internal string BuildReport() {
            var builder = new System.Text.StringBuilder("<html>");
            builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Application", ApplicationTitle));
            builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Version", LibraryVersion));
            builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "OS Version", System.Environment.OSVersion));
            builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "exception", BuildExceptionReport(Exception)));
            // CustomMessage may be set to null, hence the check before Trim. A blank or
            // whitespace-only message leaves this section out.
            if (CustomMessage != null && !string.IsNullOrEmpty(CustomMessage.Trim())) { builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "User message", System.Web.HttpUtility.HtmlEncode(CustomMessage.Trim()))); }
            builder.AppendLine("</html>");
            return builder.ToString(); }
        private string BuildExceptionReport(System.Exception exception) {
            var builder = new System.Text.StringBuilder();
            builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Type", System.Web.HttpUtility.HtmlEncode(exception.GetType().ToString())));
            builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Message", System.Web.HttpUtility.HtmlEncode(exception.Message)));
            if (exception.Source != null) { builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Source", System.Web.HttpUtility.HtmlEncode(exception.Source))); }
            else { builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Source", "(not available)")); }
            // Encoding must come before the newline replacement; in the reverse order, the
            // inserted <br> tags would be escaped and shown as text.
            if (exception.StackTrace != null) { builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Stack trace", System.Web.HttpUtility.HtmlEncode(exception.StackTrace).Replace("\n", "<br>"))); }
            else { builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Stack trace", "(not available)")); }
            // Recurses once per inner exception, so the report nests as deep as the exception
            // chain; recursion stops when InnerException is null.
            if (exception.InnerException != null) { builder.AppendLine(string.Format("<p><b>{0}</b>: {1}</p>", "Inner exception", BuildExceptionReport(exception.InnerException))); }
            return builder.ToString();
        }
    }
}
namespace DraneZo.DataEditor {
    /// <summary>Represents a boolean object.<para> Namespace:  <see cref="N:DraneZo.DataEditor" /></para><para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The type exposes the following members.</para></summary>
    public sealed class CosPdfBoolean : CosPdfPrimitive {
        private readonly bool _value;
        /// <summary>
        /// The value never changes after construction. ToString uses bool.ToString, which gives
        /// "True" or "False" with a capital letter.
        /// </summary>
        public CosPdfBoolean(bool value) { _value = value; }
        /// <summary>Gets value.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Value.</returns>
        public bool Value { get { return _value; }
        }
        /// <summary>Returns the boolean object as a <see cref="T:DraneZo.DataEditor.CosPdfBoolean" /> object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>The boolean object as a <see cref="T:DraneZo.DataEditor.CosPdfBoolean" /> object.</returns>
        public override CosPdfBoolean ToCosPdfBoolean() { return this; }
        /// <summary>Returns a string that represents the current object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString() { return _value.ToString(); }
        /// <summary>Provides a hash function appropriate for the current type.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode() { return _value.GetHashCode(); }
        /// <summary>Indicates whether objects are equal.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the objects are equal; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="obj">The object.</param>
        public override bool Equals(object obj) {
            var other = obj as CosPdfBoolean;
            if (other == null) { return false; }
            return _value == other._value; }
        internal override IDocumentNode3 CreateNativeObject(IChildCollection collection) { return new NativeBooleanObject(_value); }
    }
    /// <summary>Represents a dictionary object for the PDF document.<para> Namespace:  <see cref="N:DraneZo.DataEditor" /></para><para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The type exposes the following members.</para></summary>
    public class CosPdfDictionary : CosPdfPrimitive, System.Collections.Generic.IDictionary<string, ICosPdfPrimitive>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive>>, System.Collections.IEnumerable {
        private IPdfDictionary _dictionary;
        private IChildCollection _collection;
        /// <summary>
        /// Starts with a new, empty ActionDictionary bound to collection; both
        /// CreateEmptyDictionary overloads use this path.
        /// </summary>
        internal CosPdfDictionary(IChildCollection collection) { _collection = collection; _dictionary = new ActionDictionary(collection); }
        /// <summary>Creates a <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />  object using resources.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <param name="resources">Resources for which to create <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />  object.</param>
        public CosPdfDictionary(Resources resources) {
            if (resources == null) { throw new System.ArgumentNullException("resources"); }
            // hdng() is called twice: once to supply the child collection that new values are
            // created in, and once for the backing dictionary.
            Initialize(resources.hdng(), resources.hdng()); }
        internal CosPdfDictionary(IPdfDictionary dictionary) {
            if (dictionary == null) { throw new System.ArgumentNullException("dictionary"); }
            // The same object serves as both the child collection and the backing dictionary.
            Initialize(dictionary, dictionary); }
        /// <summary>Creates an empty CosPdfDictionary object for a specific PDF page.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>An empty CosPdfDictionary object.</returns>
        /// <param name="page">The PDF page for which the dictionary is created.</param>
        public static CosPdfDictionary CreateEmptyDictionary(Page page) { if (page == null) { throw new System.ArgumentNullException("page"); }
            return new CosPdfDictionary((IChildCollection)page.hcxv); }
        /// <summary>Creates an empty CosPdfDictionary object for a specific PDF document.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>An empty CosPdfDictionary object.</returns>
        /// <param name="document">The PDF document for which the dictionary is created.</param>
        public static CosPdfDictionary CreateEmptyDictionary(Document document) { if (document == null) { throw new System.ArgumentNullException("document"); }
            return new CosPdfDictionary((IChildCollection)document.gymj.__n01bd5ed8f42494dc1225eb63()); }
        /// <summary>Gets an object with available key values for the dictionary.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>An object with available key values for the dictionary.</returns>
        public System.Collections.Generic.ICollection<string> AllKeys { get { return _dictionary.Keys(); }
        }
        /// <summary>Gets an object with the current dictionaryâ€™s keys.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>An object with the current dictionaryâ€™s keys.</returns>
        public System.Collections.Generic.ICollection<string> Keys { get { var allKeys = _dictionary.Keys(); var result = new System.Collections.Generic.List<string>(); foreach (var key in allKeys) { if (!IsSupportedKey(key)) { continue; }
            // A new list is built on every read, so Count, ContainsKey and each Remove(key) make a
            // full pass over the native keys. Callers may remove entries while iterating the
            // returned list; Clear relies on this.
            result.Add(key); }
            return result; }
        }
        /// <summary>Gets an object with current dictionariesâ€™ values.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>An object with current dictionariesâ€™ values.</returns>
        public System.Collections.Generic.ICollection<ICosPdfPrimitive> Values { get { var allKeys = AllKeys; var result = new System.Collections.Generic.List<ICosPdfPrimitive>(); foreach (var key in allKeys) { ICosPdfPrimitive found; if (!TryGetValue(key, out found)) { continue; }
            // Values walks AllKeys and keeps whatever TryGetValue can convert. That is a different
            // filter from Keys, so its length is not guaranteed to equal Count.
            result.Add(found); }
            return result; }
        }
        /// <summary>Gets the numbers of the <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" />  objects in the current dictionary.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>The numbers of the <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" />  objects in the current dictionary.</returns>
        public int Count { get { return Keys.Count; }
        }
        /// <summary>Gets a value indicating whether a collection is read-only.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Value indicating whether a collection is read-only.</returns>
        public bool IsReadOnly { get { return false; }
        }
        /// <summary>Gets or sets a <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" />  object in the dictionary to the specified key.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>The object to get or set into the key.</returns>
        /// <param name="key">The new dictionary key.</param>
        public ICosPdfPrimitive this[string key] {
            get { if (string.IsNullOrEmpty(key)) { throw new System.ArgumentNullException("key"); }
                ICosPdfPrimitive result;
                // A missing key and a key whose stored value cannot be wrapped both end in
                // KeyNotFoundException.
                if (TryGetValue(key, out result)) { return result; }
                throw new System.Collections.Generic.KeyNotFoundException("The specified key was not found!"); }
            set { if (string.IsNullOrEmpty(key)) { throw new System.ArgumentNullException("key"); }
                // The setter goes through Add, which casts value to CosPdfPrimitive, so only the
                // wrappers in this namespace can be stored; any other ICosPdfPrimitive
                // implementation throws InvalidCastException. An empty key is reported with
                // ArgumentNullException, the same as a null key.
                Add(key, value); }
        }
        /// <summary>Determines whether the current dictionary contains the specified key.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the current dictionary contains the specified key; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="key">The key to search for.</param>
        public bool ContainsKey(string key) {
            // Unlike the indexer, a null or empty key returns false instead of throwing.
            if (string.IsNullOrEmpty(key)) { return false; }
            return Keys.Contains(key); }
        /// <summary>Try to remove the <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" />  object from the current dictionary using the specified key.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the object has been removed; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="key">The key to use when searching for the object to remove.</param>
        public bool Remove(string key) { if (Keys.Contains(key)) { this._dictionary.Remove(key); return true; }
            return false; }
        /// <summary>Tries to get a <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" />  object from the current dictionary using the specified key.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the key has been found; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="key">A key of the object to get.</param>
        /// <param name="value">A found object.</param>
        public bool TryGetValue(string key, out ICosPdfPrimitive value) {
            if (string.IsNullOrEmpty(key)) { value = null; return false; }
            // The entry is resolved through PdfObjectHelper.cjvj, as in IsSupportedKey.
            var node = PdfObjectHelper.cjvj(_dictionary[key]);
            if (node == null) { value = null; return false; }
            // The checks run in this order, and the first accessor that returns non-null decides
            // the wrapper type, so a node that answers more than one is always wrapped as the
            // earliest match. Each call builds a new wrapper, so two lookups of the same key give
            // equal but distinct objects; compare them with Equals, not by reference.
            if (node.__n0876fe1f2239d12c4fae2c29() != null) { value = new CosPdfNumber(node.__n0876fe1f2239d12c4fae2c29().__nf92d8abb2d230a91d0ca525a()); return true; }
            if (node.__nded7d0028c512e3e4106eff5() != null) { var stringNode = node.__nded7d0028c512e3e4106eff5(); value = new CosPdfString(stringNode.GetName(), stringNode.GetIsEnabled()); return true; }
            if (node.__n9f38e9bdcd33c1baa752d401() != null) { value = new CosPdfName(node.__n9f38e9bdcd33c1baa752d401().__ne041d892e739497d0bb32549()); return true; }
            if (node.__n7ec969b6cfe259baefcbf043() != null) { value = new CosPdfBoolean(node.__n7ec969b6cfe259baefcbf043().__nf92d8abb2d230a91d0ca525a()); return true; }
            // A dictionary node is wrapped only when the second accessor returns null. Otherwise,
            // as with any node none of these checks match, the key is reported as absent even
            // though it is stored.
            if (node.__n2f260c82fa61d34b1d6cf5ae() != null && node.__n6565847617aacb78940afca8() == null) { value = new CosPdfDictionary(node.__n2f260c82fa61d34b1d6cf5ae()); return true; }
            value = null;
            return false; }
        /// <summary>Add the specified <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" />  object in the current dictionary to the specified dictionary key.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <param name="key">A new dictionary key to add the object to.</param>
        /// <param name="value">An object which to add in the current dictionary.</param>
        public void Add(string key, ICosPdfPrimitive value) { this._dictionary.Add(key, ((CosPdfPrimitive)value).CreateNativeObject(this._collection)); }
        /// <summary>Add the specified <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" />  object in the current dictionary.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <param name="item">An item inside which to add a new key and a new value object.</param>
        public void Add(System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive> item) { Add(item.Key, item.Value); }
        /// <summary>Removes all key and value pairs from the current dictionary.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        public void Clear() { foreach (var key in Keys) { Remove(key); } }
        /// <summary>Determines whether the current dictionary contains the specified object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the object was found; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="item">The item to check.</param>
        public bool Contains(System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive> item) { ICosPdfPrimitive existing;
            // Dictionary values never match here or in Remove(item): CosPdfDictionary does not
            // override Equals, and TryGetValue returns a fresh instance, so reference equality
            // cannot hold. A null item.Value gives false because the concrete Equals overrides
            // reject null.
            if (TryGetValue(item.Key, out existing)) { return existing.Equals(item.Value); }
            return false; }
        /// <summary>Copies the elements of the current dictionary to the specified object, starting at the index specified.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <param name="array">An object to copy the current dictionary values to.</param>
        /// <param name="arrayIndex">The zero-based index in the destination array in which copying starts.</param>
        public void CopyTo(System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex) {
            int index;
            if (array == null) { throw new System.ArgumentNullException("array"); }
            // arrayIndex may equal array.Length when there is nothing to copy.
            if ((arrayIndex < 0) || (arrayIndex > array.Length)) { throw new System.ArgumentOutOfRangeException("arrayIndex"); }
            var keys = Keys;
            // Capacity is checked against the supported keys only; for example, 3 keys at
            // arrayIndex 2 need an array of at least 5 elements.
            if (keys.Count > (array.Length - arrayIndex)) { throw new System.ArgumentException("Unable to hold the current source dictionary to target beginning at the specified array index."); }
            index = 0;
            foreach (var key in keys) { ICosPdfPrimitive found;
                if (TryGetValue(key, out found)) { array[arrayIndex + index] = new System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive>(key, found); }
                // index advances even when TryGetValue fails, so each key keeps the slot matching
                // its position in Keys, and that slot is left unchanged.
                index++; }
        }
        /// <summary>Removes the <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" />  object from the current dictionary.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the object was removed; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="item">An object that is to be removed from the current dictionary.</param>
        public bool Remove(System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive> item) {
            if (string.IsNullOrEmpty(item.Key) || (item.Value == null)) { return false; }
            ICosPdfPrimitive existing;
            // Removal needs the key to be present, its value convertible, and equal by value to
            // item.Value. A key that exists with a different value is left in place and false is
            // returned.
            if (TryGetValue(item.Key, out existing)) { if (existing.Equals(item.Value)) { this._dictionary.Remove(item.Key); return true; } }
            return false; }
        /// <summary>Returns the enumerator that iterates through the current dictionary.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>The enumerator for the current dictionary.</returns>
        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator() {
            // The pairs are copied into a list before iteration, so the enumerator is a snapshot;
            // later edits to the dictionary neither show up in it nor invalidate it.
            var allKeys = AllKeys; var result = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive>>();
            foreach (var key in allKeys) { ICosPdfPrimitive found;
                if (!TryGetValue(key, out found)) { continue; }
                result.Add(new System.Collections.Generic.KeyValuePair<string, ICosPdfPrimitive>(key, found)); }
            return result.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
        /// <summary>
        /// Both fields must be set before any member runs: every read and write goes to
        /// _dictionary, and Add converts values against _collection.
        /// </summary>
        private void Initialize(IChildCollection collection, IPdfDictionary dictionary) {
            _collection = collection;
            _dictionary = dictionary; }
        /// <summary>
        /// Keys, Count, ContainsKey and Remove(key) all filter through this test, while AllKeys,
        /// Values and enumeration do not. An entry can therefore appear in AllKeys yet be reported
        /// as missing by ContainsKey.
        /// </summary>
        private bool IsSupportedKey(string key) { var node = PdfObjectHelper.cjvj(_dictionary[key]);
            if (node == null) { return false; }
            // A dictionary that TryGetValue turns down (second accessor set) is not listed either.
            if (node.__n2f260c82fa61d34b1d6cf5ae() != null && node.__n6565847617aacb78940afca8() != null) { return false; }
            return node.__ne95f83909af093f5b7a1a2b6() || node.__ncc5f1e206d9a6d815c441936() || node.__ncee44860ad39c87d9dfe8423() || node.__n14f5e59e30be4f70fa1830da() || node.__n4daed166ee8817f5b5671072(); }
        /// <summary>
        /// The collection argument is not used; the native object is built from this wrapper's own
        /// backing dictionary.
        /// </summary>
        internal override IDocumentNode3 CreateNativeObject(IChildCollection collection) { return new ActionDictionary(this._dictionary); }
        /// <summary>Returns the dictionary object as a <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />  object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>The dictionary object as a <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />  object.</returns>
        public override CosPdfDictionary ToCosPdfDictionary() { return this; }
    }
    /// <summary>Represents a name object in PDF format.<para> Namespace:  <see cref="N:DraneZo.DataEditor" /></para><para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The type exposes the following members.</para></summary>
    public sealed class CosPdfName : CosPdfPrimitive {
        private readonly string _value;
        /// <summary>
        /// Null and empty names are rejected up front, so ToString, GetHashCode and Equals can use
        /// _value without a null check. ToString adds the leading slash: "Type" prints as "/Type".
        /// </summary>
        public CosPdfName(string value) { if (string.IsNullOrEmpty(value)) { throw new System.ArgumentOutOfRangeException("value", "Wrongly defined Name argument!"); }
            _value = value; }
        /// <summary>Gets the name object value.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>The name object value.</returns>
        public string Value { get { return _value; }
        }
        /// <summary>Returns the name object as a <see cref="T:DraneZo.DataEditor.CosPdfName" />  object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>The name object as a <see cref="T:DraneZo.DataEditor.CosPdfName" />  object.</returns>
        public override CosPdfName ToCosPdfName() { return this; }
        /// <summary>Returns a string that represents the current object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString() { return "/" + this._value; }
        /// <summary>Provides a hash function appropriate for the current type.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode() { return this._value.GetHashCode(); }
        /// <summary>Indicates whether objects are equal.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the objects are equal; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="obj">The object.</param>
        public override bool Equals(object obj) {
            var other = obj as CosPdfName;
            if (other == null) { return false; }
            // string.Equals(string) is ordinal and case-sensitive, so "Type" and "type" are
            // different names.
            return this._value.Equals(other._value); }
        internal override IDocumentNode3 CreateNativeObject(IChildCollection collection) { return new NativeNameObject(this._value); }
    }
    /// <summary>Represents a number object in PDF format.<para> Namespace:  <see cref="N:DraneZo.DataEditor" /></para><para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The type exposes the following members.</para></summary>
    public sealed class CosPdfNumber : CosPdfPrimitive {
        /// <summary>
        /// Any double is accepted. ToString writes it with G17 and the invariant culture, so the
        /// text round-trips and always uses a dot as the decimal separator; 0.1 prints as
        /// 0.10000000000000001.
        /// </summary>
        private readonly double _value;
        public CosPdfNumber(double value) { _value = value; }
        /// <summary>Gets the value of the number object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>The number value.</returns>
        public double Value { get { return _value; }
        }
        /// <summary>Returns the number object as a <see cref="T:DraneZo.DataEditor.CosPdfNumber" />  object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>The number object as a <see cref="T:DraneZo.DataEditor.CosPdfNumber" />  object.</returns>
        public override CosPdfNumber ToCosPdfNumber() { return this; }
        /// <summary>Returns a string that represents the current object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString() { return _value.ToString("G17", System.Globalization.CultureInfo.InvariantCulture); }
        /// <summary>Provides a hash function appropriate for the current type.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode() { return _value.GetHashCode(); }
        /// <summary>Indicates whether objects are equal.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the objects are equal; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="obj">The object.</param>
        public override bool Equals(object obj) {
            var other = obj as CosPdfNumber;
            if (other == null) { return false; }
            // Uses ==, so NaN is never equal to itself even though its hash codes match, and 0.0
            // equals -0.0.
            return _value == other._value; }
        internal override IDocumentNode3 CreateNativeObject(IChildCollection collection) { return new NativeNumberObject(_value); }
    }
    /// <summary>Represents a base class for PDF dictionary types - PDF primitive objects.<para> Namespace:  <see cref="N:DraneZo.DataEditor" /></para><para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The type exposes the following members.</para></summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive {
        /// <summary>
        /// Because this member is internal abstract, it can only be implemented inside this
        /// assembly, so every concrete primitive is one of the classes declared here. Add relies on
        /// that for its cast.
        /// </summary>
        internal abstract IDocumentNode3 CreateNativeObject(IChildCollection collection);
        /// <summary>
        /// Each sealed wrapper overrides exactly its own conversion to return itself, so callers
        /// test these results for null instead of checking types.
        /// </summary>
        public virtual CosPdfNumber ToCosPdfNumber() { return null; }
        public virtual CosPdfName ToCosPdfName() { return null; }
        public virtual CosPdfString ToCosPdfString() { return null; }
        public virtual CosPdfBoolean ToCosPdfBoolean() { return null; }
        public virtual CosPdfDictionary ToCosPdfDictionary() { return null; }
    }
    /// <summary>Represents a string object in PDF format.<para> Namespace:  <see cref="N:DraneZo.DataEditor" /></para><para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The type exposes the following members.</para></summary>
    public sealed class CosPdfString : CosPdfPrimitive {
        private readonly bool _isHexadecimal;
        private readonly string _value;
        public CosPdfString(string value, bool isHexadecimal) { _value = value; _isHexadecimal = isHexadecimal; }
        /// <summary>Gets a value indicating whether this instance is hexadecimal.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>Value indicating whether the string object is hexadecimal.</returns>
        public bool IsHexadecimal { get { return _isHexadecimal; }
        }
        /// <summary>Gets the string value.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The property exposes the following members.</para></summary>
        /// <returns>The string value.</returns>
        public string Value { get { return _value; }
        }
        /// <summary>Returns the string object as a <see cref="T:DraneZo.DataEditor.CosPdfString" />  object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>The string object as a <see cref="T:DraneZo.DataEditor.CosPdfString" />  object.</returns>
        public override CosPdfString ToCosPdfString() { return this; }
        /// <summary>Returns a string that represents the current object.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString() { return _value; }
        /// <summary>Provides a hash function appropriate for the current type.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode() { return _value.GetHashCode(); }
        /// <summary>Indicates whether objects are equal.<para> Assembly: DraneZo (in DraneZo.dll) Version: 25.9.0.0</para><para> The method exposes the following members.</para></summary>
        /// <returns><strong><see langword="true" /></strong> if the objects are equal; otherwise, <strong><see langword="false" /></strong>.</returns>
        /// <param name="obj">The object.</param>
        public override bool Equals(object obj) {
            var other = obj as CosPdfString;
            if (other == null) { return false; }
            // The hex flag takes part in equality, so the same text in literal and hexadecimal
            // form compares unequal, although both give the same hash code.
            return (_isHexadecimal == other.IsHexadecimal) && _value.Equals(other._value); }
        /// <summary>
        /// Among the primitives here, this is the only one that passes the collection on when
        /// building its native object; the others ignore it.
        /// </summary>
        internal override IDocumentNode3 CreateNativeObject(IChildCollection collection) { return new NativeDateWrapper(collection, this._value, this._isHexadecimal); }
    }
}
