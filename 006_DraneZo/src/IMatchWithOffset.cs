/// <summary>
/// Matcher that returns success or failure and can move the caller's offset through the ref
/// parameter.
/// </summary>
internal interface IMatchWithOffset
{
    bool Match(IMatchOffsetInput input, ref int offset);
}
