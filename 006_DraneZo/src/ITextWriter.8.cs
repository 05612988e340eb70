/// <summary>
/// Text output contract that writes strings, triples, character ranges and line breaks, then
/// flushes or resets.
/// </summary>
internal interface ITextWriter {
void WriteTriple(string first, string second, string third);
void WriteLine();
void Write(string text);
void Flush();
void Reset();
void WriteChars(char[] buffer, int index, int count);
}
