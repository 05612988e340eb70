/// <summary>
/// Text writer for triples, new lines, strings and char ranges, with flush and close.
/// </summary>
interface ITextEncoder3
{
    void WriteTriple(string first, string second, string third);

    void WriteNewLine();

    void WriteText(string text);

    void Flush();

    void Close();

    void WriteChars(char[] buffer, int index, int count);
}
