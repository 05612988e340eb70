/// <summary>
/// Offers a check for remaining characters, peeking at an offset and skipping a count.
/// </summary>
internal interface ICharStream
{
    bool HasMoreChars();

    char PeekChar(int offset);

    void SkipChars(int count);
}
