/// <summary>
/// Writes markup pieces (prefixed attributes, start and end markers, text or a char range) and can
/// flush.
/// </summary>
internal interface IHtmlWriter {
    void WriteAttribute(string prefix, string name, string value);
    void WriteStart();
    void WriteText(string text);
    void WriteEnd();
    void Flush();
    void WriteChars(char[] buffer, int index, int count);
}
