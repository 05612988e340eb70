/*
 * Declares a list of visual elements with an int length, read-only access by long index, an
 * indices array, a document element, and adding, removing by int index and clearing.
 */
using DraneZo;

internal interface IVisualElementList
{
    int GetLength();
    /// <summary>
    /// IndexerName only renames the compiled indexer property; C# callers still write list[index].
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("hona")]
    IVisualElement this[long index] { get; }
    int[] GetIndices();
    IVisualElement GetDocument();
    void Add(IVisualElement element);
    void RemoveAt(int index);
    void Clear();
}
