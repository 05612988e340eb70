/// <summary>
/// Holds render settings: a write-only alignment, margins, width and height as doubles, a clipped
/// flag and a bounds provider.
/// </summary>
internal interface IRenderSettings3
{
	void SetAlignment(TextAlignment2 alignment);

	Margins GetMargins();

	double GetHeight();

	void SetHeight(double value);

	double GetWidth();

	void SetWidth(double value);

	IBoundsProvider GetBoundsProvider();

	bool IsClipped();

	void SetClipped(bool value);
}
