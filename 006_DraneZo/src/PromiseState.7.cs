/// <summary>
/// Three states numbered 0 to 2, so a default-initialized value is Pending.
/// </summary>
internal enum PromiseState
{
	Pending,
	Fulfilled,
	Rejected
}
