/*
 * Path writer that keeps an int mode and a depth and builds paths from moves, rectangles, text,
 * labels, glyphs and actions. Most members optionally take an AttributeSet to style what they add.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IPathWriter
{
	void SetMode(int mode);
	int GetMode();
	void SetDepth(int depth);
	void ClosePath();
	void MoveTo(float x, float y);
	void MoveTo(float x, float y, AttributeSet attributes);
	void NewPath();
	/// <summary>
	/// Takes a rectangle as its x, y, width and height floats.
	/// </summary>
	void Append2(float x, float y, float width, float height);
	void AppendPath(AttributeSet attributes);
	void Fill();
	void AddRectangle(RectangleF rectangle);
	void Flatten();
	void AddText(TextSpan span, string text);
	void Commit();
	void Apply(AttributeSet attributes);
	void Begin();
	void Offset(float amount, AttributeSet attributes);
	void Clear4();
	void AddAction(ActionReader action);
	void Transform();
	void AddLabel(LabelShape label);
	void Finish();
	void Scale(float factor, AttributeSet attributes, bool uniform);
	void Rotate();
	void Repeat(int count, AttributeSet attributes);
	void Label(string text, AttributeSet attributes);
	/// <summary>
	/// Takes the glyph as raw bytes at a location and size, with bold, italic and vertical flags.
	/// </summary>
	void DrawGlyph(PointF location, SizeF size, byte[] data, bool bold, bool italic, bool vertical, AttributeSet attributes);
	void Merge(GroupElement2 group, Dictionary<PathElement, int> indices);
	void ApplyAttributes(AttributeSet attributes);
	void Reset();
	/// <summary>
	/// Receives regions as int keys mapped to lists of rectangles.
	/// </summary>
	void Index(IDictionary<int, List<RectangleF>> regions);
	/// <summary>
	/// The nested form maps each int key to one rectangle per ActionReader.
	/// </summary>
	void IndexNested(IDictionary<int, IDictionary<ActionReader, RectangleF>> regions);
}
