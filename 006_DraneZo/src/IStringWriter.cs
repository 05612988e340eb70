/// <summary>
/// Writer of text output: location info, name-value pairs, attributes, text and raw strings, char
/// buffer slices given by index and count, and three-string entries with or without an
/// IStringTable, plus an end marker and Flush.
/// </summary>
internal interface IStringWriter

{
	void Write(ILocationInfo location);

	void Flush();

	void WriteEnd();

	void WritePair(string name, string value);

	void WriteAttribute(string name, string value);

	void WriteText(string text);

	void WriteEntry(string first, string second, string third, IStringTable table);

	void WriteTriple(string first, string second, string third);

	void WriteChars(char[] buffer, int index, int count);

	void WriteBuffer(char[] buffer, int index, int count);

	void WriteRaw(string text);

}
