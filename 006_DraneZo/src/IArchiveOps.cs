/// <summary>
/// Operations on Node3 archive nodes: merge, remove, copy (deep or shallow), write and close.
/// </summary>
internal interface IArchiveOps
{
	void Merge(Node3 target, Node3 source);
	void Remove(Node3 node);
	void Copy(Node3 source, Node3 target, DocumentContext context, bool deep);
	void Write(Node3 node, DocumentContext context);
	void Close(Node3 node);
}
