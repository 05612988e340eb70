/*
 * Mutable drawing state covering transform, line width and cap, dashing, antialiasing, color
 * index, brush, translation and Save/Restore. Clip paths are irr values kept in an int-keyed
 * dictionary, found by index through GetPath or by brush through FindPath, and cleared with
 * ResetClip.
 */
using System.Collections.Generic;

internal interface IRenderState
{
	yhd Transform(yhd matrix);

	void SetLineWidth(int width);

	bool IsAntialiased();

	void SetAntialiased(bool antialiased);

	void SetDashed(bool dashed);

	int GetLineCap();

	void SetLineCap(int lineCap);

	irr GetClipTransform();

	void SetClipTransform(irr transform);

	int GetColorIndex();

	void SetColorIndex(int index);

	pfn GetBrush();

	void SetBrush(pfn brush);

	void SetDashPattern(byte[] pattern);

	void Translate(float x, float y);

	void Save();

	void Restore();

	void ResetClip();

	IDictionary<int, irr> GetClipRegions();

	irr GetPath(int index);

	irr FindPath(pfn brush);
}
