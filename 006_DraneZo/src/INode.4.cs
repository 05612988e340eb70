/*
 * Indexed tree node with a name, depth, path, count, capacity and weight. It has members to
 * insert, append, replace, resize and sort children, as well as index, offset and version
 * accessors.
 */
using System;
using System.IO;
internal interface INode
{
    string Name();
    int Depth();
    INode Clone();
    void Insert(INode node);
    int Index();
    void SetIndex(int index);
    void Sort();
    bool IsEmpty();
    string ToString();
    int Count();
    int Capacity();
    int Weight();
    int Version();
    void Resize(int size);
    INode GetAt(int index);
    int Offset();
    void SetOffset(int offset);
    INode Copy();
    string Path();
    void SetAt(int index, INode node);
    void Append(INode node);
    object ValueAt(int index);
    void Replace(int index, int count, object value);
}
