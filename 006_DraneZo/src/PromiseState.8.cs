/// <summary>
/// Three states, Pending at 0, then Fulfilled and Rejected.
/// </summary>
internal enum PromiseState
{
    Pending,
    Fulfilled,
    Rejected
}
