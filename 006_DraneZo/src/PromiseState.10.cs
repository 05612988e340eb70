/// <summary>
/// Promise states with Pending as the zero default, then Fulfilled and Rejected.
/// </summary>
internal enum PromiseState
{
	Pending = 0,
	Fulfilled = 1,
	Rejected = 2
}
