/// <summary>
/// Tree API in which every operation is a method on the tree that takes IRowNode handles, rather
/// than a method on the nodes. It covers creation, navigation, counts, indexed access, attribute
/// replacement and moving. Per-node index, name and priority are read and written through getter
/// and setter pairs.
/// </summary>
internal interface NodeTree
{
	IRowNode Create(IIntegerSettings p0);

	IRowNode Parent(IRowNode p0);

	IRowNode FirstChild(IRowNode p0);

	IRowNode Root();

	IRowNode CreateWith(IRangeFormatter p0, IIntegerSettings p1, IIntegerSettings p2, aamq p3);

	bool HasChildren(IRowNode p0);

	void SwapNodes(IRowNode p0, IRowNode p1);

	IRowNode CommonAncestor(IRowNode p0, IRowNode p1);

	IRowNode NextSibling(IRowNode p0);

	int Depth(IRowNode p0);

	IRowNode Insert(IIntegerSettings p0, IRowNode p1);

	/// <summary>
	/// These Create overloads combine an int with settings, a name, or both.
	/// </summary>
	IRowNode Create(int p0, IIntegerSettings p1);

	IRowNode Create(int p0, IIntegerSettings p1, string p2);

	IRowNode Create(int p0, string p1);

	int Index(IRowNode p0);

	void SetIndex(IRowNode p0, int p1);

	string Name(IRowNode p0);

	void SetName(IRowNode p0, string p1);

	IIntegerSettings GetAttribute(IRowNode p0);

	void ReplaceAttribute(IRowNode p0, IIntegerSettings p1, IIntegerSettings p2);

	int ChildCount(IRowNode p0);

	int DescendantCount(IRowNode p0);

	/// <summary>
	/// Get, SetAt and Take each pair a node with an int argument.
	/// </summary>
	IRowNode Get(IRowNode p0, int p1);

	void SetAt(IRowNode p0, int p1, IRowNode p2);

	IRowNode Take(IRowNode p0, int p1);

	int Size(IRowNode p0);

	IRowNode LastChild(IRowNode p0);

	void Link(IRowNode p0, IRowNode p1);

	int Priority(IRowNode p0);

	void SetPriority(IRowNode p0, int p1);

	void Move(IRowNode p0, int p1, int p2, IRowNode p3);
}
