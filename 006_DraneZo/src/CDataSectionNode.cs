/// <summary>
/// Text node subclass with DOM node type 4, CDATA_SECTION_NODE, named by
/// Config2.Sentinels.Sentinel5.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("CDATASection")]
[Scope(ElementKind.OTHER)]
internal sealed class CDataSectionNode : TextNode5
{
	public override string NodeName
	{
		get
		{
			return Config2.Sentinels.Sentinel5.GetName();
		}
	}

	public override ushort NodeType
	{
		get
		{
			return 4;
		}
	}
}
