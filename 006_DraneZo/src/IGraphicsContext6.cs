/*
 * Drawing context that is both resettable and disposable. It covers visibility, brush and path
 * access, save and restore with a stack of IMatrix, and path building, filling, stroking and
 * clipping. It also handles transforms, text blocks, and glyph, shape, path and image drawing.
 */
using System;

internal interface IGraphicsContext6 : IResettable, IDisposable
{
	bool IsVisible();

	void SetVisible(bool p0);

	IContentProcessor SetBrushState();

	void SetProcessor(IContentProcessor p0);

	abd GetPath();

	bool IsClipped();

	int GetRowIndex();

	int GetColumnIndex();

	void Save();

	void SetLineWidth(int p0);

	void Restore();

	/// <summary>
	/// Stack&lt;IMatrix&gt; is last-in first-out, so the matrix pushed last comes off first.
	/// </summary>
	System.Collections.Generic.Stack<IMatrix> GetMatrixStack();

	void SetMatrixStack(System.Collections.Generic.Stack<IMatrix> p0);

	int GetStackDepth();

	cgk GetFillStyle();

	IShapeStyle GetStrokeStyle();

	IPathBuilder4 GetFont();

	qli GetTextState();

	ub GetShadow();

	void BeginPath();

	void ClosePath();

	void MoveTo();

	void LineTo();

	void FillPath();

	void StrokePath();

	void ClipPath();

	void ResetTransform();

	void RotateBy();

	void TranslateBy();

	void ScaleBy();

	void SetSmoothing(bool p0);

	void FlushOutput();

	void ResetState();

	void BeginText();

	void EndText();

	/// <summary>
	/// Takes six floats, the same count as the element values IMatrix exposes through its six
	/// getters.
	/// </summary>
	void SetTransform(float p0, float p1, float p2, float p3, float p4, float p5);

	void Commit();

	void Discard();

	void DrawGlyphs(ReflectionEffect p0);

	void FillGlyphs(ReflectionEffect p0);

	/// <summary>
	/// DrawShape is the only one of these four glyph and shape calls that also takes a ColorRef.
	/// </summary>
	void DrawShape(ReflectionEffect p0, ColorRef p1);

	void FillShape(ReflectionEffect p0);

	void CloseContext();

	void OpenContext();

	void MoveBy(float p0, float p1);

	/// <summary>
	/// Takes the same six floats as SetTransform under a different name.
	/// </summary>
	void ConcatTransform(float p0, float p1, float p2, float p3, float p4, float p5);

	void MultiplyBy(float p0, float p1);

	void DefineRect(float p0, float p1, float p2, float p3);

	void ApplyEffect(IDocumentNode3 p0, bac p1);

	void OffsetBy(float p0, float p1);

	void DrawPathObject(abd p0);

	void DrawColoredPath(abd p0, ColorRef p1);

	void DrawImage(IRunnable p0);

	void SetFontFamily(string p0);

	void ClearState();
}
