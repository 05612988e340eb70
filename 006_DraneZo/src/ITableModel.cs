/// <summary>
/// Row-based table model with a current row, begin and end row calls, cursor reset, sorting, cell
/// setup and rendering of positioned text runs.
/// </summary>
internal interface ITableModel : IGraphicsContext3
{
	IStyleSheet CurrentRow();

	int RowCount();

	IStyleSheet GetRow(int index);

	void BeginRow();

	void EndRow();

	void ClearRows();

	void ResetCursor();

	void SetLineWidth(int width);

	void Sort();

	void SetCell(int index, LayerScope scope);

	void Finish();

	void Render(char[] text, int[] positions, int[] widths, bool rightToLeft);
}
