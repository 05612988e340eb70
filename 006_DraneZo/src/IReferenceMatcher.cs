/// <summary>
/// TryMatch takes position by ref, so a match can move the caller's position. The bool result
/// reports whether it matched.
/// </summary>
internal interface IReferenceMatcher
{
    bool TryMatch(ReferenceToken token, ref int position);
}
