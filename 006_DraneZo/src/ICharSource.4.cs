/// <summary>
/// Lookahead character source that checks for more input, peeks at an offset and skips ahead by a
/// count.
/// </summary>
internal interface ICharSource
{
    bool HasMore();

    char Peek(int offset);

    void Skip(int count);
}
