/// <summary>
/// TryMatch takes its int by ref, so an implementation can update the caller's variable.
/// </summary>
internal interface Matcher
{
	bool TryMatch(nqz p0, ref int p1);
}
