/*
 * Holds the per-document state used while a package is read: settings per build item, opened
 * source documents and streams, reference counts, reserved and generated names per scope, command
 * bindings, components, and each thread's current scope and page state. Settings are read from
 * XML, either inline or from a shared package part, and FindSection resolves them by walking up an
 * item's parents. Names are reserved with EnsureScopeName, filled by AssignNames through
 * CreateUniqueName and NextSequence, and read back with GetScopeValue, all against the calling
 * thread's current scope. The scope and state getters fall back to the creator thread's entry, so
 * that entry must be set before any other thread asks. ReleaseAll disposes streams and empties
 * every collection, once only.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Size = System.Drawing.Size;

/// <exclude />
internal sealed class DocumentContext4
{
    private bool loaded;
    private bool disposed;
    /// <summary>
    /// Set by Suspend and cleared by Resume; nothing else in this class reads it except
    /// IsSuspended.
    /// </summary>
    private bool suspended;
    /// <summary>
    /// Starts at 1 in both constructors and in ResetDepth. IsTooDeep compares it with 4, so three
    /// IncrementDepth calls after a reset give 4, which is not too deep, and a fourth gives 5,
    /// which is.
    /// </summary>
    private int depth;

    /// <summary>
    /// Several items may map to the same ElementCollection2 instance when their settings come from
    /// one shared part. Add is used, so registering an item twice throws ArgumentException.
    /// </summary>
    private readonly IDictionary<BuildItem, ElementCollection2> sectionSettings;
    /// <summary>
    /// Keyed by the attribute value that names a package part, so each shared settings part is
    /// parsed once and reused by every later item that points to it.
    /// </summary>
    private readonly IDictionary<string, ElementCollection2> sharedSettings;

    /// <summary>
    /// Key: content stream
    /// Value: content stream file name (in case of multifile package)
    /// </summary>
    private readonly IDictionary<Stream, string> streamNames;

    /// <summary>
    /// Filled by RegisterSourceFile; a later registration under the same resource name replaces the
    /// earlier document.
    /// </summary>
    private readonly IDictionary<string, SourceDocument2> sourceFiles;
    /// <summary>
    /// Filled by LoadPackageParts with the resolved part name each document was opened from.
    /// </summary>
    private readonly IDictionary<SourceDocument2, string> sourceFileNames;
    /// <summary>
    /// Maps an id to a positive count; TrackReference removes an entry when it drops to zero, so
    /// presence alone means "referenced".
    /// </summary>
    private readonly IDictionary<int, int> referenceCounts;

    /// <summary>
    /// For each scope, maps a reserved name to its generated name; a null value means the name is
    /// reserved but not yet assigned.
    /// </summary>
    private readonly IDictionary<PackageManifest2, IDictionary<string, string>> scopeValues;
    private readonly Dictionary<PackageManifest2, IList<Annotation7>> scopeBindings;

    /// <summary>
    /// Keyed by provider; namedComponents below keeps only the first model added under each name.
    /// </summary>
    private readonly IDictionary<AppearanceProvider, XmlConfigCollection> components;

    private readonly IDictionary<string, XmlConfigCollection> namedComponents;

    /// <summary>
    /// One counter per prefix, advanced by NextSequence.
    /// </summary>
    private readonly IDictionary<string, int> sequences;

    #region Saved Positions

    private EventPayload owner;

    internal Annotation4 loader;

    #endregion

    /// <summary>
    /// Used for index lookups and to open part streams. Only the second constructor sets it, and
    /// ReleaseAll clears it, so the methods that use it need a context built with a package and not
    /// yet released.
    /// </summary>
    private ResourcePack package;

    internal readonly ChildRegistry Tracker;

    [ThreadStatic]
    internal static volatile int threadMarker;

    /// <summary>
    /// Id of creator thread
    /// </summary>
    private readonly int creatorThreadId;

    /// <summary>
    /// Current scope of each thread
    /// <para>Key: thread id</para>
    /// </summary>
    private readonly Dictionary<int, KeyValuePair<int, PackageManifest2>> currentScopes;

    /// <summary>
    /// Current state of each thread
    /// <para>Key: thread id</para>
    /// </summary>
    private readonly Dictionary<int, KeyValuePair<int, PageDocument2>> currentStates;

    private string label;

    private readonly IDictionary<string, string> overrides;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentContext4"/> class.
    /// </summary>
    internal DocumentContext4()
    {
        // Builds the same empty collections as the other constructor but leaves package null.
        depth = 1;
        sectionSettings = new Dictionary<BuildItem, ElementCollection2>();
        sharedSettings = new Dictionary<string, ElementCollection2>();
        streamNames = new Dictionary<Stream, string>();
        sourceFiles = new Dictionary<string, SourceDocument2>();
        sourceFileNames = new Dictionary<SourceDocument2, string>();
        referenceCounts = new Dictionary<int, int>();
        scopeValues = new Dictionary<PackageManifest2, IDictionary<string, string>>();
        scopeBindings = new Dictionary<PackageManifest2, IList<Annotation7>>();
        components = new OrderedDictionary2<AppearanceProvider, XmlConfigCollection>();
        namedComponents = new Dictionary<string, XmlConfigCollection>();
        sequences = new Dictionary<string, int>();
        // The creator thread's entries in currentScopes and currentStates serve as defaults for
        // threads that have none of their own.
        creatorThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        currentScopes = new Dictionary<int, KeyValuePair<int, PackageManifest2>>();
        currentStates = new Dictionary<int, KeyValuePair<int, PageDocument2>>();
        overrides = new Dictionary<string, string>();
        Tracker = new ChildRegistry(this);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentContext4"/> class
    /// and sets the <see cref="package"/> to the specified <paramref name="package"/>
    /// </summary>
    /// <param name="package">An <see cref="ResourcePack"/> instance</param>
    internal DocumentContext4(ResourcePack package)
    {
        depth = 1;
        sectionSettings = new Dictionary<BuildItem, ElementCollection2>();
        sharedSettings = new Dictionary<string, ElementCollection2>();
        streamNames = new Dictionary<Stream, string>();
        sourceFiles = new Dictionary<string, SourceDocument2>();
        sourceFileNames = new Dictionary<SourceDocument2, string>();
        referenceCounts = new Dictionary<int, int>();
        scopeValues = new Dictionary<PackageManifest2, IDictionary<string, string>>();
        scopeBindings = new Dictionary<PackageManifest2, IList<Annotation7>>();
        components = new OrderedDictionary2<AppearanceProvider, XmlConfigCollection>();
        namedComponents = new Dictionary<string, XmlConfigCollection>();
        sequences = new Dictionary<string, int>();
        creatorThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        currentScopes = new Dictionary<int, KeyValuePair<int, PackageManifest2>>();
        currentStates = new Dictionary<int, KeyValuePair<int, PageDocument2>>();
        overrides = new Dictionary<string, string>();
        this.package = package;
        Tracker = new ChildRegistry(this);
    }

    internal bool GetLoaded()
    {
        return loaded;
    }

    internal void SetLoaded(bool value)
    {
        loaded = value;
    }

    internal void PublishSelf()
    {
        object[] args = new object[1];
        args[0] = this;
        // Runs the named entry of the script engine loaded from ScriptHost3's resource stream,
        // passing this context as the only argument; no result is used.
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "NPNHK`PfgI", args);
    }

    internal void RetractSelf()
    {
        object[] args = new object[1];
        args[0] = this;
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "<PZMh`PfgI", args);
    }

    internal void PublishOwner(EventPayload value)
    {
        // Same script call with the owner payload as a second argument.
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "T\"r7\\`PfgF", args);
    }

    internal EventPayload QueryOwner()
    {
        object[] args = new object[1];
        args[0] = this;
        // The evaluated result is cast to EventPayload; a null result passes through, any other
        // type throws InvalidCastException.
        return (EventPayload)ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "Bu%X'`PfgF", args);
    }

    internal void PublishLoader(Annotation4 value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "\\A6#!`PfgG", args);
    }

    #region Document status methods

    /// <summary>
    /// Evaluated through the script engine on every access, with no caching, and cast to bool.
    /// </summary>
    private bool IsReleased
    {
        get
        {
            object[] args = new object[1];
            args[0] = this;
            return (bool)ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "28I,H`PfgI", args);
        }
    }

    /// <summary>
    /// Throws when <see cref="IsDepthExceeded"/> reports true for <paramref name="minMemoryPages"/>
    /// </summary>
    /// <param name="minMemoryPages"></param>
    /// <exception cref="IndexOutOfRangeException">The check failed</exception>
    internal void ValidateDepth(int minMemoryPages)
    {
        // Example: for 5 with both script checks failing, IsDepthExceeded is true and this throws;
        // for 4 it returns normally.
        if (this.IsDepthExceeded(minMemoryPages))
            throw new IndexOutOfRangeException(XpsParsingHelpers.GetDefaultText());
    }

    /// <summary>
    /// True only when the context is not released, the second script check returns false, and the
    /// argument is above 4; in every other case it is false.
    /// </summary>
    internal bool IsDepthExceeded(int minMemoryPages)
    {
        if (!IsReleased)
        {
            CanvasState treeroot = null;
            object[] args = new object[2];
            args[0] = this;
            args[1] = treeroot;
            if (!(bool)ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "gVC_D`PfgP", args))
            {
                return minMemoryPages > 4;
            }
        }
        return false;
    }

    /// <summary>
    /// Same two checks as IsDepthExceeded, but the limit is applied to the depth field instead of
    /// an argument.
    /// </summary>
    internal bool IsTooDeep()
    {
        if (!IsReleased)
        {
            CanvasState treeroot = null;
            object[] args = new object[2];
            args[0] = this;
            args[1] = treeroot;
            if (!(bool)ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "gVC_D`PfgP", args))
            {
                return depth > 4;
            }
        }
        return false;
    }

    #endregion //Document status methods

    internal void ResetDepth()
    {
        depth = 1;
    }

    internal void IncrementDepth()
    {
        depth++;
    }

    /// <summary>
    /// Disposes the package but keeps the reference; ReleaseAll does not dispose it and sets it to
    /// null, so this must run before ReleaseAll.
    /// </summary>
    internal void DisposeSource()
    {
        package.Dispose();
    }

    /// <summary>
    /// First collects the resolved names of every part under the entry whose key text contains the
    /// looked-up marker, then opens each part from the package and turns it into a SourceDocument2.
    /// </summary>
    internal void LoadPackageParts(ArchiveEntry2 p)
    {
        IList<string> files = new List<string>();
        foreach (ResourceKey3 f1 in p.GetKeys())
        {
            // Each key's prefix is combined with the entry's own path and resolved into a full
            // part name.
            if (f1.GetValueText().Contains(StringTable5.Lookup(-844206359)))
                files.Add(XpsParsingHelpers.ResolvePartName(PathResolver.Combine(p.GetPath(), f1.GetPrefix())));
        }

        if (files.Count == 0)
            return;

        foreach (string o in files)
        {
            SourceDocument2 f;

            // One stream is opened per collected name and handed to OpenDocument together with
            // this context.
            Stream ss = package.OpenResourceStream(o, null);
            f = SourceDocument2.OpenDocument(this, o, ss);

            // A null document is skipped, and a document already recorded keeps the name it was
            // first stored with.
            if (f != null && !sourceFileNames.ContainsKey(f))
                sourceFileNames.Add(f, o);
        }
    }

    /// <summary>
    /// Settings live in a child element named after the element plus a suffix, then in a nested
    /// child. Without the key attribute they are read inline into a new collection; with it, the
    /// attribute names a part whose settings are shared. Returns false when an expected element is
    /// missing or the key is empty.
    /// </summary>
    internal bool LoadSection(BuildItem interest, XmlElement el)
    {
        XmlElement xml_appl_info = el[el.LocalName + StringTable5.Lookup(-844206463)];

        if (xml_appl_info == null)
            return false;
        xml_appl_info = xml_appl_info[StringTable5.Lookup(-844206448)];

        if (xml_appl_info == null)
            return false;

        // Checking Count first means an element with no attributes never has its attribute looked
        // up.
        if (xml_appl_info.Attributes.Count == 0 || xml_appl_info.Attributes[StringTable5.Lookup(-845079089)] == null)
        {
            ElementCollection2 c = new ElementCollection2(this);

            sectionSettings.Add(interest, c);
            c.LoadEntries(xml_appl_info);
            return true;
        }


        string sAttKey = xml_appl_info.Attributes[StringTable5.Lookup(-845079089)].Value;
        if (string.IsNullOrEmpty(sAttKey))
            return false;

        // A part already loaded for another item is reused, so both items point at the same
        // collection.
        if (sharedSettings.TryGetValue(sAttKey, out ElementCollection2 cv) == true)
        {
            sectionSettings.Add(interest, cv);
            return true;
        }

        XmlDocument appl_info = new XmlDocument();
        // With no resolver, external references in the part are not fetched while loading.
        appl_info.XmlResolver = null;

        // The stream is disposed in finally, so it is released even if Load throws on bad XML.
        Stream tt = package.GetIndex()[sAttKey].GetStream();
        try
        {
            // Rewinds so the whole part is read no matter where the stream's position was left.
            tt.Seek(0, SeekOrigin.Begin);
            appl_info.Load(tt);
        }
        finally
        {
            tt.Dispose();
        }

        // The shared part must have as its root the same element name that the inline form uses.
        xml_appl_info = appl_info[StringTable5.Lookup(-844206448)];
        if (xml_appl_info == null)
            return false;

        ElementCollection2 c2 = new ElementCollection2(this);

        // Registered under both the item and the key, so later items naming the same part take the
        // sharing branch above.
        sectionSettings.Add(interest, c2);
        sharedSettings.Add(sAttKey, c2);
        c2.LoadEntries(xml_appl_info);

        return true;
    }

    /// <summary>
    /// Returns the nearest settings of the specified item or of one of its parents,
    /// else the last registered settings
    /// </summary>
    /// <param name="pg">Item of interest</param>
    /// <returns></returns>
    internal ElementCollection2 FindSection(BuildItem pg)
    {
        // Walks from the item up through GetParent and stops at the first one with settings.
        // Example: C's parent is B, B's parent is A, and only A is registered, so C gets A's
        // settings.
        ElementCollection2 pi = null;
        for (BuildItem pg2 = pg; pg2 != null; pg2 = pg2.GetParent())
        {
            if (sectionSettings.TryGetValue(pg2, out pi))
                break;
        }

        // With no match on the chain, the value that dictionary enumeration yields last is used;
        // an empty dictionary leaves null.
        if (pi == null)
        {
            ElementCollection2 lastPi = null;
            foreach (var rpi in sectionSettings.Values)
                lastPi = rpi;
            pi = lastPi;
        }

        if (pi == null)
            return null;

        return pi;
    }

    /// <summary>
    /// Returns the entry with the specified id from the nearest settings
    /// </summary>
    /// <param name="pg">Item of interest</param>
    /// <param name="sAlbumId">Entry id</param>
    /// <returns></returns>
    internal DocumentNode2 FindValue(BuildItem pg, string sAlbumId)
    {
        // Returns null both when no settings are found and when they hold no entry with the given
        // id.
        ElementCollection2 pi = FindSection(pg);

        if (pi == null)
            return null;

        if (pi.TryGetEntry(sAlbumId, out DocumentNode2 retvc) == false)
            return null;

        return retvc;
    }

    /// <summary>
    /// Resolves command part
    /// </summary>
    /// <param name="commandVersion"></param>
    /// <returns></returns>
    internal ArchiveEntry2 GetPackage(string commandVersion)
    {
        // A missing index entry becomes an ArgumentException whose message includes the requested
        // name.
        ArchiveEntry2 data = package.GetIndex()[commandVersion];
        if (data == null)
            throw new ArgumentException(System.String.Format(StringTable5.Lookup(-844206409), commandVersion));

        return data;
    }

    /// <summary>
    ///     Saves content stream and assigns a content stream file name (file name in case of multi file package)
    /// </summary>
    /// <param name="contentStream">Content stream to save</param><param name="fileName">File name of content stream</param>
    internal void RegisterStreamName(Stream contentStream, string fileName)
    {
        // Add throws if the same stream is registered twice.
        streamNames.Add(contentStream, fileName);
    }

    /// <summary>
    ///     Saves a source file
    /// </summary>
    /// <param name="resName">Resource name</param><param name="xmlDes">Source file</param>
    internal void RegisterSourceFile(string resName, SourceDocument2 xmlDes)
    {
        // The indexer overwrites any earlier document under the name, and the version is the
        // name's string hash, so equal names give equal versions within one process.
        sourceFiles[resName] = xmlDes;
        xmlDes.SetVersion(resName.GetHashCode());
    }

    /// <summary>
    ///     Gets a content stream file name (file name in case of multifile package)
    /// </summary>
    /// <param name="contentStream">Content stream</param>
    /// <returns>
    ///     A content stream file name (file name in case of multi file package)
    /// </returns>
    internal string GetStreamName(Stream contentStream)
    {
        string fileName;
        if (streamNames.TryGetValue(contentStream, out fileName))
            return fileName;
        return null;
    }

    /// <summary>
    ///     Gets a source file by resource name
    /// </summary>
    /// <param name="resName">Resource name</param>
    /// <returns>
    ///     The source file
    /// </returns>
    internal SourceDocument2 FindSourceFile(string resName)
    {
        SourceDocument2 m;
        if (sourceFiles.TryGetValue(resName, out m))
            return m;
        return null;
    }

    internal XmlConfigCollection FindComponent(AppearanceProvider annot)
    {
        // Returns null when the provider has no entry.
        XmlConfigCollection ann = null;
        components.TryGetValue(annot, out ann);
        return ann;
    }

    internal XmlConfigCollection FindComponent(string annotName)
    {
        XmlConfigCollection ann = null;
        namedComponents.TryGetValue(annotName, out ann);
        return ann;
    }

    internal void AddComponent(AppearanceProvider annot, string annotName, XmlConfigCollection model)
    {
        // Only the first model registered under a name is kept; later models with the same name
        // are still stored by provider.
        if (!namedComponents.ContainsKey(annotName))
            namedComponents.Add(annotName, model);

        components.Add(annot, model);
    }

    internal void SetComponent(AppearanceProvider annot, XmlConfigCollection model)
    {
        // A null model removes an existing entry. When no entry exists, the indexer below stores a
        // null model for the provider instead.
        if (model == null && components.ContainsKey(annot))
        {
            components.Remove(annot);
            return;
        }

        components[annot] = model;
    }

    /// <summary>
    /// A set call starts an untracked id at 1 or adds 1; an unset call subtracts 1 and removes the
    /// id at zero. An unset call on an untracked id does nothing. Example: set, set, unset, unset
    /// goes 1, 2, 1, then the entry is removed.
    /// </summary>
    internal void TrackReference(DestinationAnnotation page, bool set)
    {
        bool hasChangesInPage = referenceCounts.ContainsKey(page.GetId());
        bool same = hasChangesInPage;
        if (!hasChangesInPage & set)
        {
            referenceCounts.Add(page.GetId(), 1);
            return;
        }
        if (!same)
            return;

        referenceCounts[page.GetId()] += (set ? 1 : -1);

        if (!set && referenceCounts[page.GetId()] == 0)
            referenceCounts.Remove(page.GetId());
    }

    internal bool HasReference(int page)
    {
        return referenceCounts.ContainsKey(page);
    }

    /// <summary>
    /// Creates the scope's name dictionary on first use and reserves the name with a null value; a
    /// name already reserved keeps its current value.
    /// </summary>
    internal void EnsureScopeName(string name, PackageManifest2 s)
    {
        if (!scopeValues.TryGetValue(s, out var namesForNewStates))
        {
            scopeValues.Add(s, namesForNewStates = new Dictionary<string, string>());
        }
        if (!namesForNewStates.ContainsKey(name))
        {
            namesForNewStates.Add(name, null);
        }
    }

    internal bool HasScopeValue(string name)
    {
        // Looks only in the calling thread's current scope.
        if (scopeValues.TryGetValue(GetCurrentScope().Value, out var namesForNewStates))
        {
            return namesForNewStates.ContainsKey(name);
        }
        return false;
    }

    internal Dictionary<PackageManifest2, IList<Annotation7>> GetScopeBindings()
    {
        return scopeBindings;
    }

    /// <summary>
    /// Returns quietly when the command entry, its binding file key or the combined path is
    /// missing, or when the middle element is absent. Throws ArgumentException for an empty stream
    /// or a missing outer or inner element. Each usable child node adds one Annotation7 to the
    /// state's list.
    /// </summary>
    internal void LoadBindings(PackageManifest2 state, string cmd, ResourcePack cmdPak)
    {
        ArchiveEntry2 cmdData = cmdPak.GetEntry(cmd);
        if (cmdData == null)
            return;

        ResourceKey3 commandCommandFile = AppearanceProvider.FindByNameSuffix(cmdData, StringTable5.Lookup(-844206263));
        if (commandCommandFile == null)
            return;

        var seqFileName = PathResolver.Combine(cmdData.GetPath(), commandCommandFile.GetPrefix());

        if (string.IsNullOrEmpty(seqFileName))
            return;

        seqFileName = XpsParsingHelpers.ResolvePartName(seqFileName);
        Stream seqFileStm = cmdPak.OpenResourceStream(seqFileName, null);
        // A null or zero-length stream throws before any parsing.
        if (seqFileStm == null || seqFileStm.Length == 0)
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844206239), seqFileName));
        seqFileStm.Seek(0, SeekOrigin.Begin);
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(seqFileStm);

        var root = doc[StringTable5.Lookup(-845080364)];
        if (root == null)
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844206316), seqFileName));
        root = root[StringTable5.Lookup(-845080405)];
        if (root == null)
            return;
        root = root[StringTable5.Lookup(-845080245)];
        if (root == null)
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844206139), seqFileName));

        foreach (XmlNode node in root)
        {
            // Nodes without the binding attribute, or with an empty value, are skipped.
            if (node.Attributes[StringTable5.Lookup(-845080305)] == null || string.IsNullOrEmpty(node.Attributes[StringTable5.Lookup(-845080305)].Value))
                continue;

            // The list is created on the first usable node, so a state with none gets no entry at
            // all.
            if (!scopeBindings.TryGetValue(state, out var parameters))
            {
                scopeBindings.Add(state, parameters = new List<Annotation7>());
            }
            // The numeric attribute is parsed with the invariant culture; text that is not an
            // integer throws FormatException.
            parameters.Add(new Annotation7(XpsParsingHelpers.GetStringAttribute((XmlElement)node, StringTable5.Lookup(-844764663), false),
                    int.Parse(XpsParsingHelpers.GetStringAttribute((XmlElement)node, StringTable5.Lookup(-845080206), false), CultureInfo.InvariantCulture),
                    BindingFactory.Create(this, cmd, cmd,
                        XpsParsingHelpers.GetStringAttribute((XmlElement)node, StringTable5.Lookup(-845080305), false))));
        }
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal KeyValuePair<int, PackageManifest2> GetCurrentScope()
    {
        lock (currentScopes)
        {
            // A thread with no entry of its own takes a copy of the creator thread's entry and
            // keeps it. If the creator has no entry either, the indexer throws
            // KeyNotFoundException.
            if (!currentScopes.TryGetValue(System.Threading.Thread.CurrentThread.ManagedThreadId, out var result))
            {
                result = currentScopes[creatorThreadId];
                // SetCurrentScope takes the same lock again; Monitor locks are reentrant for the
                // owning thread, so this does not block.
                SetCurrentScope(result);
            }
            return result;
        }
    }

    internal void SetCurrentScope(KeyValuePair<int, PackageManifest2> value)
    {
        lock (currentScopes)
        {
            currentScopes[System.Threading.Thread.CurrentThread.ManagedThreadId] = value;
        }
    }

    internal KeyValuePair<int, PageDocument2> GetCurrentState()
    {
        lock (currentStates)
        {
            // Same fallback as GetCurrentScope: copy the creator thread's state, store it for this
            // thread, and throw if the creator has none.
            if (!currentStates.TryGetValue(System.Threading.Thread.CurrentThread.ManagedThreadId, out var result))
            {
                result = currentStates[creatorThreadId];
                SetCurrentState(result);
            }
            return result;
        }
    }

    internal void SetCurrentState(KeyValuePair<int, PageDocument2> value)
    {
        lock (currentStates)
        {
            currentStates[System.Threading.Thread.CurrentThread.ManagedThreadId] = value;
        }
    }

    /// <summary>
    /// Copies the scope and state of the current thread to the creator thread
    /// </summary>
    internal void InheritThreadState()
    {
        // The two copies run under separate locks, so another thread may see the new scope before
        // the new state. Throws if the calling thread has no entry of its own.
        lock (currentScopes)
            currentScopes[creatorThreadId] = currentScopes[System.Threading.Thread.CurrentThread.ManagedThreadId];
        lock (currentStates)
            currentStates[creatorThreadId] = currentStates[System.Threading.Thread.CurrentThread.ManagedThreadId];
    }

    /// <summary>
    /// Removes the scope and state of the current thread
    /// </summary>
    internal void ReleaseThreadState()
    {
        // Removing an absent key is a no-op; afterwards the thread falls back to the creator's
        // values on its next get.
        lock (currentScopes)
            currentScopes.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);
        lock (currentStates)
            currentStates.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);
    }

    /// <summary>
    ///     Gets the source files
    /// </summary>
    /// <returns>
    ///     The source files
    /// </returns>
    internal IDictionary<string, SourceDocument2> GetSourceFiles()
    {
        // Returns the field itself, so callers' changes affect this context directly.
        return sourceFiles;
    }

    internal IDictionary<SourceDocument2, string> GetSourceFileNames()
    {
        return sourceFileNames;
    }

    internal string GetOverride(string key)
    {
        string val = null;
        overrides.TryGetValue(key, out val);
        return val;
    }

    internal void SetOverride(string key, string value)
    {
        // First value wins; later calls with the same key are ignored until ClearOverrides.
        if (!overrides.ContainsKey(key))
            overrides.Add(key, value);
    }

    internal void ClearOverrides()
    {
        overrides.Clear();
    }

    internal IDictionary<PackageManifest2, IDictionary<string, string>> GetScopeValues()
    {
        return scopeValues;
    }

    /// <summary>
    /// Takes the items of the given kind from the current state's resources; kinds other than the
    /// two handled here change nothing. For each item it fills a reserved but unassigned scope name
    /// if there is one, and otherwise gives a generated name to an unnamed item.
    /// </summary>
    internal void AssignNames(ItemKind4 state)
    {
        IList<BuildItem> items;
        if (!GetCurrentState().Value.GetResources().GetItemsByKind().TryGetValue(state, out items))
            return;

        foreach (BuildItem l in items)
        {
            switch (state)
            {
                case ItemKind4.Reference:
                    {
                        // The cast throws if the item is not a BoundElement; a target that is not
                        // an ItemNode2 becomes null and the item is skipped.
                        ItemNode2 whk = ((BoundElement)l).GetTarget() as ItemNode2;
                        if (whk == null)
                            continue;

                        // A target with no item whose name is reserved in the current scope gets a
                        // generated value, unless one is already assigned, and is not renamed
                        // itself.
                        if (whk.GetItem() == null)
                        {
                            if (scopeValues.ContainsKey(GetCurrentScope().Value)
                                && scopeValues[GetCurrentScope().Value].ContainsKey(whk.GetName()))
                            {
                                if (scopeValues[GetCurrentScope().Value][whk.GetName()] == null)
                                {
                                    scopeValues[GetCurrentScope().Value][whk.GetName()] = CreateUniqueName();
                                }
                                continue;
                            }
                        }

                        // A target with an item that has no name gets a fresh generated name.
                        if (whk.GetItem() != null && string.IsNullOrEmpty(whk.GetItem().Name))
                        {
                            whk.GetItem().Name = CreateUniqueName();
                        }

                        break;
                    }
                case ItemKind4.Named:
                    {
                        // A named item whose name is reserved in the current scope only fills the
                        // reservation if it is still unassigned.
                        if (!string.IsNullOrEmpty(l.Name)
                            && scopeValues.ContainsKey(GetCurrentScope().Value)
                            && scopeValues[GetCurrentScope().Value].ContainsKey(l.Name))
                        {
                            if (scopeValues[GetCurrentScope().Value][l.Name] == null)
                            {
                                scopeValues[GetCurrentScope().Value][l.Name] = CreateUniqueName();
                            }
                            continue;
                        }

                        if (string.IsNullOrEmpty(l.Name)) l.Name = CreateUniqueName();

                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Appends the prefix's next sequence value to the prefix and repeats while the result is
    /// already a reserved name in the current scope. Only reserved names are checked, not earlier
    /// generated values.
    /// </summary>
    private string CreateUniqueName()
    {
        scopeValues.TryGetValue(GetCurrentScope().Value, out var lst);
        string name;
        do
        {
            name = StringTable5.Lookup(-844883899) + NextSequence(StringTable5.Lookup(-844883899));
        } while (lst != null && lst.ContainsKey(name));

        return name;
    }

    /// <summary>
    /// The first call for a prefix stores 1 and returns the looked-up text; later calls increment
    /// first, so the second call returns "2" and the third "3".
    /// </summary>
    internal string NextSequence(string prfx)
    {
        int index;
        if (sequences.TryGetValue(prfx, out index))
        {
            sequences[prfx] = ++index;
            return index.ToString();
        }
        sequences.Add(prfx, 1);
        return StringTable5.Lookup(-844736497);
    }

    /// <summary>
    /// Null when the scope is unknown, the name is not reserved, or it is reserved but not yet
    /// assigned.
    /// </summary>
    internal string GetScopeValue(string xname)
    {
        if (scopeValues.TryGetValue(GetCurrentScope().Value, out var names))
        {
            if (names.TryGetValue(xname, out var name))
            {
                return name;
            }
        }
        return null;
    }

    internal void Suspend()
    {
        suspended = true;
    }

    internal void Resume()
    {
        suspended = false;
    }

    internal bool IsSuspended()
    {
        return suspended;
    }

    /// <summary>
    /// Dispose all managed resources owned by this <see cref="DocumentContext4"/>
    /// </summary>
    internal void ReleaseAll()
    {
        // The disposed flag makes later calls return at once.
        if (disposed)
            return;

        sectionSettings.Clear();
        // Streams of documents in both source maps are disposed, so a document present in both has
        // its stream disposed twice.
        foreach (var item in sourceFiles.Values)
        {
            item.GetStream().Dispose();
        }
        sourceFiles.Clear();
        foreach (var item in sourceFileNames.Keys)
        {
            item.GetStream().Dispose();
        }
        sourceFileNames.Clear();

        foreach (var item in streamNames.Keys)
        {
            item.Dispose();
        }
        streamNames.Clear();

        referenceCounts.Clear();

        foreach (var d in scopeValues.Values)
        {
            d.Clear();
        }
        scopeValues.Clear();
        scopeBindings.Clear();

        // ClearItems empties each component collection before the maps are cleared.
        foreach (var a in components.Values)
        {
            a.ClearItems();
        }
        components.Clear();
        foreach (var a in namedComponents.Values)
        {
            a.ClearItems();
        }
        namedComponents.Clear();

        sequences.Clear();
        // Clearing these also removes the creator thread's entries, so GetCurrentScope and
        // GetCurrentState throw afterwards on any thread.
        currentScopes.Clear();
        currentStates.Clear();

        package = null;
        disposed = true;
    }
}
