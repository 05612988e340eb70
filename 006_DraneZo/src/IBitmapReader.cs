/// <summary>
/// Row-based pixel access extending IWriterContext: it counts rows, fetches a row by index as an
/// IStyleBlock, advances with NextRow, and brackets reading with BeginRead and EndRead.
/// </summary>
internal interface IBitmapReader : IWriterContext {
	// Метаданные: Методы
	IStyleBlock GetPixels();
	int GetRowCount();
	IStyleBlock GetRow(int p0);
	void BeginRead();
	void EndRead();
	void Flush();
	void Reset();
	void SetIndent(int p0);
	void NextRow();
	void SetEntry(int p0, tld p1);
	void Complete();
	void WriteGlyphs(char[] p0, int[] p1, int[] p2, bool p3);
}
