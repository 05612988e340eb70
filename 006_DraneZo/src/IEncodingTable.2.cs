/// <summary>
/// Converts between uint character codes and strings, and gives the length of one code and of a
/// whole string.
/// </summary>
internal interface IEncodingTable
{
    int GetCharLength(uint code);

    string GetCharString(uint code, int length);

    string GetCharString(uint code);

    uint GetCharCode(string text, int index);

    int GetStringLength(string text);

    uint GetCharCode(string text);
}
