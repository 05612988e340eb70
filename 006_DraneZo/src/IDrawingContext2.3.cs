/*
 * Drawing state joined with a byte buffer: line cap and join, blend index, opacity, stroke width,
 * text rise, character and word spacing, horizontal scale, leading, dash pattern, text position
 * and matrix, font and font size, then write, position, length, capacity and byte-extraction
 * members.
 */
using System.Drawing;

internal interface IDrawingContext2
{
	IPenState GetSurface();

	int GetLineCap();

	void SetLineCap(int value);

	int GetLineJoin();

	void SetLineJoin(int value);

	/// <summary>
	/// Render mode, word spacing, leading, flags and capacity have getters but no setters in this
	/// interface.
	/// </summary>
	int GetRenderMode();

	int GetBlendIndex();

	void SetBlendIndex(int value);

	float GetOpacity();

	void SetOpacity(float value);

	float GetStrokeWidth();

	void SetStrokeWidth(float value);

	int GetTextRise();

	void SetTextRise(int value);

	int GetCharSpacing();

	void SetCharSpacing(int value);

	int GetWordSpacing();

	int GetHorizontalScale();

	void SetHorizontalScale(int value);

	int GetLeading();

	byte[] GetDashPattern();

	void SetDashPattern(byte[] pattern);

	PointF GetTextPosition();

	void SetTextPosition(PointF position);

	TextMatrix GetTextMatrix();

	float GetFontSize();

	void SetFontSize(float size);

	void SetFont(FontSource font);

	FontHandle GetFont();

	int GetCharCode(int index);

	void Write(byte[] data, int count, bool flush);

	int Write(byte[] data, int offset, int count, ImageEncoding encoding, bool flush);

	int GetPosition();

	int GetLength();

	int GetCapacity();

	void SetPosition(int position);

	void SetLength(int length);

	byte[] ReadAllBytes();

	/// <summary>
	/// Both GetBytes overloads take a copy flag; this second one adds a trim flag.
	/// </summary>
	byte[] GetBytes(bool copy);

	byte[] GetBytes(bool copy, bool trim);

	int GetFlags();

	void SetUserData(object data);

	int GetMarker(int index);
}
