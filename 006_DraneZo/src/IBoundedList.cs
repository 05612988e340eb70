/// <summary>
/// Indexed, enumerable list of INode2 items with count, array copy, append and removal by item or
/// index.
/// </summary>
internal interface IBoundedList : System.Collections.Generic.IEnumerable<INode2>, System.Collections.IEnumerable
{
    int GetCount();

    INode2 this[int index] { get; }

    INode2[] ToArray();

    void Append(INode2 item);

    void Remove(INode2 item);

    void RemoveAt(int index);
}
