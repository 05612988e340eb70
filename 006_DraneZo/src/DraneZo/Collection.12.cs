/*
 * Reads the collection's default entry as a string from a dictionary looked up in the document
 * catalog, caching that dictionary after the first successful lookup.
 */
namespace DraneZo {
    using System.Web;

    /// <summary>Define a collection of embedded files</summary>
    public class Collection : EmbeddedFileCollection {
        private PdfDictionary defaultEntryDictionary;

        /// <summary>
        /// Get default entry 
        /// </summary>
        private PdfDictionary GetDefaultEntryDictionary() {
            // The cache is filled only once the catalog holds the key, so while it is absent every
            // call searches the catalog again and returns null.
            if (defaultEntryDictionary == null &&
                RuntimeContext.GetCatalog().ToDictionary().ContainsKey(StringTable.Get(-320260341))) {
                defaultEntryDictionary = RuntimeContext.GetCatalog().ToDictionary()[StringTable.Get(-320260341)].ToDictionary();
            }

            return defaultEntryDictionary;
        }

        /// <summary>Get default item of the collection.</summary>
        public string DefaultEntry {
            get {
                // Yields null when either the dictionary or its entry is missing.
                if (GetDefaultEntryDictionary() != null && GetDefaultEntryDictionary().ContainsKey(StringTable.Get(-319913073))) {
                    return GetDefaultEntryDictionary()[StringTable.Get(-319913073)].AsString().GetValue();
                }
                return null;
            }
        }
    }
}
