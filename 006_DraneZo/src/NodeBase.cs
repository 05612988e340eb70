/// <summary>
/// Abstract named tree node: find, test or delete nodes by name, optionally recursively, test root
/// and leaf, get or set a uint count, index by uint, and get data.
/// </summary>
internal abstract class NodeBase
{
public abstract bool Exists(string name);
public abstract NodeBase Find(string name);
public abstract bool Delete(string name, bool recursive);
public abstract bool IsRoot();
public abstract bool IsLeaf();
public abstract uint GetCount();
public abstract void SetCount(uint count);
[System.Runtime.CompilerServices.IndexerName("Child")]
public abstract NodeBase this [uint index]
{
get;
}
public abstract object GetData();
}
