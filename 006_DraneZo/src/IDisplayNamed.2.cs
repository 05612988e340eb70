/// <summary>
/// Single-method contract that returns a display name string.
/// </summary>
internal interface IDisplayNamed
{
    string GetDisplayName();
}
