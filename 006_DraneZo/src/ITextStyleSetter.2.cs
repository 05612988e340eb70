/// <summary>
/// Sets text styling one attribute at a time or in groups; every setter except SetBold takes a
/// notify flag, and CreateFont builds a font handle from a family, a size and a FontStyle.
/// </summary>
internal interface ITextStyleSetter {
	void SetBold(bool value);
	/// <summary>
	/// Sets family, bold, italic, size and underline together in one call.
	/// </summary>
	void SetFont(string family, bool bold, bool italic, float size, bool underline, bool notify);
	void SetFontFamily(string family, bool notify);
	void SetFontOptions(bool bold, bool italic, float size, bool notify);
	void SetDecoration(bool underline, bool strike, bool notify);
	/// <summary>
	/// Underline-only overload of SetDecoration, beside the overload that also takes strike.
	/// </summary>
	void SetDecoration(bool underline, bool notify);
	void SetItalic(bool value, bool notify);
	void SetSize(float size, bool notify);
	void SetAlignment(EncodingInfo alignment, bool notify);
	void SetUnderline(bool value, bool notify);
	void SetStrike(bool value, bool notify);
	void SetLineSpacing(float spacing, bool notify);
	void SetWeight(int weight, bool notify);
	void SetCharSpacing(float spacing, bool notify);
	FontHandle CreateFont(string family, float size, System.Drawing.FontStyle style);
}
