/*
 * Lower-level drawing contract. It sets line cap and fill mode as plain ints and builds figures
 * and paths, then strokes, fills or clips them. It also opens and closes lists, sets fonts and
 * draws strings, bitmaps, shapes and maps. Many methods take an ObjectMap style, and two setters
 * replace region maps keyed by int.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IGraphicsOps

{

	/// <summary>
	/// The line cap has a setter only, while the fill mode has both a getter and a setter.
	/// </summary>
	public abstract void SetLineCap(int lineCap);

	public abstract int GetFillMode();

	public abstract void SetFillMode(int fillMode);

	/// <summary>
	/// BeginFigure and EndFigure form a pair bracketing the figure's MoveTo and path calls.
	/// </summary>
	public abstract void BeginFigure();

	public abstract void MoveTo(float x, float y);

	public abstract void MoveToWithStyle(float x, float y, ObjectMap style);

	public abstract void EndFigure();

	public abstract void AppendRect(float x, float y, float width, float height);

	public abstract void AppendRectWithStyle(ObjectMap style);

	public abstract void ClosePath();

	public abstract void ClipToRect(RectangleF rectangle);

	public abstract void Stroke();

	/// <summary>
	/// BeginList takes a ListKind and a label string; EndList closes it.
	/// </summary>
	public abstract void BeginList(ListKind kind, string label);

	public abstract void Fill();

	public abstract void StrokeWithStyle(ObjectMap style);

	public abstract void Clip();

	public abstract void SetWidthWithStyle(float width, ObjectMap style);

	public abstract void Reset();

	public abstract void SetFont(ElementKey font);

	public abstract void Commit();

	public abstract void DrawShape(MultiLineLabel label);

	public abstract void EndList();

	public abstract void SetWidthWithMode(float width, ObjectMap style, bool mode);

	public abstract void End();

	public abstract void SetIndex(int index, ObjectMap style);

	public abstract void DrawString(string text, ObjectMap style);

	/// <summary>
	/// Raw bitmap bytes go with a location and size, two flip flags, an interpolation flag and a
	/// style.
	/// </summary>
	public abstract void DrawBitmap(PointF location, SizeF size, byte[] data, bool flipX, bool flipY, bool interpolate, ObjectMap style);

	public abstract void DrawMap(StyledElement3 element, Dictionary<GraphicsPath2, int> map);

	public abstract void ApplyStyle(ObjectMap style);

	public abstract void Flip();

	/// <summary>
	/// Each int key maps to a list of rectangles; the next overload nests a second map keyed by
	/// ElementKey.
	/// </summary>
	public abstract void SetRegions(IDictionary<int, List<RectangleF>> regions);

	public abstract void SetElementRegions(IDictionary<int, IDictionary<ElementKey, RectangleF>> regions);
}
