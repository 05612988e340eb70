/// <summary>
/// Options bag with a string-keyed object indexer plus typed encoding, font, image, page and
/// security settings; only the encoding and page settings have setters.
/// </summary>
internal interface IPdfDocumentOptions
{
	object this[string key] { get; set; }
	EncodingSettings GetEncoding();
	void SetEncoding(EncodingSettings encoding);
	FontSettings GetFontSettings();
	ImageSettings GetImageSettings();
	PageSettings GetPageSettings();
	void SetPageSettings(PageSettings settings);
	SecuritySettings GetSecuritySettings();
}
