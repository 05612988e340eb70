/// <summary>
/// Declares paired getters and setters for seven option values: two bools, one string and four
/// object types.
/// </summary>
internal interface IDocumentOptions
{
	/// <summary>
	/// The layout options pair is typed ColorSpace3, and the color space pair further down is typed
	/// IDocumentSerializer.
	/// </summary>
	ColorSpace3 GetLayoutOptions();

	void SetLayoutOptions(ColorSpace3 options);

	FontSettings GetFontSettings();

	void SetFontSettings(FontSettings settings);

	bool GetEmbedFonts();

	void SetEmbedFonts(bool embed);

	IDocumentSerializer GetColorSpace();

	void SetColorSpace(IDocumentSerializer serializer);

	bool GetCompress();

	void SetCompress(bool compress);

	ArgumentList GetExportSettings();

	void SetExportSettings(ArgumentList settings);

	string GetOutputName();

	void SetOutputName(string name);
}
