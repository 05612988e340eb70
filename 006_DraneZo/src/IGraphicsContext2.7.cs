/// <summary>
/// Text drawing state with paired getters and setters for color, size, spacing, scale and rise,
/// plus read-only ascent and descent. It also offers kerning, advance and glyph lookups by
/// IStateValue and conversions to and from device coordinates.
/// </summary>
internal interface IGraphicsContext2
{
	bool IsValid();

	ywo GetFont();

	IPoint GetPosition();

	/// <summary>
	/// Color is packed into a single uint.
	/// </summary>
	uint GetColor();

	void SetColor(uint color);

	double GetSize();

	void SetSize(double value);

	double GetSpacing();

	void SetSpacing(double value);

	double GetScale();

	void SetScale(double value);

	double GetRise();

	void SetRise(double value);

	double GetAscent();

	double GetDescent();

	/// <summary>
	/// Kerning takes the left and right glyphs of a pair, so the order of the two arguments
	/// matters.
	/// </summary>
	double GetKerning(IStateValue left, IStateValue right);

	double GetAdvance(IStateValue glyph);

	ywo GetGlyph(IStateValue glyph);

	double ToDeviceX(double value);

	double ToDeviceY(double value);

	double FromDeviceX(double value);

	double FromDeviceY(double value);

	double ScaleValue(double value);

	double MeasureText(string text, double size);
}
