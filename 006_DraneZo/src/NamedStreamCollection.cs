/*
 * A sorted map from names to either a MemoryStream or a nested collection of the same type,
 * ordered by the dqi comparer and tagged with a Guid. Add throws ArgumentException on a name
 * already present.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class NamedStreamCollection : SortedList<string, object>
{
    private Guid archiveId = Guid.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="NamedStreamCollection"/> class.
    /// </summary>
    public NamedStreamCollection(Guid stampId) : base(new dqi())
    {
        archiveId = stampId;
    }

    public void AddStream(string name, System.IO.MemoryStream stream) { Add(name, stream); }

    public void AddArchive(string name, NamedStreamCollection archive) { Add(name, archive); }

    /// <summary>
    /// Returns null for a missing name or a value that is not a MemoryStream, and rewinds a found
    /// stream to position 0 so each caller reads from the start.
    /// </summary>
    public MemoryStream FindStream(string name)
    {
        MemoryStream memoryStream = null;

        object value;

        TryGetValue(name, out value);

        if (value == null) return null;
        if (value is MemoryStream memory) { memoryStream = memory; }

        if (memoryStream != null) memoryStream.Position = 0;

        return memoryStream;
    }

    public MemoryStream GetStream(string name)
    {
        var result = FindStream(name) ?? throw new InvalidOperationException(string.Format("Object '{0}' was not found.", name));

        return result;
    }

    /// <summary>
    /// Uses the indexer and a cast, so a missing name throws KeyNotFoundException and a stream
    /// stored under the name throws InvalidCastException.
    /// </summary>
    public NamedStreamCollection FindArchive(string name) { return (NamedStreamCollection)this[name]; }

    public NamedStreamCollection GetArchive(string name)
    {
        var result = FindArchive(name) ?? throw new InvalidOperationException(string.Format("Object '{0}' was not found.", name));

        return result;
    }

    public Guid GetArchiveId() { return archiveId; }

    public void SetArchiveId(Guid stampId) { archiveId = stampId; }
}
