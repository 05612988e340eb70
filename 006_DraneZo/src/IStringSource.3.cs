/// <summary>
/// Read-only character sequence with a length, indexed access and substrings that are themselves
/// sources.
/// </summary>
internal interface IStringSource
{
    int GetLength();
    char GetCharAt(int index);
    IStringSource Substring(int start, int length);
}
