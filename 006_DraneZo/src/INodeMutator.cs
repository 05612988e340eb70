/// <summary>
/// Declares tree edits: register an htw, add children at either end or beside a node, remove
/// children, and set or remove attributes.
/// </summary>
internal interface INodeMutator : gtr
{
	void Register(htw p0);

	void AppendChild(oni p0);

	void Prepend(oni p0);

	void InsertBefore(oni p0);

	void InsertAfter(oni p0);

	void RemoveChild(oni p0);

	void SetAttribute(vhn p0);

	void RemoveAttribute(vhn p0);
}
