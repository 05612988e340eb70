/// <summary>
/// Row and column layout state that also serves as a disposable node and a document reader. Borders
/// come as a pair of jagged arrays, and each cell joins an int, float and int triple with a triple
/// that ends in a color. Widths, heights and offsets are float arrays kept beside the row and
/// column counts, the children and a selection pair, and every part has a matching getter and
/// setter.
/// </summary>
internal interface IColorStateStore : IDocumentReader, INode2, System.IDisposable
{
	System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<aasa, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<aasa, float, System.Drawing.Color>>[][]> GetBorders();

	void SetBorders(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<aasa, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<aasa, float, System.Drawing.Color>>[][]> borders);

	System.Collections.Generic.List<INode2> GetChildren();

	void SetChildren(System.Collections.Generic.List<INode2> children);

	float[] GetWidths();

	void SetWidths(float[] widths);

	float[] GetHeights();

	void SetHeights(float[] heights);

	float[] GetOffsets();

	void SetOffsets(float[] offsets);

	int GetRowCount();

	void SetRowCount(int count);

	int GetColumnCount();

	void SetColumnCount(int count);

	System.Tuple<int, tgr> GetSelection();

	void SetSelection(System.Tuple<int, tgr> selection);
}
