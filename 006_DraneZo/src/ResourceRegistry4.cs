internal sealed partial class ResourceRegistry4
{
    private bool isLocked;
    private bool isReleased;
    private bool isSuspended;
    private int nestingLevel;
    private StreamPackage source;
    internal readonly ChangeTracker contextHelper;
    private readonly System.Collections.Generic.IDictionary<ItemContainer, NamedResultSet> scopesByItem;
    private readonly System.Collections.Generic.IDictionary<string, NamedResultSet> scopesByPath;
    private readonly System.Collections.Generic.IDictionary<System.IO.Stream, string> streamNames;
    private readonly System.Collections.Generic.IDictionary<string, ResourceDocument> itemsByName;
    private readonly System.Collections.Generic.IDictionary<ResourceDocument, string> namesByItem;
    private readonly System.Collections.Generic.IDictionary<int, int> referenceCounts;
    private readonly System.Collections.Generic.IDictionary<ConfigDocument, System.Collections.Generic.IDictionary<string, string>> attributeMaps;
    private readonly System.Collections.Generic.IDictionary<ResourceLoader10, EntryCollection2> componentsByKey;
    private readonly System.Collections.Generic.IDictionary<string, EntryCollection2> componentsByName;
    private readonly System.Collections.Generic.IDictionary<string, int> suffixCounters;
    private ScopeEntry handler;
    internal ExecutionMode mode;
    [System.ThreadStatic]
    internal static volatile int threadTag;
    private int ownerThreadId;
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, ConfigDocument>> currentStacks;
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, ConfigEntry2>> otherStacks;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string currentTag;
    private readonly System.Collections.Generic.IDictionary<string, string> extraValues;

    internal ResourceRegistry4()
    {
        isLocked = false;
        isReleased = false;
        isSuspended = false;
        nestingLevel = 1;
        scopesByItem = new System.Collections.Generic.Dictionary<ItemContainer, NamedResultSet>();
        scopesByPath = new System.Collections.Generic.Dictionary<string, NamedResultSet>();
        streamNames = new System.Collections.Generic.Dictionary<System.IO.Stream, string>();
        itemsByName = new System.Collections.Generic.Dictionary<string, ResourceDocument>();
        namesByItem = new System.Collections.Generic.Dictionary<ResourceDocument, string>();
        referenceCounts = new System.Collections.Generic.Dictionary<int, int>();
        attributeMaps = new System.Collections.Generic.Dictionary<ConfigDocument, System.Collections.Generic.IDictionary<string, string>>();
        pendingLists = new System.Collections.Generic.Dictionary<ConfigDocument, System.Collections.Generic.IList<LabeledPriorityNode>>();
        componentsByKey = new OrderedDictionary<ResourceLoader10, EntryCollection2>();
        componentsByName = new System.Collections.Generic.Dictionary<string, EntryCollection2>();
        suffixCounters = new System.Collections.Generic.Dictionary<string, int>();
        handler = null;
        mode = ExecutionMode.Default;
        ownerThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        currentStacks = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, ConfigDocument>>();
        otherStacks = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, ConfigEntry2>>();
        extraValues = new System.Collections.Generic.Dictionary<string, string>();
        contextHelper = new ChangeTracker(this);
    }

    internal ResourceRegistry4(StreamPackage package)
    {
        isLocked = false;
        isReleased = false;
        isSuspended = false;
        nestingLevel = 1;
        scopesByItem = new System.Collections.Generic.Dictionary<ItemContainer, NamedResultSet>();
        scopesByPath = new System.Collections.Generic.Dictionary<string, NamedResultSet>();
        streamNames = new System.Collections.Generic.Dictionary<System.IO.Stream, string>();
        itemsByName = new System.Collections.Generic.Dictionary<string, ResourceDocument>();
        namesByItem = new System.Collections.Generic.Dictionary<ResourceDocument, string>();
        referenceCounts = new System.Collections.Generic.Dictionary<int, int>();
        attributeMaps = new System.Collections.Generic.Dictionary<ConfigDocument, System.Collections.Generic.IDictionary<string, string>>();
        pendingLists = new System.Collections.Generic.Dictionary<ConfigDocument, System.Collections.Generic.IList<LabeledPriorityNode>>();
        componentsByKey = new OrderedDictionary<ResourceLoader10, EntryCollection2>();
        componentsByName = new System.Collections.Generic.Dictionary<string, EntryCollection2>();
        suffixCounters = new System.Collections.Generic.Dictionary<string, int>();
        handler = null;
        mode = ExecutionMode.Default;
        ownerThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        currentStacks = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, ConfigDocument>>();
        otherStacks = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, ConfigEntry2>>();
        extraValues = new System.Collections.Generic.Dictionary<string, string>();
        source = package;
        contextHelper = new ChangeTracker(this);
    }

    internal bool GetIsLocked()
    {
        bool result;

        result = isLocked;

        return result;
    }

    internal void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    /// <summary>
    /// Dispatches through the invoker returned by ResourceLoader7, passing the code stream, a key
    /// string and this instance; what actually runs is decided by that invoker, not by this class.
    /// </summary>
    internal void NotifyStart()
    {
        ResourceLoader7.GetInvoker().InvokeAction(ResourceLoader7.GetCodeStream(), "okA/VCi+'Z", this);
    }

    /// <summary>
    /// Same dispatch pattern as NotifyStart, with a different key string and this instance as the
    /// only argument.
    /// </summary>
    internal void NotifyEnd()
    {
        ResourceLoader7.GetInvoker().InvokeAction(ResourceLoader7.GetCodeStream(), "NG3-CCi+'Z", this);
    }

    /// <summary>
    /// Forwards the given entry along with this instance through the invoker; the handler field is
    /// not touched here.
    /// </summary>
    internal void NotifyWithHandler(ScopeEntry entry)
    {
        ResourceLoader7.GetInvoker().InvokeAction(ResourceLoader7.GetCodeStream(), "UhORZCi+'Y", this, entry);
    }

    /// <summary>
    /// The invoker's return value is cast to ScopeEntry, so it must be null or a ScopeEntry or the
    /// cast throws InvalidCastException.
    /// </summary>
    internal ScopeEntry ResolveHandler()
    {
        ScopeEntry result;

        result = (ScopeEntry)(ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "I;*G3Ci+'X", this));

        return result;
    }

    /// <summary>
    /// Passes the mode value through the invoker; the mode field itself is not assigned in this
    /// method.
    /// </summary>
    internal void NotifyWithMode(ExecutionMode value)
    {
        ResourceLoader7.GetInvoker().InvokeAction(ResourceLoader7.GetCodeStream(), "&8>lpCi+'X", this, value);
    }

    /// <summary>
    /// Evaluated through the invoker on every read; nothing is cached, so two reads can differ if
    /// the invoked code changes its answer.
    /// </summary>
    private bool IsUnrestricted
    {
        get
        {
            bool result;

            result = (bool)(ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "4_\\YHCi+'Y", this));

            return result;
        }
    }

    /// <summary>
    /// Throws IndexOutOfRangeException, with the message from SvgParser.GetDefaultDirectory,
    /// whenever IsIndexInvalid reports the index as out of range.
    /// </summary>
    internal void CheckIndex(int index)
    {
        bool invalid;

        invalid = IsIndexInvalid(index);

        if (invalid)
            throw new System.IndexOutOfRangeException(SvgParser.GetDefaultDirectory());
    }

    /// <summary>
    /// The upper bound of 4 applies when IsUnrestricted is true or the second invoker check returns
    /// false; otherwise every index passes. Under the bound, 4 passes and 5 fails, and negative
    /// indexes are not rejected by this check.
    /// </summary>
    internal bool IsIndexInvalid(int index)
    {
        bool result;
        ConversionSettings settings = null;

        // The || short-circuits, so the second invoker call, made with a null settings argument,
        // runs only when IsUnrestricted is false.
        if (IsUnrestricted || ! (bool)(ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "H>.,0Ci+'T", this, settings)))
            result = index > 4;
        else
            result = false;

        return result;
    }

    /// <summary>
    /// Uses the same gate as IsIndexInvalid but tests nestingLevel. Starting from 1, four
    /// IncrementNesting calls bring it to 5, the first level reported as exceeded while the bound
    /// applies.
    /// </summary>
    internal bool IsNestingExceeded()
    {
        bool result;
        ConversionSettings settings = null;

        if (IsUnrestricted || ! (bool)(ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "H>.,0Ci+'T", this, settings)))
            result = nestingLevel > 4;
        else
            result = false;

        return result;
    }

    internal void ResetNesting()
    {
        nestingLevel = 1;
    }

    internal void IncrementNesting()
    {
        ++nestingLevel;
    }

    /// <summary>
    /// Requires source to be set: after the parameterless constructor or after ReleaseAll it is
    /// null, and the call throws NullReferenceException.
    /// </summary>
    internal void ReleaseSource()
    {
        source.Dispose();
    }

    /// <summary>
    /// Works in two passes: first it collects the paths of index entries whose kind contains a
    /// decoded marker, resolving each against the entry's archive path and normalising it with
    /// SvgParser.ResolvePath; then it loads a document for each path.
    /// </summary>
    internal void LoadManifestItems(ResourceEntry5 entry)
    {
        System.Collections.Generic.IList<string> paths = new System.Collections.Generic.List<string>();
        foreach (ResourceEntry3 indexEntry in entry.GetEntryIndex())
        {
            if (indexEntry.GetKind().Contains(StringDecoder2.GetString(1581241703)))
            {
                paths.Add(SvgParser.ResolvePath(ResourceTree.ResolvePath(entry.GetArchivePath(), indexEntry.GetPath())));
            }
        }

        // The Count check only skips an empty loop; the loop alone would behave the same.
        if (paths.Count != 0)
        {
            foreach (string path in paths)
            {
                System.IO.Stream stream;

                stream = source.ResolveStream(path, null);

                ResourceDocument document;

                document = ResourceDocument.Create(this, path, stream);

                // A null document, or one already present in namesByItem, is skipped, so the first
                // path recorded for a document wins.
                if (document == null || namesByItem.ContainsKey(document))
                    continue;

                namesByItem.Add(document, path);
            }
        }
    }

    /// <summary>
    /// Returns true once a scope is attached to the item. The scope is either built from an inline
    /// child element or loaded from a file named by an attribute, and file-based scopes are cached
    /// by path. Returns false when any required element or the path is missing.
    /// </summary>
    internal bool LoadScopeFromXml(ItemContainer item, System.Xml.XmlElement element)
    {
        bool loaded;
        // The XmlElement indexer yields the first child element with that name, or null, so every
        // missing level below falls through to false.
        System.Xml.XmlElement scopeElement = element[element.LocalName + StringDecoder2.GetString(1581241615)];

        if (scopeElement == null)
            loaded = false;
        else
        {
            scopeElement = scopeElement[StringDecoder2.GetString(1581241630)];

            if (scopeElement == null)
                loaded = false;
            else if (scopeElement.Attributes.Count == 0 || scopeElement.Attributes[StringDecoder2.GetString(1580252030)] == null)
            {
                NamedResultSet scope = new NamedResultSet(this);

                // Dictionary.Add throws ArgumentException if the item already has a scope. Because
                // registration happens before LoadResults, an exception in LoadResults leaves the
                // item mapped to a partly loaded scope.
                scopesByItem.Add(item, scope);

                scope.LoadResults(scopeElement);

                loaded = true;
            }
            else
            {
                string path = scopeElement.Attributes[StringDecoder2.GetString(1580252030)].Value;

                if (string.IsNullOrEmpty(path))
                    loaded = false;
                else
                {
                    NamedResultSet scope;

                    // Cache hit: the item shares the scope already loaded for this path, and the
                    // file is not read again.
                    if (scopesByPath.TryGetValue(path, out scope))
                    {
                        scopesByItem.Add(item, scope);

                        loaded = true;
                    }
                    else
                    {

                        System.Xml.XmlDocument document = new System.Xml.XmlDocument();

                        // With a null XmlResolver the parser does not fetch external resources
                        // named in the file.
                        document.XmlResolver = null;

                        System.IO.Stream stream;

                        ResourceEntry5 scopeItem = source.GetItems()[path];

                        // Returns without caching anything, so a later call for the same path
                        // looks the item up again.
                        if (scopeItem == null)
                            return false;

                        stream = scopeItem.OpenStream();

                        try
                        {
                            // Rewinds before parsing because the opened stream is not assumed to
                            // be at its start.
                            stream.Seek(0L, System.IO.SeekOrigin.Begin);

                            document.Load(stream);
                        }
                        finally
                        {
                            // Disposed in finally, so a parse error in Load still releases the
                            // stream.
                            stream.Dispose();
                        }

                        // In a loaded file the scope element is looked for at the document root,
                        // not under a wrapper element as in the inline case.
                        scopeElement = document[StringDecoder2.GetString(1581241630)];

                        if (scopeElement == null)
                            loaded = false;
                        else
                        {
                            scope = new NamedResultSet(this);

                            scopesByItem.Add(item, scope);

                            // Cached by path so later items that reference the same file reuse
                            // this instance.
                            scopesByPath.Add(path, scope);

                            scope.LoadResults(scopeElement);

                            loaded = true;
                        }
                    }
                }
            }
        }

        return loaded;
    }

    /// <summary>
    /// Walks from the item up through GetParent until an ancestor, or the item itself, has a
    /// registered scope. If none does, it falls back to the last scope enumerated from
    /// scopesByItem, so it returns null only when no scope is registered at all.
    /// </summary>
    internal NamedResultSet FindScope(ItemContainer item)
    {
        NamedResultSet scope = null;
        ItemContainer current = item;

        while (current != null)
        {
            if (scopesByItem.TryGetValue(current, out scope))
                break;

            current = current.GetParent();
        }

        if (scope == null)
        {
            foreach (NamedResultSet candidate in scopesByItem.Values)
                scope = candidate;
        }

        NamedResultSet result;

        if (scope == null)
            result = null;
        else
            result = scope;

        return result;
    }

    /// <summary>
    /// Returns null both when no scope can be found and when the scope has no result for the key.
    /// </summary>
    internal TreeNode4 FindValue(ItemContainer item, string key)
    {
        TreeNode4 result;

        NamedResultSet scope = FindScope(item);

        if (scope == null)
            result = null;
        else
        {
            TreeNode4 value;

            if (!scope.TryGetResult(key, out value))
                result = null;
            else
                result = value;
        }

        return result;
    }

    /// <summary>
    /// Throws ArgumentException, with a formatted message containing the path, when the package has
    /// no item at that path.
    /// </summary>
    internal ResourceEntry5 GetManifestOrThrow(string path)
    {
        ResourceEntry5 entry = source.GetItems()[path];

        if (entry == null)
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581241633), path));

        ResourceEntry5 result = entry;

        return result;
    }

    internal void AddStreamName(System.IO.Stream stream, string name)
    {
        streamNames.Add(stream, name);
    }

    /// <summary>
    /// Overwrites any document already stored under the name. The version is the name's hash code;
    /// string.GetHashCode is randomised per process on .NET Core, so that value is not stable
    /// between runs.
    /// </summary>
    internal void AddItem(string name, ResourceDocument document)
    {
        itemsByName[name] = document;

        document.SetVersion(name.GetHashCode());
    }

    /// <summary>
    /// Returns null for streams never passed to AddStreamName.
    /// </summary>
    internal string GetStreamName(System.IO.Stream stream)
    {
        string name;

        if (!streamNames.TryGetValue(stream, out name))
            name = null;

        return name;
    }

    internal ResourceDocument GetItem(string name)
    {
        ResourceDocument document;

        if (!itemsByName.TryGetValue(name, out document))
            document = null;

        return document;
    }

    /// <summary>
    /// Returns null when the key has no component, since TryGetValue leaves the out value at
    /// default.
    /// </summary>
    internal EntryCollection2 GetComponentByKey(ResourceLoader10 key)
    {
        EntryCollection2 component = null;

        componentsByKey.TryGetValue(key, out component);

        EntryCollection2 result = component;

        return result;
    }

    internal EntryCollection2 GetComponentByName(string name)
    {
        EntryCollection2 component = null;

        componentsByName.TryGetValue(name, out component);

        EntryCollection2 result = component;

        return result;
    }

    /// <summary>
    /// The name map keeps the first component registered under a name, while the key map receives
    /// every registration.
    /// </summary>
    internal void RegisterComponent(ResourceLoader10 key, string name, EntryCollection2 component)
    {
        if (!componentsByName.ContainsKey(name))
            componentsByName.Add(name, component);

        componentsByKey.Add(key, component);
    }

    /// <summary>
    /// A null component removes an existing key. If the key is absent, the else branch runs and
    /// stores a null value under it, so GetComponentByKey still returns null but the key now
    /// exists.
    /// </summary>
    internal void SetComponent(ResourceLoader10 key, EntryCollection2 component)
    {
        if (component == null && componentsByKey.ContainsKey(key))
            componentsByKey.Remove(key);
        else
            componentsByKey[key] = component;
    }

    /// <summary>
    /// Counts how often each tag is referenced. Example: an unknown tag 7 incremented becomes 1,
    /// and a second increment makes it 2. Two decrements bring it to 0 and remove it. Decrementing
    /// a tag that is absent does nothing.
    /// </summary>
    internal void AdjustReference(TaggedNode node, bool increment)
    {
        bool addNew;
        bool known = referenceCounts.ContainsKey(node.GetTag());

        bool exists = known;

        // Uses the non-short-circuit & on two plain bools; the result is the same as with &&.
        addNew = !known & increment;

        if (addNew)
            referenceCounts.Add(node.GetTag(), 1);
        else if (exists)
        {
            // Decrements pass through this branch only for known tags, so a count created here
            // starts at 1 and is removed on reaching 0 rather than going negative.
            referenceCounts[node.GetTag()] += increment ? 1 : - 1;

            if (!increment && referenceCounts[node.GetTag()] == 0)
                referenceCounts.Remove(node.GetTag());
        }
    }

    internal bool HasReference(int tag)
    {
        bool result;

        result = referenceCounts.ContainsKey(tag);

        return result;
    }

    /// <summary>
    /// Creates the document's map on first use. New names start with a null value, and adding a
    /// name again leaves any value generated by ResolveReferences in place.
    /// </summary>
    internal void AddAttributeName(string name, ConfigDocument document)
    {
        System.Collections.Generic.IDictionary<string, string> map;

        if (!attributeMaps.TryGetValue(document, out map))
        {
            map = new System.Collections.Generic.Dictionary<string, string>();

            attributeMaps.Add(document, map);
        }

        if (!map.ContainsKey(name))
            map.Add(name, null);
    }

    /// <summary>
    /// Looks only in the map of the document in the calling thread's current stack; GetCurrentStack
    /// may first copy the owner thread's entry for this thread.
    /// </summary>
    internal bool HasAttributeName(string name)
    {
        bool result;

        System.Collections.Generic.KeyValuePair<int, ConfigDocument> stack = GetCurrentStack();

        System.Collections.Generic.IDictionary<string, string> map;

        if (!attributeMaps.TryGetValue(stack.Value, out map))
            result = false;
        else
            result = map.ContainsKey(name);

        return result;
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers are seen by LoadManifest and
    /// ReleaseAll.
    /// </summary>
    internal System.Collections.Generic.Dictionary<ConfigDocument, System.Collections.Generic.IList<LabeledPriorityNode>> GetPendingLists()
    {
        return pendingLists;
    }

    /// <summary>
    /// Returns silently when the package item, its index entry, the manifest path or the
    /// second-level element is missing. It throws ArgumentException when the manifest stream is
    /// null or empty, or when the root or third-level element is missing.
    /// </summary>
    internal void LoadManifest(ConfigDocument document, string path, StreamPackage package)
    {
        ResourceEntry5 entry = package.FindItem(path);

        if (entry == null)
            return;

        ResourceEntry3 indexEntry = ResourceLoader10.FindEntryBySuffix(entry, StringDecoder2.GetString(1581241799));

        if (indexEntry == null)
            return;

        string manifestPath = ResourceTree.ResolvePath(entry.GetArchivePath(), indexEntry.GetPath());

        if (string.IsNullOrEmpty(manifestPath))
            return;

        manifestPath = SvgParser.ResolvePath(manifestPath);

        System.IO.Stream stream;

        stream = package.ResolveStream(manifestPath, null);

        // The null check comes first so Length is never read on a null stream.
        if (stream == null || stream.Length == 0L)
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581241839), manifestPath));

        stream.Seek(0L, System.IO.SeekOrigin.Begin);

        System.Xml.XmlDocument xml = new System.Xml.XmlDocument();

        // A null resolver keeps the parser from fetching external resources while loading the
        // manifest.
        xml.XmlResolver = null;

        xml.Load(stream);

        System.Xml.XmlNode node;

        node = xml[StringDecoder2.GetString(1580237939)];

        if (node == null)
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581241730), manifestPath));

        node = node[StringDecoder2.GetString(1580238042)];

        if (node == null)
            return;

        node = node[StringDecoder2.GetString(1580238074)];

        if (node == null)
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581241779), manifestPath));

        // Children without a non-empty reference attribute are ignored. Every other child adds a
        // node to the document's pending list, which is created the first time one is needed.
        foreach (System.Xml.XmlNode child in node)
        {
            if (child.Attributes[StringDecoder2.GetString(1580238014)] == null || string.IsNullOrEmpty(child.Attributes[StringDecoder2.GetString(1580238014)].Value))
                continue;

            System.Collections.Generic.IList<LabeledPriorityNode> list = null;

            if (!pendingLists.TryGetValue(document, out list))
            {
                list = new System.Collections.Generic.List<LabeledPriorityNode>();

                pendingLists.Add(document, list);
            }

            // The priority is parsed with the invariant culture, so text such as "10" reads the
            // same under any locale, and int.Parse throws FormatException for non-integer text.
            // The reference is parsed with the manifest item's path passed twice.
            list.Add(new LabeledPriorityNode(SvgParser.GetStringAttribute((System.Xml.XmlElement)child, StringDecoder2.GetString(1580487018), false), int.Parse(SvgParser.GetStringAttribute((System.Xml.XmlElement)child, StringDecoder2.GetString(1580237997), false), System.Globalization.CultureInfo.InvariantCulture), ReferenceBase.Parse(this, path, path, SvgParser.GetStringAttribute((System.Xml.XmlElement)child, StringDecoder2.GetString(1580238014), false))));
        }
    }

    internal string GetCurrentTag()
    {
        string result;

        result = currentTag;

        return result;
    }

    internal void SetCurrentTag(string tag)
    {
        currentTag = tag;
    }

    /// <summary>
    /// Returns the calling thread's entry. A thread without one gets a copy of the owner thread's
    /// entry, and if the owner has none either, the indexer throws KeyNotFoundException.
    /// </summary>
    internal System.Collections.Generic.KeyValuePair<int, ConfigDocument> GetCurrentStack()
    {
        System.Collections.Generic.KeyValuePair<int, ConfigDocument> result;

        if (!currentStacks.TryGetValue(System.Threading.Thread.CurrentThread.ManagedThreadId, out result))
        {
            var store = currentStacks[ownerThreadId];

            result = store;

            // Saving the copy means later lookups by this thread hit directly, and later changes
            // to the owner's entry no longer reach this thread.
            SetCurrentStack(store);
        }

        return result;
    }

    internal void SetCurrentStack(System.Collections.Generic.KeyValuePair<int, ConfigDocument> value)
    {
        currentStacks[System.Threading.Thread.CurrentThread.ManagedThreadId] = value;
    }

    /// <summary>
    /// Same per-thread fallback as GetCurrentStack, but over otherStacks.
    /// </summary>
    internal System.Collections.Generic.KeyValuePair<int, ConfigEntry2> GetCurrentOtherStack()
    {
        System.Collections.Generic.KeyValuePair<int, ConfigEntry2> result;

        if (!otherStacks.TryGetValue(System.Threading.Thread.CurrentThread.ManagedThreadId, out result))
        {
            var store = otherStacks[ownerThreadId];

            result = store;

            SetCurrentOtherStack(store);
        }

        return result;
    }

    internal void SetCurrentOtherStack(System.Collections.Generic.KeyValuePair<int, ConfigEntry2> value)
    {
        otherStacks[System.Threading.Thread.CurrentThread.ManagedThreadId] = value;
    }

    /// <summary>
    /// Copies the calling thread's entries into the owner thread's slot, so threads without an
    /// entry of their own fall back to them. The calling thread must have an entry in both maps or
    /// the indexer throws KeyNotFoundException.
    /// </summary>
    internal void MoveStackToCurrentThread()
    {
        currentStacks[ownerThreadId] = currentStacks[System.Threading.Thread.CurrentThread.ManagedThreadId];

        otherStacks[ownerThreadId] = otherStacks[System.Threading.Thread.CurrentThread.ManagedThreadId];
    }

    /// <summary>
    /// After removal, the next lookup on this thread copies the owner's entry again.
    /// </summary>
    internal void RemoveCurrentThread()
    {
        currentStacks.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);

        otherStacks.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);
    }

    internal System.Collections.Generic.IDictionary<string, ResourceDocument> GetItemsByName()
    {
        return itemsByName;
    }

    internal System.Collections.Generic.IDictionary<ResourceDocument, string> GetNamesByItem()
    {
        return namesByItem;
    }

    /// <summary>
    /// Returns null for keys that were never added.
    /// </summary>
    internal string GetExtraValue(string key)
    {
        string value = null;

        extraValues.TryGetValue(key, out value);

        string result = value;

        return result;
    }

    /// <summary>
    /// The first value added for a key wins; later adds with the same key are ignored.
    /// </summary>
    internal void AddExtraValue(string key, string value)
    {
        if (!extraValues.ContainsKey(key))
            extraValues.Add(key, value);
    }

    internal void ClearExtraValues()
    {
        extraValues.Clear();
    }

    internal System.Collections.Generic.IDictionary<ConfigDocument, System.Collections.Generic.IDictionary<string, string>> GetAttributeMaps()
    {
        return attributeMaps;
    }

    /// <summary>
    /// Gives generated names to unnamed items of one kind in the current other-stack's resources.
    /// Names registered in the current document's attribute map get their generated name stored in
    /// the map, while other unnamed items are renamed directly. Returns at once when no items of
    /// that kind exist.
    /// </summary>
    internal void ResolveReferences(ElementKind5 kind)
    {
        System.Collections.Generic.KeyValuePair<int, ConfigEntry2> stack = GetCurrentOtherStack();

        System.Collections.Generic.IList<ItemContainer> items;

        if (!stack.Value.GetResources().GetItemsByKind().TryGetValue(kind, out items))
            return;

        foreach (ItemContainer item in items)
        {
            switch (kind)
            {
                case ElementKind5.Expression:
                    {
                        // Items under this kind are cast to ElementWrapper; targets that are not
                        // NamedExpression are skipped.
                        NamedExpression expression = (((ElementWrapper)item).GetTarget() as NamedExpression);

                        if (expression == null)
                            continue;

                        bool registered;

                        // Registered means the wrapper has no inner expression and its name is
                        // listed for the current document.
                        if (expression.GetExpression() == null && attributeMaps.ContainsKey(GetCurrentStack().Value) && attributeMaps[GetCurrentStack().Value].ContainsKey(expression.GetName()))
                            registered = true;
                        else
                            registered = false;

                        if (registered)
                        {
                            // A map entry receives a generated name only while its value is null,
                            // so repeated calls keep the first one. The continue prevents the
                            // inner expression from also being renamed.
                            if (attributeMaps[GetCurrentStack().Value][expression.GetName()] == null)
                                attributeMaps[GetCurrentStack().Value][expression.GetName()] = NextUniqueName();

                            continue;
                        }

                        // An unregistered expression is named only when its inner name is empty,
                        // so existing names survive.
                        if (expression.GetExpression() != null && string.IsNullOrEmpty(expression.GetExpression().name))
                            expression.GetExpression().name = NextUniqueName();
                    }

                    break;
                case ElementKind5.Element:
                    {
                        bool registered;

                        // Elements use item.name directly and need a non-empty name to count as
                        // registered.
                        if (!string.IsNullOrEmpty(item.name) && attributeMaps.ContainsKey(GetCurrentStack().Value) && attributeMaps[GetCurrentStack().Value].ContainsKey(item.name))
                            registered = true;
                        else
                            registered = false;

                        if (registered)
                        {
                            if (attributeMaps[GetCurrentStack().Value][item.name] == null)
                                attributeMaps[GetCurrentStack().Value][item.name] = NextUniqueName();
                        }
                        else
                        {
                            // Only unnamed elements receive a generated name; a named but
                            // unregistered element keeps its own.
                            if (string.IsNullOrEmpty(item.name))
                                item.name = NextUniqueName();
                        }
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Builds candidates from a fixed decoded prefix plus the next suffix for that prefix, and
    /// repeats until the candidate is not a key in the current document's map. Example: with the
    /// counter at 2, it tries prefix+"3", and if that is taken, prefix+"4".
    /// </summary>
    private string NextUniqueName()
    {
        System.Collections.Generic.KeyValuePair<int, ConfigDocument> stack = GetCurrentStack();

        System.Collections.Generic.IDictionary<string, string> map;

        // When the document has no map, map stays null and the first candidate is accepted.
        attributeMaps.TryGetValue(stack.Value, out map);

        while (true)
        {
            string name = StringDecoder2.GetString(1580565994) + NextSuffixFor(StringDecoder2.GetString(1580565994));

            if (map == null || !map.ContainsKey(name))
            {
                return name;
            }
        }
    }

    /// <summary>
    /// The first call for a prefix records 1 and returns a fixed decoded string rather than a
    /// computed number; the second returns "2", the third "3". Counters are shared by all documents
    /// and are reset only by ReleaseAll.
    /// </summary>
    internal string NextSuffixFor(string prefix)
    {
        int count;

        if (suffixCounters.TryGetValue(prefix, out count))
        {
            suffixCounters[prefix] = count + 1;

            int next = count + 1;

            return next.ToString();
        }
        else
        {
            suffixCounters.Add(prefix, 1);

            return StringDecoder2.GetString(1580726572);
        }
    }

    /// <summary>
    /// Returns null both for unknown names and for names registered by AddAttributeName that have
    /// not yet received a generated value.
    /// </summary>
    internal string GetAttributeValue(string name)
    {
        System.Collections.Generic.KeyValuePair<int, ConfigDocument> stack = GetCurrentStack();

        System.Collections.Generic.IDictionary<string, string> map;

        if (!attributeMaps.TryGetValue(stack.Value, out map))
            return null;
        else
        {
            string value;

            if (map.TryGetValue(name, out value))
                return value;
            else
                return null;
        }
    }

    internal void Suspend()
    {
        isSuspended = true;
    }

    internal void Resume()
    {
        isSuspended = false;
    }

    internal bool GetIsSuspended()
    {
        bool result;

        result = isSuspended;

        return result;
    }

    /// <summary>
    /// Clears every registry collection and disposes the streams of registered documents and named
    /// streams, along with the contents of attribute maps and components. The isReleased flag makes
    /// later calls no-ops.
    /// </summary>
    internal void ReleaseAll()
    {
        if (isReleased)
            return;

        // Scopes are only dropped here; their NamedResultSet objects are not cleared or disposed.
        scopesByItem.Clear();

        foreach (ResourceDocument document in itemsByName.Values)
            document.GetStream().Dispose();

        itemsByName.Clear();

        foreach (ResourceDocument document in namesByItem.Keys)
            document.GetStream().Dispose();

        namesByItem.Clear();

        foreach (System.IO.Stream stream in streamNames.Keys)
            stream.Dispose();

        streamNames.Clear();

        referenceCounts.Clear();

        foreach (System.Collections.Generic.IDictionary<string, string> map in attributeMaps.Values)
            map.Clear();

        attributeMaps.Clear();

        pendingLists.Clear();

        foreach (EntryCollection2 component in componentsByKey.Values)
            component.Clear();

        componentsByKey.Clear();

        foreach (EntryCollection2 component in componentsByName.Values)
            component.Clear();

        componentsByName.Clear();

        suffixCounters.Clear();

        // Clearing the per-thread maps means GetCurrentStack afterwards throws
        // KeyNotFoundException until an entry is set again.
        currentStacks.Clear();

        otherStacks.Clear();

        // The package is only dropped here, not disposed; ReleaseSource is the member that
        // disposes it, and it must run before this line.
        source = null;

        // Set last, so an exception part-way through leaves the flag false and a later call runs
        // the clearing again.
        isReleased = true;
    }
}
