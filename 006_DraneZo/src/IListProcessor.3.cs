/// <summary>
/// Processes and tests lists of node flags, with overloads that take an extra integer. Slice takes
/// a list and two integers and returns a list. GetKey reads a string for a key source, and SetKey
/// stores a key value for one.
/// </summary>
internal interface IListProcessor : IOutlineNode, IProcessor
{
    System.Collections.Generic.List<INodeFlags> Process(System.Collections.Generic.List<INodeFlags> p0);
    System.Collections.Generic.List<INodeFlags> Process(System.Collections.Generic.List<INodeFlags> p0, int p1);
    string GetKey(KeySource p0);
    void SetKey(KeySource p0, KeyValue p1);
    bool Contains(System.Collections.Generic.List<INodeFlags> p0);
    bool Contains(System.Collections.Generic.List<INodeFlags> p0, int p1);
    System.Collections.Generic.List<INodeFlags> Slice(System.Collections.Generic.List<INodeFlags> p0, int p1, int p2);
}
