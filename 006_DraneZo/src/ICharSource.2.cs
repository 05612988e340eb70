/// <summary>
/// Declares indexed char access with a length, and slicing by start and length.
/// </summary>
internal interface ICharSource {
    int GetLength();

    char GetCharAt(int index);

    ICharSource Slice(int start, int length);
}
