/// <summary>
/// Contract for any object that can report its display name as a string.
/// </summary>
internal interface IDisplayNamed
{
    string GetDisplayName();
}
