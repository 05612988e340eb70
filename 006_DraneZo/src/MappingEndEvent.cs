/// <summary>
/// Event that marks the end of a mapping: it reports node id -1 and type MappingEnd, renders
/// through a string-table lookup, and dispatches itself to the visitor's Visit.
/// </summary>
internal sealed class MappingEndEvent : ChainItem
{
	[System.Runtime.CompilerServices.SpecialName]
	public override int GetNodeId()
	{
		return -1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override YamlEventType __n6c0d7585d199cf8cc3e324c5()
	{
		return YamlEventType.MappingEnd;
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-843754390);
	}

	public override void Accept(IVisitor4 visitor)
	{
		visitor.Visit(this);
	}
}
