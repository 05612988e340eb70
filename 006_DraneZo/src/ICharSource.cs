/// <summary>
/// Indexed character sequence that exposes its length, a char at an index, and a slice between
/// start and end indices.
/// </summary>
internal interface ICharSource {
    int GetLength();
    char GetCharAt(int index);
    ICharSource Slice(int start, int end);
}
