using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A collection of resource entries, each stored under its archive path.
/// </summary>
internal sealed class ResourceCollection3 : IEnumerable<ResourceEntry5>, IDisposable
{
    /// <summary>
    /// Keyed by archive path; a path maps to at most one entry.
    /// </summary>
    private readonly NameTable9<ResourceEntry5> entries;

    /// <summary>
    /// Initializes a new instance of the ResourceCollection3 class.
    /// </summary>
    public ResourceCollection3()
    {
        this.entries = new NameTable9<ResourceEntry5>(false);
    }

    /// <summary>
    /// Gets the number of elements in this collection.
    /// </summary>
    public int EntryCount()
    {
        return this.entries.Count;
    }

    /// <summary>
    /// Adds a writer to the entry with the same archive path, or creates a new entry for it.
    /// </summary>
    /// <param name="writer">The writer to be added.</param>
    internal void AddOrAppend(PackageWriter3 writer)
    {
        // Writers that share an archive path are merged into one entry instead of producing
        // duplicates.
        if (this.entries.ContainsKey(writer.GetArchive().eenw()))
        {
            this.entries[writer.GetArchive().eenw()].AddEntry(writer);
        }
        else
        {
            this.entries.Add(writer.GetArchive().eenw(), new ResourceEntry5(writer));
        }
    }

    /// <summary>
    /// Adds a resource object to the collection.
    /// </summary>
    /// <param name="resource">The resource to be added.</param>
    public void AddEntry(ResourceEntry5 resource)
    {
        // Unlike AddOrAppend this does not merge, so adding a path already present depends on how
        // the table handles duplicate keys.
        this.entries.Add(resource.GetArchivePath(), resource);
    }

    /// <summary>
    /// Determines whether the collection contains a resource with
    /// the specified key.
    /// </summary>
    /// <param name="key">The key you are looking for.</param>
    /// <returns>
    /// True is the resource is found in the collection; else False.
    /// </returns>
    public bool HasEntry(string key)
    {
        return this.entries.ContainsKey(key);
    }

    /// <summary>
    /// Returns the resource object with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key of the resource to be returned.
    /// </param>
    /// <returns>The resource object with the specified key.</returns>
    public ResourceEntry5 this[string key]
    {
        get
        {
            return this.entries[key];
        }
    }

    /// <summary>
    /// Returns the resource object at a specified number position in the collection.
    /// </summary>
    /// <param name="index">
    /// The number position of the resource to be returned.
    /// </param>
    /// <returns>The resource object at the specified position.</returns>
    public ResourceEntry5 GetByIndex(int index)
    {
        // Position follows the table's value order, not necessarily the order of insertion.
        return this.entries.Values[index];
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    public IEnumerator<ResourceEntry5> GetEnumerator()
    {
        return this.entries.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.entries.Values.GetEnumerator();
    }

    #region IDisposable implementation

    /// <summary>
    /// Disposes all resources of the collection and clears it.
    /// </summary>
    public void Dispose()
    {
        // Each entry is disposed before the table is cleared, so the collection is empty and
        // reusable afterwards.
        foreach (ResourceEntry5 current in this.entries.Values)
        {
            current.Dispose();
        }

        this.entries.Clear();
    }

    #endregion IDisposable implementation
}
