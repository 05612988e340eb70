/// <summary>
/// Three request states that match promise states; Pending, at zero, is the default value.
/// </summary>
internal enum RequestState
{
    Pending = 0,
    Fulfilled = 1,
    Rejected = 2,
}
