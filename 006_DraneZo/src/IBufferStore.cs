/*
 * Store of ITreeNode2 nodes that creates them from geometry, kind code and name, and copies,
 * negates, concatenates and merges them. It also reads names, lengths, sizes, hashes, flags and
 * rank, and edits children by index through Get, Set, Peek, Trim and Splice. Every operation takes
 * the node as an argument, so callers route each read and change through the store.
 */
using System;
internal interface IBufferStore
{
    ITreeNode2 Create(IBoxGeometry geometry);
    ITreeNode2 Copy(ITreeNode2 node);
    ITreeNode2 Negate(ITreeNode2 node);
    ITreeNode2 Empty();
    ITreeNode2 Invoke(IDocumentRange range, IBoxGeometry source, IBoxGeometry target, krl options);
    bool IsNull(ITreeNode2 node);
    void Append(ITreeNode2 node, ITreeNode2 child);
    ITreeNode2 Concat(ITreeNode2 first, ITreeNode2 second);
    ITreeNode2 Resolve(ITreeNode2 node);
    int GetLength(ITreeNode2 node);
    ITreeNode2 IndexOf(IBoxGeometry geometry, ITreeNode2 node);
    /// <summary>
    /// These three Create overloads pair an int kind code with geometry, a name, or both.
    /// </summary>
    ITreeNode2 Create(int kind, IBoxGeometry geometry);
    ITreeNode2 Create(int kind, IBoxGeometry geometry, string name);
    ITreeNode2 Create(int kind, string name);
    int Count(ITreeNode2 node);
    void SetSize(ITreeNode2 node, int size);
    string ReadName(ITreeNode2 node);
    void WriteName(ITreeNode2 node, string name);
    IBoxGeometry Kind(ITreeNode2 node);
    void Assign(ITreeNode2 node, IBoxGeometry source, IBoxGeometry target);
    int Hash(ITreeNode2 node);
    int Flags(ITreeNode2 node);
    ITreeNode2 Get(ITreeNode2 node, int index);
    void Set(ITreeNode2 node, int index, ITreeNode2 value);
    ITreeNode2 Peek(ITreeNode2 node, int index);
    int Size(ITreeNode2 node);
    ITreeNode2 Head(ITreeNode2 node);
    void Merge(ITreeNode2 target, ITreeNode2 source);
    int Rank(ITreeNode2 node);
    void Trim(ITreeNode2 node, int length);
    void Splice(ITreeNode2 node, int start, int count, ITreeNode2 items);
}
