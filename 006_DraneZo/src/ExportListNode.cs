/// <summary>
/// Block with no data target that names itself on construction and, in WriteTo, emits one element
/// between dvyu and dvyv, calling fjji and bpjm().cwqa before the shared attributes.
/// </summary>
internal sealed class ExportListNode : IBlock
{
	public ExportListNode(DocumentContext5 context, IBlock parent)
		: base(context, parent, null)
	{
		bpjx(StringTable5.Lookup(-845082754));
	}

	public override void WriteTo(AttributeWriter writer)
	{
		bpjl(writer);
		writer.dvyu(this);
		writer.fjjm();
		writer.fjji(StringTable5.Lookup(-845089204));
		bpjm().cwqa(writer);
		writer.fjjo(StringTable5.Lookup(-845089502), bpjt().gqpn());
		bpkg(writer);
		writer.fjjo(StringTable5.Lookup(-845089540), bpjw());
		writer.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845081484));
		writer.fjjn();
		writer.dvyv();
	}
}
