/*
 * Graphics state contract that holds line width, visibility, fill use, font size, brush, pen
 * index, matrix, pattern and offset, offers save, restore and reset, keeps a brush palette keyed
 * by integer, and combines clip regions.
 */
using System.Collections.Generic;

internal interface IGraphicsState6
{
	void SetLineWidth(int width);

	bool GetIsVisible();

	void SetIsVisible(bool visible);

	void SetUseFill(bool useFill);

	int GetFontSize();

	void SetFontSize(int size);

	BrushInfo GetBrush();

	void SetBrush(BrushInfo brush);

	int GetPenIndex();

	void SetPenIndex(int index);

	MatrixValue GetMatrix();

	void SetMatrix(MatrixValue matrix);

	void SetPattern(byte[] pattern);

	void SetOffset(float x, float y);

	void Save();

	void Restore();

	void Reset();

	IDictionary<int, BrushInfo> GetPalette();

	BrushInfo GetPaletteEntry(int index);

	BrushInfo FindBrush(MatrixValue matrix);

	ClipRegion Combine(ClipRegion region);
}
