/*
 * Assigns generated ids to resources and indexes each resulting descriptor twice, by id and by
 * normalized location, so that a location seen again resolves to its existing descriptor.
 * ResolveKey normalizes the location, reuses a match or creates an id from a running counter and
 * registers it. Lookups and enumeration go through the id table.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ResourceTable2 : IEnumerable<ResourceDescriptor2>, IEnumerable
{
    internal int Count()
    {
        return byName.Count;
    }

    internal string GetName()
    {
        return name;
    }

    private readonly string name;
    private readonly LookupTable3<ResourceDescriptor2> byName;
    private readonly LookupTable3<ResourceDescriptor2> byLocation;
    /// <summary>
    /// Counter for generated ids; it starts at 1 and only ever grows, even when Register is called
    /// directly with other ids.
    /// </summary>
    private int nextId = 1;

    public ResourceTable2(string name)
    {
        this.name = name;
        byName = new LookupTable3<ResourceDescriptor2>(true);
        byLocation = new LookupTable3<ResourceDescriptor2>(false);
    }

    public string ResolveKey(string resourceName, string location, bool isExternal)
    {
        string id;
        ResourceDescriptor2 existing;
        if (isExternal)
        {
            // External absolute paths get a fixed prefix and are then escaped; relative external
            // paths are left as given.
            if (PathHelper.IsAbsolutePath(location))
            {
                location = StringDecoder2.GetString(1580465771) + location;
                location = PathHelper.EnsureEscaped(location);
            }
        }
        else
        {
            // Internal locations are made relative to this table's name before lookup, so
            // differently written paths to one file can match.
            location = FileTree.MakeRelativePath(this.name, location);
        }
        existing = byLocation.ContainsKey(location) ? byLocation[location] : null;
        // A repeated location returns the existing descriptor's GetName and consumes no counter
        // value.
        if (existing != null)
            return existing.GetName();
        // The id comes from formatting the current counter value, which is advanced before
        // registering.
        id = string.Format(StringDecoder2.GetString(1580465709), nextId);
        nextId++;
        Register(id, resourceName, location, isExternal);
        return id;
    }

    public void Register(string id, string resourceName, string location, bool isExternal)
    {
        ResourceDescriptor2 descriptor = new ResourceDescriptor2(id, resourceName, location, isExternal);
        byName.Add(id, descriptor);
        // Both indexes are written together so that id and location lookups stay in step.
        byLocation.Add(location, descriptor);
    }

    public ResourceDescriptor2 FindByName(string id)
    {
        if (byName.ContainsKey(id))
            return byName[id];
        else
            return null;
    }

    public ResourceDescriptor2 FindByKey(string location)
    {
        // Scans descriptors in order and compares the stored location by exact string equality;
        // the argument is not normalized as in ResolveKey.
        foreach (ResourceDescriptor2 descriptor in byName.Values)
        {
            if (descriptor.GetLocation() == location)
            {
                var found = descriptor;
                return found;
            }
        }
        return null;
    }

    IEnumerator System.Collections.IEnumerable.GetEnumerator() => byName.Values.GetEnumerator();

    /// <summary>
    /// Enumeration and Count both go through the id table.
    /// </summary>
    public IEnumerator<ResourceDescriptor2> GetEnumerator() => byName.Values.GetEnumerator();
}
