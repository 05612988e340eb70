/// <summary>
/// Pending is zero, so a default-initialized state reads as not yet settled.
/// </summary>
internal enum PromiseState
{
    Pending,
    Fulfilled,
    Rejected
}
