/// <summary>
/// Severity levels rising from Debug 0 to Abort 6, with Undefined -1 below all of them.
/// </summary>
internal enum Severity
{
    Undefined = -1,
    Debug = 0,
    Verbose = 1,
    Information = 2,
    Warning = 3,
    Error = 4,
    Fatal = 5,
    Abort = 6,
}
