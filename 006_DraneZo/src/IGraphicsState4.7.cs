/*
 * Drawing-state contract holding stroke, clip, fill paint and text state alongside a stack of
 * matrices, and offering path construction, painting, clipping, text and image, form and shading
 * drawing. Save and restore, push and pop of the matrix, begin and end of paths and text are each
 * declared as pairs. Argument-free path and text operations sit beside variants taking explicit
 * coordinates or strings, such as MoveToPoint, CurveToPoint and ShowTextString.
 */
using System;
using System.Collections.Generic;

internal interface IGraphicsState4 : ILogHandlerSource, IDisposable
{
	bool IsStroking();

	void SetStroking(bool value);

	IChannel GetClipPath();

	void SetClipPath(IChannel clip);

	IRasterCanvas GetFillPaint();

	bool IsClipped();

	int GetWidth();

	int GetHeight();

	void SaveState();

	void RestoreState();

	void ResetState();

	/// <summary>
	/// The matrix stack is exposed directly and can be replaced through SetStateStack, so it is
	/// reachable outside SaveState and RestoreState.
	/// </summary>
	Stack<IMatrix> GetStateStack();

	void SetStateStack(Stack<IMatrix> stack);

	ITextState GetTextState();

	LineCapStyle GetLineCap();

	IPathBuilder GetLineJoin();

	DashPatternInfo GetDashPattern();

	IRegistry GetRenderMode();

	void BeginPath();

	void ClosePath();

	void MoveTo();

	void LineTo();

	void CurveTo();

	void StrokePath();

	void FillAndStrokePath();

	void FillPath();

	void ClipPath();

	void EndPath();

	void ShowText();

	void SetTextClip(bool value);

	void BeginText();

	void EndText();

	void MoveTextCursor();

	void NextLine();

	/// <summary>
	/// Takes six affine elements a to f in the same order as SetElements on IMatrix: m11, m12, m21,
	/// m22, then the X and Y offsets.
	/// </summary>
	void ConcatMatrix(float a, float b, float c, float d, float e, float f);

	void PushMatrix();

	void PopMatrix();

	void DrawImage(IStateSource source);

	void DrawForm(IStateSource source);

	/// <summary>
	/// This and SetFillPaintWithFunction mirror DrawForm and SetFillPaint with an extra
	/// IByteCursor, the type FunctionCallback returns.
	/// </summary>
	void DrawFormWithFunction(IStateSource source, IByteCursor cursor);

	void DrawShading(IStateSource source);

	void FlushGraphics();

	void ResetGraphics();

	void MoveToPoint(float x, float y);

	void CurveToPoint(float x1, float y1, float x2, float y2, float x3, float y3);

	void LineToPoint(float x, float y);

	void AddRectangle(float x, float y, float width, float height);

	void DrawGlyphs(IGraphicNode glyphs, GlyphOptions options);

	void Translate(float dx, float dy);

	void SetFillPaint(IRasterCanvas paint);

	void SetFillPaintWithFunction(IRasterCanvas paint, IByteCursor cursor);

	void SetStrokeStyle(StrokeSettings style);

	void ShowTextString(string text);

	void ClearClip();
}
