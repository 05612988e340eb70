/// <summary>
/// Three states where Pending is 0, so default(PromiseState) is Pending.
/// </summary>
internal enum PromiseState
{
	Pending,
	Fulfilled,
	Rejected
}
