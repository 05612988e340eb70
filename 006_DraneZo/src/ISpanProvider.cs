/// <summary>
/// Returns an szz span for a given start and length.
/// </summary>
internal interface ISpanProvider
{
	szz GetSpan(int start, int length);
}
