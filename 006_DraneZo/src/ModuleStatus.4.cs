/// <summary>
/// Six states numbered 0 to 5, from Unlinked 0 to Evaluated 5.
/// </summary>
internal enum ModuleStatus
{
	Unlinked,
	Linking,
	Linked,
	Evaluating,
	EvaluatingAsync,
	Evaluated
}
