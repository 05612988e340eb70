/// <summary>
/// Matcher over CharSource: IsMatch returns a plain yes or no, while TryMatch takes position by
/// ref, so an implementation can move the caller's position, and also takes a limit.
/// </summary>
internal interface IMatcher2 : IStreamCursor2
{
    bool IsMatch(CharSource input);

    bool TryMatch(CharSource input, ref int position, int limit);
}
