/// <summary>
/// Holds a string that Accept writes to a PdfWriter2, between the writer's bfug and bfuh calls for
/// this node.
/// </summary>
internal sealed class StringLiteralNode : FontMetricsBase
{
	private string text;

	internal StringLiteralNode(BlockStore store, string value)
		: base(store)
	{
		text = value;
	}

	public override void Accept(PdfWriter2 writer)
	{
		writer.bfug(this);
		writer.tgi(text);
		writer.bfuh(this);
	}
}
