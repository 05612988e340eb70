/// <summary>
/// Promise states; a default value reads as Pending.
/// </summary>
internal enum PromiseState : int
{
Pending = 0,
Fulfilled = 1,
Rejected = 2,
}
