/// <summary>
/// Composes a formula and format into a text buffer, optionally with a jagged int table, alongside
/// an enabled check.
/// </summary>
internal interface IFormulaProvider
{
	bool IsEnabled();

	ITextBuffer2 Compose(ITextBuffer2 buffer, string formula, string format);

	ITextBuffer2 ComposeWithTable(ITextBuffer2 buffer, int[][] table, string formula, string format);
}
