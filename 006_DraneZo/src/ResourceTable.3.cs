/*
 * Stores text contexts by name and looks them up by name, by name within a scope, by alias, by
 * fallback or by key. It also exposes the raw entries as lists of string pairs and returns page
 * elements by name.
 */
using System.Collections.Generic;

internal interface ResourceTable
{
    NameIndexedMap<string, List<KeyValuePair<string, string>>> GetEntries();
    
    void Add(string name, ITextContext context);
    
    bool Contains(string name, ResourceScope scope);
    
    bool Contains(string name);
    
    ITextContext Get(string name, ResourceScope scope);
    
    ITextContext Get(string name);
    
    ITextContext GetByAlias(string alias);
    
    ITextContext GetFallback(string name);
    
    ITextContext GetFor(ResourceKey key);
    
    IPageElement2 GetElement(string name);
}
