/// <summary>
/// Receives one List of DiffOperation values per Report call and returns nothing.
/// </summary>
internal interface IDiffReporter
{
	void Report(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}
