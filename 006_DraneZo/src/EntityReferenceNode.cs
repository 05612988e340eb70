/// <summary>
/// DOM entity reference node: its name is interned through the shared NameTable at construction,
/// and NodeType reports 5, the DOM code for entity references.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("EntityReference")]
[Scope(ElementKind.Node)]
internal sealed class EntityReferenceNode : Node4
{
	private readonly string name;

	internal EntityReferenceNode(string s, DomDocument d)
		: base(d)
	{
		name = NameTable.GetInstance().Intern(s);
	}

	public override string NodeName
	{
		get
		{
			return name;
		}
	}

	public override ushort NodeType
	{
		get
		{
			return 5;
		}
	}
}
