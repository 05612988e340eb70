/// <summary>
/// On Reset, gets metrics through the sheet context and stops unless they are an OpenTypeFont; it
/// then builds a calculation state, applies it to the context and passes the wrapped target, the
/// state's results and codes, and the host as BoundElement (null if it is not one) to ProcessCells.
/// </summary>
internal sealed class SelectionCommand2 : RangeCalculator
{
	private PdfFontWrapper fontWrapper;

	public SelectionCommand2(PdfFontWrapper paragraph, SignatureSlot parentBlock)
		: base(parentBlock)
	{
		fontWrapper = paragraph;
	}

	public override void Reset()
	{
		IFontHost host = sheetContext.flle.GetMetrics();
		OpenTypeFont openTypeFont = host.GetMetrics() as OpenTypeFont;
		if (openTypeFont == null)
		{
			return;
		}
		RangeCalculator.CalculationState state = RangeCalculator.BuildState(host, openTypeFont, sheetContext);
		RangeCalculator.ApplyResults(state, sheetContext);
		ProcessCells(sheetContext.flle.bvqv().GetWrappedTarget(), state.Results, state.Codes, host as BoundElement);
	}
}
