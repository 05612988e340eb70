/// <summary>
/// Three-way choice among No, Single and Double, numbered 0, 1 and 2.
/// </summary>
internal enum CountMode
{
    No,
    Single,
    Double
}
