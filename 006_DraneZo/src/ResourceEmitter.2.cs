/*
 * Collects the resources used by each output target, writes a named entry for each registered
 * resource into the current output file, and at the end writes the resource data itself as
 * separate output files. BeginTarget or SetCurrentFile must set the current file before any
 * registration, because every register override adds to it. AddReference builds a two-way index
 * between targets and resource names. FilterItems later uses that index to trim a file's entries,
 * and EmitResources uses it to choose which pending resources are written out. CollectItems
 * gathers each target's content items by kind so that ResolveReferences and IsKnown can consult
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ResourceEmitter : ResourceWriterBase
{
    private readonly ProjectContext context;

    private readonly ProjectHost host;

    private OutputFile currentFile;

    private ResourceSink sink;

    /// <summary>
    /// Content items from every target collected so far, grouped by kind, each item listed once per
    /// kind.
    /// </summary>
    private readonly IDictionary<ResourceKind, IList<ResourceItem>> itemsByKind;

    /// <summary>
    /// For each target, the resource names it references; AddReference keeps this in step with
    /// targetsByName.
    /// </summary>
    private readonly IDictionary<ResourceTarget, IList<string>> namesByTarget =
        new Dictionary<ResourceTarget, IList<string>>();

    /// <summary>
    /// Reverse index from resource name to the targets that use it; EmitResources checks its keys
    /// to decide what gets written.
    /// </summary>
    private readonly IDictionary<string, IList<ResourceTarget>> targetsByName =
        new Dictionary<string, IList<ResourceTarget>>();

    internal ResourceEmitter(ProjectContext context, ProjectHost host)
        : base(StringTable.Get(-1310059164))
    {
        this.context = context;
        this.host = host;
        itemsByKind = new Dictionary<ResourceKind, IList<ResourceItem>>();
    }

    /// <summary>
    /// Base registration happens first, so the entry is added to the current file under the name
    /// the base actually assigned, which may differ from the name requested. A null current file
    /// throws here.
    /// </summary>
    internal override string RegisterFont(FontHandle font, string name = null)
    {
        string result = base.RegisterFont(font, name);
        currentFile.GetItems().Add(StringTable.Get(-1309936972), result, false);
        return result;
    }

    internal override FileResource RegisterFile(FileNode node, string name = null)
    {
        FileResource result = base.RegisterFile(node, name);
        currentFile.GetItems().Add(StringTable.Get(-1309936972), result.GetName(), false);
        return result;
    }

    internal override EmbeddedResource RegisterEmbedded(EmbeddedNode node, string name = null)
    {
        EmbeddedResource result = base.RegisterEmbedded(node, name);
        currentFile.GetItems().Add(StringTable.Get(-1309936972), result.GetName(), false);
        return result;
    }

    internal override BlobResource RegisterBlob(ResourceKey key)
    {
        BlobResource result = base.RegisterBlob(key);
        currentFile.GetItems().Add(StringTable.Get(-1309936972), result.GetName(), false);
        return result;
    }

    /// <summary>
    /// Fonts are written when their name is referenced. Files, embedded resources and blobs must
    /// also still be in their pending collections, so a referenced resource that is no longer
    /// pending is skipped.
    /// </summary>
    internal override void EmitReferencedResources(IDictionary<string, IList<ResourceTarget>> references)
    {
        foreach (KeyValuePair<string, FontEntry> entry in GetFontEntries())
        {
            if (!references.ContainsKey(FontNodes[entry.Value].GetResourceName()))
            {
                continue;
            }

            host.GetOutput().Add(FontFiles.Create(entry.Value, entry.Key, false));
        }

        foreach (FileResource file in GetFiles().Values)
        {
            if (!references.ContainsKey(file.GetName()))
            {
                continue;
            }

            if (PendingFiles.ContainsKey(file))
            {
                host.GetOutput().Add(CreateFile(file));
            }
        }

        foreach (EmbeddedResource embedded in GetEmbeddedResources().Values)
        {
            if (references.ContainsKey(embedded.GetName()) && PendingEmbedded.ContainsKey(embedded))
            {
                host.GetOutput().Add(CreateEmbeddedFile(embedded));
            }
        }

        foreach (BlobResource blob in GetBlobs().Values)
        {
            if (references.ContainsKey(blob.GetName()) && PendingBlobs.ContainsKey(blob))
            {
                host.GetOutput().Add(CreateBlobFile(blob));
            }
        }
    }

    /// <summary>
    /// The new file is added to the host output and becomes the destination for entries from the
    /// register methods that follow.
    /// </summary>
    internal void BeginTarget(ResourceTarget target)
    {
        OutputFile file = new OutputFile(target.GetName(), StringTable.Get(-1309937392));
        host.GetOutput().Add(file);
        currentFile = file;
    }

    private static OutputFile CreateFile(FileResource file)
    {
        // The extension comes from the detected format of the bytes, so unrecognized data makes
        // GetExtension throw rather than produce a file.
        ResourceFormat format = FormatDetector.Detect(file.GetData());
        OutputFile result = new OutputFile(file.GetName(), GetExtension(format));
        result.GetStream().Write(file.GetData(), 0, file.GetData().Length);
        return result;
    }

    private static OutputFile CreateEmbeddedFile(EmbeddedResource embedded)
    {
        OutputFile result = new OutputFile(embedded.GetName(), StringTable.Get(-1310397863));
        Stream stream = result.GetStream();
        byte[] data = embedded.GetData();
        stream.Write(data, 0, embedded.GetData().Length);
        return result;
    }

    private static OutputFile CreateBlobFile(BlobResource blob)
    {
        OutputFile result = new OutputFile(blob.GetName(), StringTable.Get(-1310397841));
        Stream stream = result.GetStream();
        byte[] data = blob.GetData();
        stream.Write(data, 0, blob.GetData().Length);
        return result;
    }

    /// <summary>
    /// Only the four listed formats map to an extension; any other value throws
    /// InvalidOperationException.
    /// </summary>
    internal static string GetExtension(ResourceFormat format)
    {
        switch (format)
        {
            case ResourceFormat.Jpeg:
                return StringTable.Get(-1309886308);
            case ResourceFormat.Jpeg2000:
                return StringTable.Get(-1309886228);
            case ResourceFormat.Png:
                return StringTable.Get(-1309886293);
            case ResourceFormat.Font:
                return StringTable.Get(-1310397901);
            default:
                throw new InvalidOperationException(StringTable.Get(-1309937187));
        }
    }

    /// <summary>
    /// Merges the current target's items into itemsByKind, creating each kind's list the first time
    /// it appears and skipping items already listed. Running it twice for the same target adds
    /// nothing new.
    /// </summary>
    internal void CollectItems()
    {
        KeyValuePair<int, ResourceTarget> current = context.GetCurrentTarget();
        foreach (ResourceKind kind in current.Value.GetContent().GetItems().Keys)
        {
            IList<ResourceItem> items;
            if (!itemsByKind.TryGetValue(kind, out items))
            {
                items = new List<ResourceItem>();
                itemsByKind.Add(kind, items);
            }

            foreach (ResourceItem item in context.GetCurrentTarget().Value.GetContent().GetItems()[kind])
            {
                if (!items.Contains(item))
                {
                    items.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Records the reference in both directions without duplicates. For example, adding "F1" while
    /// on T1 and then on T2 gives namesByTarget {T1:[F1], T2:[F1]} and targetsByName {F1:[T1, T2]}.
    /// </summary>
    internal void AddReference(string name)
    {
        IList<string> names;
        if (!namesByTarget.TryGetValue(context.GetCurrentTarget().Value, out names))
        {
            names = new List<string>();
            namesByTarget.Add(context.GetCurrentTarget().Value, names);
        }

        if (!names.Contains(name))
        {
            names.Add(name);
        }

        IList<ResourceTarget> targets;
        if (!targetsByName.TryGetValue(name, out targets))
        {
            targets = new List<ResourceTarget>();
            targetsByName.Add(name, targets);
        }

        if (!targets.Contains(context.GetCurrentTarget().Value))
        {
            targets.Add(context.GetCurrentTarget().Value);
        }
    }

    /// <summary>
    /// Keeps only the current file's items whose name, qualified by the file's scope, was
    /// referenced by the given target. If that target has no recorded names, every item is dropped.
    /// </summary>
    internal void FilterItems(ResourceTarget target)
    {
        IList<string> names;
        namesByTarget.TryGetValue(target, out names);
        OutputFilter kept = new OutputFilter(GetCurrentFile().GetScope());
        foreach (OutputItem item in GetCurrentFile().GetItems())
        {
            if (names != null && names.Contains(OutputNames.GetQualifiedName(GetCurrentFile().GetScope(), item.GetName())))
            {
                kept.Add(item);
            }
        }

        GetCurrentFile().GetItems().ReplaceWith(kept);
    }

    internal void ResolveReferences()
    {
        IList<ResourceItem> items;
        // Nothing happens until CollectItems has gathered at least one reference-kind item.
        if (!itemsByKind.TryGetValue(ResourceKind.Reference, out items))
        {
            return;
        }

        foreach (ResourceItem item in items)
        {
            ReferenceItem reference = item as ReferenceItem;
            if (reference == null)
            {
                continue;
            }

            // Only keys the context does not already name get a new key, and the name it returns
            // is stored back on the reference.
            if (!context.GetKeyNames().ContainsKey(reference.GetKey()))
            {
                reference.SetName(AddKey(reference.GetKey(), reference.GetAlias(), null));
            }
        }
    }

    internal void RegisterFile(FileNode node)
    {
        if (node == null)
        {
            return;
        }

        // The node's current resource name is offered as the preferred name, and the name actually
        // assigned is written back onto the node.
        node.SetResourceName(RegisterFile(node, node.GetResourceName()).GetName());
    }

    internal void RegisterFont(NameNode node)
    {
        if (node == null)
        {
            return;
        }

        // Fonts the context has no key name for are registered as new fonts. For known ones only a
        // key is added and the entry is written directly, because the RegisterFont override that
        // would add it is not called on this path.
        if (!context.GetKeyNames().ContainsKey(node))
        {
            node.SetResourceName(RegisterFont(node.GetFont(), node.GetResourceName()));
            return;
        }

        AddKey(node, string.Empty, node.GetResourceName());
        GetCurrentFile().GetItems().Add(StringTable.Get(-1309936972), node.GetResourceName(), false);
    }

    internal void RegisterEmbedded(EmbeddedNode node)
    {
        if (node == null)
        {
            return;
        }

        node.SetResourceName(RegisterEmbedded(node, node.GetResourceName()).GetName());
    }

    internal void EmitResources()
    {
        EmitReferencedResources(targetsByName);
    }

    internal ProjectHost GetHost()
    {
        return host;
    }

    internal OutputFile GetCurrentFile()
    {
        return currentFile;
    }

    internal void SetCurrentFile(OutputFile file)
    {
        currentFile = file;
    }

    internal ResourceSink GetSink()
    {
        return sink;
    }

    internal void SetSink(ResourceSink value)
    {
        sink = value;
    }

    /// <summary>
    /// An entry counts as known if its item was collected under the entry kind; otherwise the
    /// answer depends on whether the context resolves its name to a non-null value.
    /// </summary>
    internal bool IsKnown(ResourceEntry entry)
    {
        if (itemsByKind.ContainsKey(ResourceKind.Entry)
            && itemsByKind[ResourceKind.Entry].Contains(entry.GetItem()))
        {
            return true;
        }

        return context.ResolveName(entry.GetName()) != null;
    }

    internal string ResolveName(NameSource source)
    {
        return source.GetName(context);
    }

    internal string ResolveName(string name)
    {
        return context.ResolveName(name);
    }
}
