/*
 * String-keyed dictionary of style contexts that is itself a style context and document node. Keys
 * can be plain strings or IStringSource symbols for get, set, add, contains and remove, and
 * Resolve takes a sequence of names.
 */
using System.Collections.Generic;

internal interface PdfDictionary : IStyleContext2, IDocumentNode, IEnumerable<KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable
{
    ICollection<IStyleContext2> GetValues();

    Dictionary<string, IStyleContext2>.KeyCollection GetKeys();

    bool IsEmpty();

    /// <summary>
    /// Hides the inherited IEnumerable GetEnumerator with a different return type, so implementers
    /// must supply the generic enumerator through explicit interface implementation.
    /// </summary>
    IAnnotationCollection GetEnumerator();

    IStyleContext2 Get(string name);

    IStyleContext2 Get(IStringSource symbol);

    IStyleContext2 Get(IStringSource symbol, IStyleContext2 value, bool flag);

    IStyleContext2 Get(string name, IStyleContext2 value, bool flag);

    void Set(string name, IStyleContext2 value);

    void Set(IStringSource symbol, IStyleContext2 value);

    bool Contains(string name);

    bool Contains(IStringSource symbol);

    void Add(IStringSource symbol, IStyleContext2 value);

    void Add(string name, IStyleContext2 value);

    void Remove(string name);

    void Remove(IStringSource symbol);

    IStyleContext2 Resolve(string[] names);

    IStyleContext2 Resolve(IEnumerable<string> names);

    List<List<string>> SplitPath(string path);
}
