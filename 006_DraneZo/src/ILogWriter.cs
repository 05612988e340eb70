/// <summary>
/// Log sink with enable, level and verbose switches, entries, messages and section brackets.
/// </summary>
internal interface ILogWriter {
	// Метаданные: Методы
	void SetEnabled(bool p0);
	void WriteEntry(string p0, string p1);
	void SetLevel(int p0);
	void WriteMessage(string p0);
	void BeginSection();
	void SetVerbose(bool p0);
	void EndSection();
}
