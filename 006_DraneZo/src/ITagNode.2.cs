/// <summary>
/// Abstract tree node with attribute tests, boolean lookup with a default, child access by name or
/// unsigned index, a settable count and a previous sibling.
/// </summary>
internal abstract class ITagNode
{
	public abstract bool HasAttribute(string name);

	public abstract ITagNode GetChild(string name);

	public abstract bool GetBoolean(string name, bool defaultValue);

	public abstract bool IsEmpty();

	public abstract bool IsLeaf();

	public abstract uint GetCount();

	public abstract void SetCount(uint count);

	public abstract ITagNode this[uint index] { get; }

	public abstract object GetPreviousSibling();
}
