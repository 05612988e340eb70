/// <summary>
/// TryMatch receives the position by ref, so the call can change the caller's value.
/// </summary>
interface ISequenceMatcher
{

    bool TryMatch(MatchInput input, ref int position);
}
