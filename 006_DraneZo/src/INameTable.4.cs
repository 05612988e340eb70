/// <summary>
/// Translates uint codes to indices and to formatted strings, optionally with a width, and parses
/// them back.
/// </summary>
internal interface INameTable
{
    int GetIndex(uint code);
    string FormatCode(uint code, int width);
    string FormatCode(uint code);
    uint ParseCode(string text, int width);
    int GetIndexByName(string name);
    uint ParseCode(string text);
}
