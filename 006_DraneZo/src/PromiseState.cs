/// <summary>
/// Pending, Fulfilled or Rejected; Pending is the zero default.
/// </summary>
internal enum PromiseState
{
Pending = 0,
Fulfilled = 1,
Rejected = 2,
}
