/// <summary>
/// Three promise states, with zero as Pending, so a default value starts out pending.
/// </summary>
internal enum PromiseState
{
	Pending = 0,
	Fulfilled = 1,
	Rejected = 2,
}
