/// <summary>
/// Implicit values 0 to 3 follow declaration order, so reordering changes them.
/// </summary>
internal enum ToggleMatchMode
{
    AnyOn,
    AllOn,
    AnyOff,
    AllOff,
}
