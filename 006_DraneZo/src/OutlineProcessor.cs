/// <summary>
/// Walks nested resource dictionaries on every page and calls a handler for each nested dictionary
/// found under a decoded key of a stream. The instance Raise visits pages 1 to the page count, each
/// with a fresh visited list and a depth of 32. The private overload recurses through nested maps
/// and records object ids, so a stream seen before or equal to its parent is skipped. Nested maps
/// are reported before the map that contains them, because recursion happens before the handler
/// call.
/// </summary>
internal sealed class OutlineProcessor : IEventRaiser {
    private DraneZo.Document document;
    public OutlineProcessor(DraneZo.Document document) {
        this.document = document;
    }
    public void Raise(IndexChangedHandler handler) {
        int count = document.rawDocument.GetPages().GetCount().IntValue();
        int page = 1;
        // Pages are numbered from 1, so the loop runs through count inclusive; e.g. count 3 visits
        // pages 1, 2 and 3.
        while (page < count + 1) {
            // A new visited list per page means the same object can be reported again for a later
            // page.
            Raise((INamedValueMap)document.rawDocument.GetPages().GetPage(page).GetResources().GetRawObject(), new System.Collections.Generic.List<int>(), 0, handler, page, 32);
            page++;
        }
    }
    public static void Raise(INamedValueMap resources, System.Collections.Generic.List<int> visited, int parentId, IndexChangedHandler handler, int page) {
        Raise(resources, visited, parentId, handler, page, 32);
    }
    private static void Raise(INamedValueMap resources, System.Collections.Generic.List<int> visited, int parentId, IndexChangedHandler handler, int page, int depth) {
        // Null resources, or resources without the decoded key, end this level with no handler
        // call.
        if (resources == null || !resources.ContainsKey(StringDecoder2.GetString(1580250535))) {
            return;
        }
        PdfStream stream;
        int id;
        INamedValueMap nested;
        INamedValueMap objects = resources.GetChild(StringDecoder2.GetString(1580250535)).AsDictionary();
        if (objects == null) {
            return;
        }
        foreach (string key in objects.Keys()) {
            // An exception for one entry is caught and ignored, so the remaining keys are still
            // processed.
            try {
                stream = objects.GetChild(key).GetAbma();
                if (stream == null) {
                    continue;
                }
                if (!((INamedValueMap)stream).ContainsKey(StringDecoder2.GetString(1580206073))) {
                    continue;
                }
                id = stream.CachedStream().GetObjectId();
                // Skipping known ids and the parent's own id keeps self-referencing resources from
                // looping.
                if (visited.Contains(id)) {
                    continue;
                }
                if (parentId == id) {
                    continue;
                }
                nested = ((INamedValueMap)stream).GetChild(StringDecoder2.GetString(1580206073)).AsDictionary();
                if (nested == null) {
                    continue;
                }
                // Descends only while depth remains; at depth 0 a nested map is still reported but
                // not entered, which bounds the walk to 32 levels below the page.
                if (nested.ContainsKey(StringDecoder2.GetString(1580250535)) && depth > 0) {
                    Raise(nested, visited, id, handler, page, depth - 1);
                }
                handler.Invoke(nested, page);
                // The id is recorded after the handler, and deeper calls share this list, so their
                // ids are already present.
                visited.Add(id);
            } catch (System.Exception) {
            }
        }
    }
}
