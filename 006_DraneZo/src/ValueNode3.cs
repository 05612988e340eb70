/// <summary>
/// Abstract tree node for object and array values: named child lookup, boolean with default,
/// settable count, uint indexing and raw value.
/// </summary>
internal abstract class ValueNode3
{
public abstract bool HasChild(string name);
public abstract ValueNode3 GetChild(string name);
public abstract bool GetBoolean(string name, bool defaultValue);
public abstract bool IsArray();
public abstract bool IsObject();
public abstract uint GetCount();
public abstract void SetCount(uint count);
public abstract ValueNode3 this[uint index] { get; }
public abstract object GetValue();
}
