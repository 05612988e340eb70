/// <summary>
/// Writes font settings either all at once, through SetFont with family, style flags and size, or
/// one property at a time. The single-property setters for family, decoration, italic, size,
/// weight, underline, strike, spacing and scale each take an inherit flag with the value. SetBold
/// and both SetFlags overloads take no such flag. GetFont returns a BorderStyle2 for a family, a
/// size and a FontStyle.
/// </summary>
internal interface IFontWriter

{
	void SetBold(bool bold);

	void SetFont(string family, bool bold, bool italic, float size, bool underline, bool strike);

	void SetFamily(string family, bool inherit);

	void SetDecoration(bool underline, bool strike, float thickness, bool inherit);

	void SetFlags(bool first, bool second, bool third);

	void SetFlags(bool first, bool second);

	void SetItalic(bool italic, bool inherit);

	void SetSize(float size, bool inherit);

	void SetWeight(IBitmapSource source, bool inherit);

	void SetUnderline(bool underline, bool inherit);

	void SetStrike(bool strike, bool inherit);

	void SetSpacing(float spacing, bool inherit);

	void SetFontWeight(int weight, bool inherit);

	void SetScale(float scale, bool inherit);

	BorderStyle2 GetFont(string family, float size, System.Drawing.FontStyle style);

}
