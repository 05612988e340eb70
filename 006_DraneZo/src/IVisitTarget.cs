/// <summary>
/// Three visit methods: table builder, segment node, and cell content leaf.
/// </summary>
internal interface IVisitTarget

{

	public abstract void VisitTable(AbsorbedTableBuilder table);

	public abstract void VisitNode(SegmentCollection2 node);

	public abstract void VisitLeaf(CellContent leaf);
}
