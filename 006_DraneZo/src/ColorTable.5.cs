/*
 * Disposable IElementTree and LayoutNode that keeps its state as getter and setter method pairs.
 * The state covers a nested tuple table, child layout nodes, separate red, green and blue float
 * arrays, and row and column counts.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ColorTable : IElementTree, LayoutNode, System.IDisposable
{
	/// <summary>
	/// A tuple of two jagged arrays with the same element type. Each element pairs an (int, float,
	/// int) tuple with an (ipk, float, Color) tuple.
	/// </summary>
	System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<ipk, float, Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<ipk, float, Color>>[][]> Entries();

	void SetEntries(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<ipk, float, Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<ipk, float, Color>>[][]> p0);

	List<LayoutNode> Items();

	void SetItems(List<LayoutNode> p0);

	float[] Red();

	void SetRed(float[] p0);

	float[] Green();

	void SetGreen(float[] p0);

	float[] Blue();

	void SetBlue(float[] p0);

	int Rows();

	void SetRows(int p0);

	int Columns();

	void SetColumns(int p0);

	System.Tuple<int, gcw> Pair();

	void SetPair(System.Tuple<int, gcw> p0);
}
