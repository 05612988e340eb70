/*
 * Untyped operations on plain objects. It creates objects from layout options, an integer kind or
 * a name, and converts, unwraps, clones, combines and merges them. It reads and writes elements,
 * text, size and tags, and copies ranges, so callers work without knowing concrete types.
 */
using System;

internal interface IObjectAccessor
{
    object Create(ILayoutOptions options);
    object Convert(object value);
    object Unwrap(object value);
    object Current();
    object CreateScoped(IScope scope, ILayoutOptions first, ILayoutOptions second, IScopeOptions scopeOptions);
    bool IsNull(object value);
    void Assign(object target, object value);
    object Combine(object first, object second);
    object Clone(object value);
    int Length(object value);
    object Combine(ILayoutOptions options, object value);
    /// <summary>
    /// Besides the options-only Create, three overloads take an integer kind plus options, a kind
    /// with options and a name, or a kind with just a name.
    /// </summary>
    object Create(int kind, ILayoutOptions options);
    object Create(int kind, ILayoutOptions options, string name);
    object Create(int kind, string name);
    int Count(object value);
    void SetSize(object value, int size);
    string ReadText(object value);
    void WriteText(object value, string text);
    ILayoutOptions Fetch(object value);
    /// <summary>
    /// Store takes two ILayoutOptions for a value, while Fetch returns only one.
    /// </summary>
    void Store(object value, ILayoutOptions first, ILayoutOptions second);
    int Rank(object value);
    int Depth(object value);
    object GetItem(object value, int index);
    void SetItem(object value, int index, object item);
    object GetChild(object value, int index);
    int Hash(object value);
    object Flatten(object value);
    /// <summary>
    /// Merge and Assign put the target first, whereas Copy puts its destination last after the
    /// source, start and length.
    /// </summary>
    void Merge(object target, object source);
    int Tag(object value);
    void SetTag(object value, int tag);
    void Copy(object source, int start, int length, object destination);
}
