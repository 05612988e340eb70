/// <summary>
/// Six states numbered 0 to 5 in declaration order; a field that is never assigned reads as
/// Unlinked.
/// </summary>
internal enum LinkState
{
	Unlinked,
	Linking,
	Linked,
	Evaluating,
	EvaluatingAsync,
	Evaluated
}
