/// <summary>
/// Font accessor that reads the format, flags, widths, heights and first character, gets and sets
/// the font, family and encoding names, and creates a FontBuilder for a given file format.
/// </summary>
internal interface IDocumentAccessor {
	// Метаданные: Методы
	FontFileFormat GetFontFormat();
	string GetFontName();
	void SetFontName(string p0);
	FontFlagBits GetFontFlags();
	string GetFamilyName();
	void SetFamilyName(string p0);
	string GetEncodingName();
	void SetEncodingName(string p0);
	fyh GetWidths();
	fyh GetHeights();
	int GetFirstChar();
	IGraphicsState2 GetGraphicsState();
	IIndexTable GetIndexTable();
	IFontCatalog GetCatalog();
	FontDescriptor GetDescriptor();
	IWriter GetWriter();
	FontBuilder CreateBuilder(FontFileFormat p0);
}
