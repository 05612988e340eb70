/// <summary>
/// Block tied to a DataTarget that names itself on construction and writes one element, using bpjn
/// where ExportListNode uses fjji and bpjm, then the same attributes.
/// </summary>
internal sealed class ExportSectionNode : IBlock
{
	public ExportSectionNode(DocumentContext5 context, IBlock parent, DataTarget target)
		: base(context, parent, target)
	{
		bpjx(StringTable5.Lookup(-845081323));
	}

	public override void WriteTo(AttributeWriter writer)
	{
		bpjl(writer);
		writer.dvyu(this);
		writer.fjjm();
		bpjn(writer);
		writer.fjjo(StringTable5.Lookup(-845089502), bpjt().gqpn());
		bpkg(writer);
		writer.fjjo(StringTable5.Lookup(-845089540), bpjw());
		writer.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845081484));
		writer.fjjn();
		writer.dvyv();
	}
}
