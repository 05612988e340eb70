/// <summary>
/// Reader contract: check for remaining input, read a char at an offset, skip ahead.
/// </summary>
internal interface IByteReader
{
    bool HasMore();
    char ReadChar(int offset);
    void Skip(int count);
}
