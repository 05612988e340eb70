using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Two-way table of resources: by generated name and by path. Each path maps to one name, and
/// asking again for the same path returns the same name.
/// </summary>
internal sealed class SymbolTable : IEnumerable<ResourceEntry3>, IDisposable
{
    
    private readonly string scope;
    
    private readonly NameTable9<ResourceEntry3> byName;
    
    private readonly NameTable9<ResourceEntry3> byPath;
    
    private int nextId = 1;
    
    public SymbolTable(string scope)
    {
        this.scope = scope;
        this.byName = new NameTable9<ResourceEntry3>(true);
        this.byPath = new NameTable9<ResourceEntry3>(false);
    }
    
    public string ResolveName(string kind, string path, bool external)
    {
        if (external)
        {
            // Fully qualified external paths get a prefix and are escaped, so they can be used as
            // an identifier.
            if (PathUtil.IsFullyQualified(path))
            {
                path = StringDecoder2.GetString(1580465771) + path;
                path = PathUtil.EscapeIfNeeded(path);
            }
        }
        else
        {
            path = ResourceTree.MakeRelativePath(this.scope, path);
        }
        
        ResourceEntry3 existing = null;
        if (this.byPath.TryGetValue(path, out existing))
        {
            return existing.GetName();
        }
        
        // Names come from an increasing counter, so they never repeat within one table.
        string name = string.Format(StringDecoder2.GetString(1580465709), this.nextId);
        this.nextId++;
        this.AddEntry(name, kind, path, external);
        return name;
    }
    
    public void AddEntry(string name, string kind, string path, bool external)
    {
        ResourceEntry3 entry = new ResourceEntry3(name, kind, path, external);
        this.byName[name] = entry;
        // A later entry with the same name or path replaces the earlier one in that index.
        this.byPath[path] = entry;
    }
    
    public void AddSymbol(ResourceEntry3 entry)
    {
        this.byName[entry.GetName()] = entry;
        this.byPath[entry.GetPath()] = entry;
    }
    
    public void CopyFrom(SymbolTable other)
    {
        // Add throws on duplicate keys, so the source must have unique names and paths.
        this.byName.Clear();
        this.byPath.Clear();
        foreach (ResourceEntry3 entry in other)
        {
            this.byName.Add(entry.GetName(), entry);
            this.byPath.Add(entry.GetPath(), entry);
        }
    }
    
    
    public ResourceEntry3 FindByKey(string key)
    {
        return this.byName[key];
    }
    
    
    /// <summary>
    /// Returns the first entry whose kind matches, in the enumeration order of the name index, or
    /// null.
    /// </summary>
    public ResourceEntry3 FindByValue(string kind)
    {
        foreach (ResourceEntry3 entry in this.byName.Values)
        {
            if (!(entry.GetKind() == kind))
                continue;
            return entry;
        }
        
        return null;
    }
    
    public IEnumerator<ResourceEntry3> GetEnumerator()
    {
        return this.byName.Values.GetEnumerator();
    }
    
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.byName.Values.GetEnumerator();
    }
    
    public int GetCount()
    {
        return this.byName.Count;
    }
    
    public string GetScope()
    {
        return this.scope;
    }
    
    public void Dispose()
    {
        this.byName.Clear();
        this.byPath.Clear();
    }
}
