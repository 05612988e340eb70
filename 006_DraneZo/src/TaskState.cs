/// <summary>
/// Three task states: Pending is zero and therefore the default, followed by Fulfilled and
/// Rejected.
/// </summary>
internal enum TaskState
{
    Pending = 0,
    Fulfilled = 1,
    Rejected = 2
}
