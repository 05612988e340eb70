/// <summary>
/// Matches a value binding at a position passed by ref, so the matcher can move the caller's
/// position, which must be assigned before the call.
/// </summary>
internal interface IRangeMatcher
{
    bool Match(IValueBinding binding, ref int position);
}
