/*
 * Disposable edit target and render style holding shape data as nested tuple tables, a list of
 * child styles, width, height and offset arrays, a level and an index, an entry tuple and a list
 * of colored rectangle overlays, each with a getter and setter.
 */
#pragma warning disable 1591
internal interface IShapeDocument : IEditTarget, IRenderStyle, System.IDisposable
{
	/// <summary>
	/// Shape data is a pair of jagged arrays whose elements pair an int, float, int tuple with a
	/// decoration, float, color tuple.
	/// </summary>
	System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<ITextDecoration, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<ITextDecoration, float, System.Drawing.Color>>[][]> GetShapeData();
	void SetShapeData(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<ITextDecoration, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<ITextDecoration, float, System.Drawing.Color>>[][]> data);
	System.Collections.Generic.List<IRenderStyle> GetItems();
	void SetItems(System.Collections.Generic.List<IRenderStyle> items);
	float[] GetWidths();
	void SetWidths(float[] widths);
	float[] GetHeights();
	void SetHeights(float[] heights);
	float[] GetOffsets();
	void SetOffsets(float[] offsets);
	int GetLevel();
	void SetLevel(int level);
	int GetIndex();
	void SetIndex(int index);
	System.Tuple<int, EntryData> GetEntry();
	void SetEntry(System.Tuple<int, EntryData> entry);
	System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Drawing.RectangleF, System.Drawing.Color>> GetOverlays();
	void SetOverlays(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Drawing.RectangleF, System.Drawing.Color>> overlays);
}
