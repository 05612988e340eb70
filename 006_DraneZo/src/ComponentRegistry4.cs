/*
 * Gathers serializers and two label tables, one keyed by name and one by index, and then hands
 * both tables to every serializer in the order they were added.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

internal sealed class ComponentRegistry4
{
    private readonly List<ISerializer> serializers;
    private readonly IDictionary namedLabels;
    private readonly IDictionary indexedLabels;

    internal ComponentRegistry4()
    {
        serializers = new List<ISerializer>();
        // Both tables ignore case for string keys, so "Label" and "label" hit the same entry.
        // Integer keys in the index table compare as usual.
        namedLabels = CollectionsUtil.CreateCaseInsensitiveHashtable();
        indexedLabels = CollectionsUtil.CreateCaseInsensitiveHashtable();
    }

    internal void Add(ISerializer serializer)
    {
        ComponentRegistry4 local = this;
        local.serializers.Add(serializer);
    }

    internal void Bind(string name, PointLabel label)
    {
        ComponentRegistry4 local = this;

        // Indexer assignment replaces an existing label under the same key instead of throwing.
        local.namedLabels[name] = label;
    }

    internal void Bind(int index, PointLabel label)
    {
        ComponentRegistry4 local = this;
        local.indexedLabels[index] = label;
    }

    internal void ApplyAll(StreamTableWriter writer)
    {
        // Every serializer receives the same two shared table instances.
        for (var i = 0; i < serializers.Count; i++)
        {
            serializers[i].__nfd300e4e105ae789445464bf(writer, namedLabels, indexedLabels);
        }
    }
}
