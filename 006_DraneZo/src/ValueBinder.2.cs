/// <summary>
/// Both paths return the document's alfv() result, and only Bind first passes this evaluator's node
/// to SetCanvas.
/// </summary>
internal sealed class ValueBinder : Evaluator
{
	protected override object Evaluate(PageContext2 context)
	{
		return context.document.alfv();
	}

	public override Value2 Bind(PageContext2 context)
	{
		context.SetCanvas(btiz);
		return context.document.alfv();
	}
}
