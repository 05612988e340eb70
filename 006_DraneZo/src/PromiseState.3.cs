/// <summary>
/// Three promise states, numbered 0 to 2: Pending, Fulfilled and Rejected.
/// </summary>
internal enum PromiseState {
	Pending = 0,
	Fulfilled = 1,
	Rejected = 2,
}
