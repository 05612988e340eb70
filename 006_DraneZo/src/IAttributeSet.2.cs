/*
 * Names a group of descriptors and reaches them by position or by name.
 */
using System.Runtime.CompilerServices;

internal interface IAttributeSet
{
    string GetNamespaceUri();
    string GetLocalName();
    string GetPrefix();
    int GetLength();
    [IndexerName("Item")]
    IDescriptor this[int index] { get; }
    IDescriptor GetNamedItem(string name);
}
