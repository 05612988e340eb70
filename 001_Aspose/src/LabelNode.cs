/// <summary>
/// Passes tgi a fixed string-table key together with the length of almg() as a float, and reports a
/// fixed title.
/// </summary>
internal sealed class LabelNode : NodeBase3
{
	internal LabelNode(BlockStore c) : base(c)
	{
	}
	internal override void WriteTo(PdfWriter2 c)
	{
		c.tgi(StringTable.xjd(-301290829), (float)this.almg().Length);
	}
	internal override string Title
	{
		get
		{
			return StringTable.xjd(-301290836);
		}
	}
}
