/*
 * Text output contract covering triples, plain text, newlines, block brackets and char slices.
 */
using DraneZo;

internal interface ITextWriter
{
    void WriteTriple(string first, string second, string third);

    void WriteNewLine();

    void WriteText(string text);

    void BeginBlock();

    void EndBlock();

    void WriteChars(char[] buffer, int index, int count);
}
