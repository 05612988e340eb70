/*
 * String-keyed dictionary of IPdfNode values that is itself a PDF node and enumerates as key/value
 * pairs. Most lookups and edits come in two forms, keyed by string or by IStringValue. GetItem
 * also has forms taking a default value and a create switch. GetByPath accepts a key path as an
 * array or any IEnumerable<string>. SplitPaths turns one string into a list of string lists.
 */
using System.Collections.Generic;
using System.Collections;

internal interface IMutableDictionary : IPdfNode, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable
{
    System.Collections.Generic.ICollection<IPdfNode> GetValues();

    /// <summary>
    /// A Dictionary KeyCollection is a live view over its dictionary, so changing that dictionary
    /// while enumerating the keys makes the enumeration throw InvalidOperationException.
    /// </summary>
    System.Collections.Generic.Dictionary<string, IPdfNode>.KeyCollection GetKeys();

    bool IsReadOnly();

    IAttributeSet GetParent2();

    IPdfNode GetItem(string key);

    IPdfNode GetItem(IStringValue key);

    /// <summary>
    /// The default value and create switch come after the key, in the same order in both overloads.
    /// </summary>
    IPdfNode GetItem(IStringValue key, IPdfNode defaultValue, bool create);

    IPdfNode GetItem(string key, IPdfNode defaultValue, bool create);
    
    void SetItem(string key, IPdfNode value);

    void SetItem(IStringValue key, IPdfNode value);
    
    bool ContainsKey(string key);

    bool ContainsKey(IStringValue key);
    
    void Add(IStringValue key, IPdfNode value);

    void Add(string key, IPdfNode value);

    void Remove(string key);

    void Remove(IStringValue key);

    IPdfNode GetByPath(string[] path);

    IPdfNode GetByPath(System.Collections.Generic.IEnumerable<string> path);
    
    System.Collections.Generic.List<System.Collections.Generic.List<string>> SplitPaths(string paths);
}
