/// <summary>
/// Writes text, spaces, newlines and attributes, and WriteChars takes a buffer slice given by start
/// index and count.
/// </summary>
internal interface IOutputWriter
{
    void WriteAttribute(string prefix, string name, string value);
    void Flush();
    void Append(string text);
    void NewLine();
    void WriteSpace();
    void WriteChars(char[] buffer, int index, int count);
}
